/// <summary>
/// One level of the game.
/// </summary>
[System.Serializable]
public class Level {
    public PlayerPosition position;
}
