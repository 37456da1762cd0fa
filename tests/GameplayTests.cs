/*
 * Checks how the gameplay scene's player behaves: where it is placed for each level position,
 * which target group and gun it shows, how level 1's targets cycle on timers, how pinches step
 * zoom, scope and field of view, how a one-finger drag aims, and what the shoot button does. Each
 * test starts from a new scene with the tutorial off. Play then sets the level position and gun
 * the way the menu leaves them, builds the scene and runs one frame. Tests that need the tutorial
 * turn it back on before calling Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
    FPSInputController player;

    public GameplayTests() {
        Host.NewScene();
        // The tutorial flags live on the shared GameManager, so each test resets them rather than
        // relying on a previous test's values.
        GameManager.Instance.isToturial = false;
        GameManager.Instance.tutorialStep = 0;
    }

    // Loads the gameplay scene as the menu leaves it for the level position and gun, and runs its
    // first frame.
    void Play(PlayerPosition position, int gun) {
        // These are set before the scene is built because the player reads them while the scene
        // starts.
        LevelManager.Instance.currentLevel.position = position;
        LoadScen.SetGun = gun;
        player = Scenes.BuildGameplay().player;
        // One frame lets Start run, so the screen, gun and aim-area assertions see its work.
        Host.Frame();
    }

    int GunIndex { get { return player.GetComponent<GunHanddle>().GunIndex; } }

    /// <summary>
    /// Returns the indexes of the objects that are active themselves, ignoring parents. For
    /// example, if only the third of four is active, the result is {2}.
    /// </summary>
    static int[] Shown(GameObject[] objects) {
        return Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();
    }

    /// <summary>
    /// A positive spread moves the two fingers apart and a negative one closes them; the frame lets
    /// the controller read the touches.
    /// </summary>
    static void Pinch(float spread) {
        Scenes.Pinch(spread);
        Host.Frame();
    }

    /// <summary>
    /// Zoom is checked in three places at once: the static pinch level, the scope image and the
    /// main camera's field of view.
    /// </summary>
    void AssertZoom(int pinchLevel, bool scope, float fieldOfView) {
        Assert.Equal(pinchLevel, FPSInputController.pinchLevel);
        Assert.Equal(scope, player.zoomImage.enabled);
        Assert.Equal(fieldOfView, Camera.main.fieldOfView);
    }

    [Fact]
    public void AwakePlacesThePlayerForTheLevelAndStartSetsUpTheScreen() {
        Play(PlayerPosition.Position3, 1);
        Assert.Equal(new Vector3(16.88f, 76.16766f, 742.33f), player.transform.position);
        Assert.Equal(new Vector3(0, 130, 0), player.transform.rotation.eulerAngles);
        Assert.Equal(new[] { 2 }, Shown(player.targetLevel));
        Assert.Equal(3, GunIndex);
        Assert.Same(player.zoomImage, GameManager.Instance.objZoom);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(Screen.lockCursor);
        // The aim area is the whole screen, 1280 by 720 from the Screen values.
        Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), player.touchAim.ButtonArea);
    }

    /// <summary>
    /// Each row pairs a level position and gun value with the single target group expected to be
    /// shown and the gun index. The Position15 row expects index 0 even with gun 2, the case the
    /// name excludes.
    /// </summary>
    [Theory]
    [InlineData(PlayerPosition.Position0, 0, 0, 0)]
    [InlineData(PlayerPosition.Position10, 2, 4, 9)]
    [InlineData(PlayerPosition.Position15, 2, 0, 14)]
    [InlineData(PlayerPosition.Position20, 1, 4, 19)]
    public void EachLevelShowsItsGroupAndSetsTheGunUnlessLevels11To19(PlayerPosition position, int gun, int gunIndex, int group) {
        Play(position, gun);
        Assert.Equal(new[] { group }, Shown(player.targetLevel));
        Assert.Equal(gunIndex, GunIndex);
    }

    [Fact]
    public void AnotherGunValueKeepsTheLastGun() {
        Play(PlayerPosition.Position0, 2);
        Host.NewScene();
        // Gun value 7 matches none of the rows above, and the index from the first scene's gun 2
        // is expected to remain.
        Play(PlayerPosition.Position0, 7);
        Assert.Equal(4, GunIndex);
    }

    [Fact]
    public void AnyOtherPositionOnlyMovesThePlayer() {
        // Position1 is expected to move the player but show no group and leave the gun index at 0.
        Play(PlayerPosition.Position1, 1);
        Assert.Equal(new Vector3(-148.3f, 1.399383f, 437.67f), player.transform.position);
        Assert.Equal(Vector3.zero, player.transform.rotation.eulerAngles);
        Assert.Empty(Shown(player.targetLevel));
        Assert.Equal(0, GunIndex);
    }

    [Fact]
    public void TheTutorialNeitherPlacesNorStartsALevel() {
        GameManager.Instance.isToturial = true;
        Play(PlayerPosition.Position2, 1);
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Empty(Shown(player.targetLevel));
        Assert.Equal(0, GunIndex);
        // Six seconds in, the tutorial has shown only target2[0].
        Host.Run(6);
        Assert.Equal(new[] { 0 }, Shown(player.target2));
    }

    [Fact]
    public void Level1SwapsItsTargetsOnItsTimers() {
        Play(PlayerPosition.Position0, 0);
        // Targets swap every 6 seconds: target 0 until 6 s, then 3 at 6 s, 2 at 12 s, 1 at 18 s,
        // and none after 24 s.
        Host.Run(5.9f);
        Assert.Equal(new[] { 0 }, Shown(player.target1));
        Host.Run(0.1f);
        Assert.Equal(new[] { 3 }, Shown(player.target1));
        Host.Run(6);
        Assert.Equal(new[] { 2 }, Shown(player.target1));
        Host.Run(6);
        Assert.Equal(new[] { 1 }, Shown(player.target1));
        Host.Run(6);
        Assert.Empty(Shown(player.target1));
    }

    [Fact]
    public void ADestroyedTargetIsPassedOverAndTheWavesGoOn() {
        Play(PlayerPosition.Position0, 0);
        // At 13 s target 2 is showing. Destroying it before the 18 s swap checks that target 1
        // still comes up.
        Host.Run(13);
        Object.Destroy(player.target1[2]);
        Host.Run(6);
        Assert.True(player.target1[1].activeSelf);
    }

    [Fact]
    public void SpreadingTurnsTheScopeOnAndZoomsInClosingUndoesIt() {
        Play(PlayerPosition.Position0, 0);
        // Each spread raises the level by one and takes 10 off the 60 field of view, with the
        // scope on above zero. Two closes return to level 0, scope off and 60.
        Pinch(20);
        AssertZoom(1, true, 50);
        Pinch(20);
        AssertZoom(2, true, 40);
        Pinch(-20);
        Pinch(-20);
        AssertZoom(0, false, 60);
    }

    [Fact]
    public void ANegativePinchLevelIsRaisedToZeroByTheNextSpread() {
        Play(PlayerPosition.Position0, 0);
        // Two closes from 0 give level -2 and a view of 80. A spread then jumps straight to 1, yet
        // the view only narrows by 10 to 70. So the view moves by fixed steps and is not
        // recomputed from the level.
        Pinch(-20);
        Pinch(-20);
        AssertZoom(-2, false, 80);
        Pinch(20);
        AssertZoom(1, true, 70);
    }

    [Fact]
    public void EqualGapsAndAFingerHeldStillDoNothing() {
        Play(PlayerPosition.Position0, 0);
        Pinch(0);
        // Here one finger moves 20 while the other is stationary, so the gap changes; the zoom
        // must still stay at level 0.
        Scenes.Touch(TouchPhase.Stationary, 500, 360, 0, 0);
        Scenes.Touch(TouchPhase.Moved, 780, 360, 20, 0);
        Host.Frame();
        AssertZoom(0, false, 60);
    }

    [Fact]
    public void TheTutorialStepsThroughPinchZoom() {
        GameManager.Instance.isToturial = true;
        GameManager.Instance.tutorialStep = 1;
        Play(PlayerPosition.Position0, 0);
        // At step 1 a pinch does nothing. At step 2 a spread advances the step to 3, and at step 3
        // a spread followed by a close advances it to 4. The zoom those pinches leave is level 1
        // at 50.
        Pinch(20);
        AssertZoom(0, false, 60);
        GameManager.Instance.tutorialStep = 2;
        Pinch(20);
        Assert.Equal(3, GameManager.Instance.tutorialStep);
        Pinch(20);
        Pinch(-20);
        Assert.Equal(4, GameManager.Instance.tutorialStep);
        AssertZoom(1, true, 50);
    }

    [Fact]
    public void AOneFingerDragInTheAimAreaAimsAndTwoFingersDoNot() {
        Play(PlayerPosition.Position0, 0);
        Scenes.Touch(TouchPhase.Moved, 640, 360, 100, 40);
        Host.Frame();
        Vector3 aimed = player.transform.rotation.eulerAngles;
        // A one-finger move of (100, 40) turns yaw to 275 and pitch to 358, that is -85 and -2
        // from zero.
        Assert.Equal(275, aimed.y, 3);
        Assert.Equal(358, aimed.x, 3);
        // With a second finger held still, or with the one touch at x 2000, outside the 1280-wide
        // aim area, the rotation must not change.
        Scenes.Touch(TouchPhase.Moved, 640, 360, 100, 40);
        Scenes.Touch(TouchPhase.Stationary, 900, 360, 0, 0);
        Host.Frame();
        Scenes.Touch(TouchPhase.Moved, 2000, 360, 100, 40);
        Host.Frame();
        Assert.Equal(aimed, player.transform.rotation.eulerAngles);
    }

    [Fact]
    public void TheShootButtonPlaysTheShotAndFiresOnce() {
        Play(PlayerPosition.Position0, 0);
        int heard = 0;
        // Gun.onBulletFired is static and shared, so the listener is removed before asserting. The
        // captured log holds the PlayOneShot line that AudioSource prints with the clip name.
        Gun.BulletFired listener = () => heard++;
        Gun.onBulletFired += listener;
        string log = Program.Capture(player.ShootButtonPressed);
        Gun.onBulletFired -= listener;
        Assert.Equal(1, heard);
        Assert.Contains("PlayOneShot Shot", log);
    }
}
