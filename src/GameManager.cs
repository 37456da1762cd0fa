using UnityEngine.UI;

/// <summary>
/// The game's state: one instance for the whole run, made on first use and kept across scene
/// loads, so both scenes reach it without scene setup.
/// </summary>
public class GameManager {
    public static readonly GameManager Instance = new GameManager();

    public SceneNo currentScene;
    /// <summary>
    /// The scope image, handed over by FPSInputController.Awake.
    /// </summary>
    public Image objZoom;
    public bool isToturial;
    public int tutorialStep;
}
