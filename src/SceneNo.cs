/// <summary>
/// The menu screens that AH_UIScene moves between.
/// </summary>
public enum SceneNo {
    Splash,
    MainMenu,
    Store,
    Ammo,
    Weapon,
    EarnCoin,
    LevelSelection,
    MissionBrief
}
