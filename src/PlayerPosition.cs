/// <summary>
/// Where the player stands in a level. FPSInputController.Awake places the player for each one.
/// </summary>
public enum PlayerPosition {
    Position0, Position1, Position2, Position3, Position4, Position5, Position6,
    Position7, Position8, Position9, Position10, Position11, Position12, Position13,
    Position14, Position15, Position16, Position17, Position18, Position19, Position20
}
