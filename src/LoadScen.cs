/// <summary>
/// Carries the gun chosen in the menu (0, 1 or 2) into the gameplay scene.
/// </summary>
public class LoadScen {
    public static int SetGun;
}
