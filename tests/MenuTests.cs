/*
 * Drives the main menu: Play fades from the splash to the main menu, buttons slide screens or fade
 * store items in, back slides or fades home or quits, and two more buttons open a store page or
 * load gameplay. Each test builds the menu in a new scene and runs one frame. Open presses Play
 * and then the given buttons, with four seconds after each so every fade or slide ends before the
 * next step. Panels are fetched by field name so theory rows can name them as strings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (the stand-in's scene, GameManager, Gun.onBulletFired), so the
// tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
    readonly AH_UIScene menu;

    public MenuTests() {
        Host.NewScene();
        menu = Scenes.BuildMenu();
        Host.Frame();
    }

    /// <summary>
    /// The screen the menu reports being on, read from the shared GameManager.
    /// </summary>
    static SceneNo Current { get { return GameManager.Instance.currentScene; } }

    // Presses Play, then each button in turn, letting each fade or slide end.
    void Open(params int[] buttons) {
        menu.fadeSplash();
        Host.Run(4);
        foreach (int button in buttons) {
            menu.moveMainPanel(button);
            Host.Run(4);
        }
    }

    /// <summary>
    /// Reads a public field of the menu by name. A misspelt name makes GetField return null, and
    /// the call then throws.
    /// </summary>
    GameObject Panel(string field) {
        return (GameObject)typeof(AH_UIScene).GetField(field).GetValue(menu);
    }

    static Vector2 At(GameObject panel) {
        return panel.GetComponent<RectTransform>().anchoredPosition;
    }

    [Fact]
    public void PlayFadesFromTheSplashToTheMainMenu() {
        Assert.Equal(SceneNo.Splash, Current);
        // The fade reaches full cover between 95 and 105 frames. At 95 frames the scene is still
        // Splash and the black image is scaled to 150; 10 frames later it is MainMenu with the
        // splash hidden and title label 0. Two more seconds fade the image to alpha 0 and scale it
        // back to zero.
        menu.fadeSplash();
        Host.Run(95 / 60f);
        Assert.Equal(SceneNo.Splash, Current);
        Assert.Equal(150, menu.blackImage.transform.localScale.x);
        Host.Run(10 / 60f);
        Assert.Equal(SceneNo.MainMenu, Current);
        Assert.False(menu.SplashPanel.activeSelf);
        Assert.Same(menu.labels[0], menu.barTitle.sprite);
        Host.Run(2);
        Assert.Equal(0, menu.blackImage.GetComponent<Image>().color.a);
        Assert.Equal(Vector3.zero, menu.blackImage.transform.localScale);
    }

    [Theory]
    [InlineData(1, SceneNo.Store, "StorePanel", 0, -641, 1)]
    [InlineData(3, SceneNo.EarnCoin, "CoinPanel", 0, 0, 3)]
    [InlineData(5, SceneNo.LevelSelection, "mainPanel", -1100, 0, 4)]
    [InlineData(6, SceneNo.MissionBrief, "mainPanel", -2200, 0, 0)]
    public void ScreensSlideTenPercentAFrameAndStopOnTheTargetFloor(int button, SceneNo scene, string panel, float x, float y, int label) {
        Open();
        Vector2 start = At(Panel(panel));
        menu.moveMainPanel(button);
        Assert.Equal(scene, Current);
        Assert.Same(menu.labels[label], menu.barTitle.sprite);
        // The press moves the panel a tenth of the way toward its target within the same call. For
        // example, from 0 toward -1100 the panel lands at -110.
        Assert.Equal(start.x + (x - start.x) * .1f, At(Panel(panel)).x, 3);
        Assert.Equal(start.y + (y - start.y) * .1f, At(Panel(panel)).y, 3);
        Host.Run(2);
        Vector2 end = At(Panel(panel));
        // After two seconds the floored position equals the target. One more second changes
        // nothing, so the slide has stopped.
        Assert.Equal(new Vector2(x, y), new Vector2(Mathf.Floor(end.x), Mathf.Floor(end.y)));
        Host.Run(1);
        Assert.Equal(end, At(Panel(panel)));
    }

    [Theory]
    [InlineData(2, SceneNo.Ammo, "AmmoPanel", "WeaponPanel")]
    [InlineData(4, SceneNo.Weapon, "WeaponPanel", "AmmoPanel")]
    public void StoreItemsOpenByFadeAtFullCover(int button, SceneNo scene, string shown, string hidden) {
        Open(1);
        Vector2 store = At(menu.StorePanel);
        menu.moveMainPanel(button);
        // The scene switches at once, but 90 frames in the item is still hidden. By 105 frames, at
        // full cover, it is shown, the other item is hidden and the store panel has not moved.
        Host.Run(90 / 60f);
        Assert.Equal(scene, Current);
        Assert.False(Panel(shown).activeSelf);
        Host.Run(15 / 60f);
        Assert.True(Panel(shown).activeSelf);
        Assert.False(Panel(hidden).activeSelf);
        Assert.Equal(store, At(menu.StorePanel));
    }

    [Theory]
    [InlineData(new[] { 5, 6 }, SceneNo.LevelSelection, "mainPanel", -1100, 0)]
    [InlineData(new[] { 5 }, SceneNo.MainMenu, "mainPanel", 0, 0)]
    [InlineData(new[] { 1 }, SceneNo.MainMenu, "StorePanel", 0, 3)]
    [InlineData(new[] { 3 }, SceneNo.MainMenu, "CoinPanel", 0, 641)]
    [InlineData(new[] { 1, 3 }, SceneNo.Store, "CoinPanel", 0, 641)]
    public void BackSlidesAScreenHomeAndStepsBackOnTheTargetCeiling(int[] buttons, SceneNo back, string panel, float x, float y) {
        Open(buttons);
        SceneNo opened = Current;
        menu.exitButton();
        // Back changes nothing for the first frame.
        Host.Frame();
        Assert.Equal(opened, Current);
        Host.Run(2);
        Assert.Equal(back, Current);
        Vector2 end = At(Panel(panel));
        // Panels return home from below, so the end position is compared by its ceiling. For
        // example, StorePanel rises from -641 and settles just under 3. Rows with two buttons step
        // back only to the screen the last one was opened from.
        Assert.Equal(new Vector2(x, y), new Vector2(Mathf.Ceil(end.x), Mathf.Ceil(end.y)));
    }

    [Fact]
    public void BackFromAStoreItemFadesToTheStoreAndHidesBothItems() {
        Open(1, 2);
        // Scene and title change at once to the store. The item stays visible through 90 frames of
        // fade, after which both items are hidden and the store sits at -641.
        menu.exitButton();
        Assert.Equal(SceneNo.Store, Current);
        Assert.Same(menu.labels[1], menu.barTitle.sprite);
        Host.Run(90 / 60f);
        Assert.True(menu.AmmoPanel.activeSelf);
        Host.Run(3);
        Assert.False(menu.AmmoPanel.activeSelf);
        Assert.False(menu.WeaponPanel.activeSelf);
        Assert.Equal(-641, Mathf.Floor(At(menu.StorePanel).y));
    }

    [Fact]
    public void BackFromTheMainMenuQuitsAndEscapeQuitsAnywhere() {
        Open();
        // quitRequested is static, so it is cleared before each check. Merely moving to level
        // selection must not quit, while Escape held in the host's keys quits on the next frame.
        Application.quitRequested = false;
        menu.exitButton();
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        menu.moveMainPanel(5);
        Host.Frame();
        Assert.False(Application.quitRequested);
        Host.keys.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperStorePage() {
        menu.MoreFun();
        // Only the URL's prefix is checked, from what OpenURL recorded.
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Application.openedURL);
    }

    [Fact]
    public void PlayLoadsTheGameplayScene() {
        // loadedLevel is static, so it is cleared first so that a value left by another test
        // cannot pass the check.
        Application.loadedLevel = 0;
        menu.moveToGP();
        Assert.Equal(1, Application.loadedLevel);
    }
}
