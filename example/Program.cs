// The start: does the host's part. It runs the menu scene and presses its buttons in turn; when
// the menu loads build index 1 it runs the gameplay scene for the level position and gun given
// (dotnet run --project example [PositionN] [gun 0-2], by default Position0 and gun 0).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Built in Main before the first MenuStep, which reads its panels; after the second NewScene
    /// it points at destroyed objects and is not read again.
    /// </summary>
    static AH_UIScene menu;
    /// <summary>
    /// Set once BuildGameplay returns; GameStep reads the player, animal, ragdoll and view through
    /// it.
    /// </summary>
    static Gameplay game;

    public static void Main(string[] args) {
        // Enum.Parse throws on a name that is not a member, so a misspelt position stops the run
        // before any scene is built.
        PlayerPosition position = args.Length > 0 ? Enum.Parse<PlayerPosition>(args[0]) : PlayerPosition.Position0;
        int gun = args.Length > 1 ? int.Parse(args[1]) : 0;

        // Clears the host's objects, its Awake and Start bookkeeping and the frame count before
        // the menu is built.
        Host.NewScene();
        menu = Scenes.BuildMenu();
        // One frame with no press lets the menu's Start run, so the first line shows the opening
        // state.
        MenuStep("Start", () => { }, 1);
        MenuStep("Play (fadeSplash)", menu.fadeSplash, 250);
        MenuStep("Store", () => menu.moveMainPanel(1), 120);
        MenuStep("Ammo", () => menu.moveMainPanel(2), 250);
        MenuStep("Back", menu.exitButton, 250);
        MenuStep("Weapon", () => menu.moveMainPanel(4), 250);
        MenuStep("Back", menu.exitButton, 250);
        MenuStep("Coins", () => menu.moveMainPanel(3), 120);
        MenuStep("Back", menu.exitButton, 120);
        MenuStep("Back", menu.exitButton, 120);
        MenuStep("Level select", () => menu.moveMainPanel(5), 120);
        MenuStep("Mission brief", () => menu.moveMainPanel(6), 120);
        MenuStep("Back", menu.exitButton, 120);
        MenuStep("Mission brief", () => menu.moveMainPanel(6), 120);
        MenuStep("Play (moveToGP)", menu.moveToGP, 1);
        // If the last press did not load build index 1, the run ends after the menu lines.
        if (Application.loadedLevel != 1) {
            return;
        }

        // The level and gun screens would have set these.
        LevelManager.Instance.currentLevel.position = position;
        LoadScen.SetGun = gun;
        Host.NewScene();
        game = Scenes.BuildGameplay();
        // An empty action still runs one frame (the default 1/60 s), so Start runs and the opening
        // state is printed.
        GameStep("Gameplay scene at " + position + ", gun " + gun, () => { });
        GameStep("Drag (100, 40)", () => Scenes.Touch(TouchPhase.Moved, 640, 360, 100, 40));
        GameStep("Pinch out", () => Scenes.Pinch(20));
        GameStep("Pinch in", () => Scenes.Pinch(-20));
        for (int shot = 1; shot <= 3; shot++) {
            GameStep("Shoot", game.player.ShootButtonPressed);
        }
        // Six steps of 300 frames each; the label counts only these blocks, not the frames of the
        // earlier steps.
        for (int second = 5; second <= 30; second += 5) {
            GameStep("Run to " + second + " s", () => { }, 5);
        }
    }

    /// <summary>
    /// frames / 60f turns back into frames in Host.Run, which rounds seconds × 60: 250 gives 4.1667
    /// s, then 250 frames.
    /// </summary>
    static void MenuStep(string step, Action press, int frames) {
        press();
        Host.Run(frames / 60f);
        // A missing sprite is false through the object bool conversion and prints as a dash.
        Console.WriteLine("{0}: scene {1}, title {2}, main {3}, store {4}, coins {5}, ammo {6}, weapon {7}, splash {8}, overlay {9:F2}",
            step, GameManager.Instance.currentScene, menu.barTitle.sprite ? menu.barTitle.sprite.name : "-",
            Position(menu.mainPanel), Position(menu.StorePanel), Position(menu.CoinPanel),
            Shown(menu.AmmoPanel), Shown(menu.WeaponPanel), Shown(menu.SplashPanel), menu.blackImage.GetComponent<Image>().color.a);
    }

    /// <summary>
    /// What the scripts print while the action runs.
    /// </summary>
    public static string Capture(Action act) {
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        // Restored in finally so an exception from act leaves the console as it was; the exception
        // still propagates and nothing is returned.
        Console.SetOut(log);
        try {
            act();
        } finally {
            Console.SetOut(output);
        }
        return log.ToString();
    }

    /// <summary>
    /// Needs a RectTransform on the panel; Scenes.Panel adds one.
    /// </summary>
    static Vector2 Position(GameObject panel) {
        return panel.GetComponent<RectTransform>().anchoredPosition;
    }

    static string Shown(GameObject panel) {
        // Uses activeSelf, so a panel that is shown under a hidden parent still reads shown.
        return panel.activeSelf ? "shown" : "hidden";
    }

    /// <summary>
    /// Runs the step, with what the scripts print collapsed into one line per message, then prints
    /// the scene's state.
    /// </summary>
    static void GameStep(string step, Action act, float seconds = 1 / 60f) {
        // The frames run inside Capture too, so messages printed by Update and coroutines are
        // caught, not only those of the action itself.
        string log = Capture(() => {
            act();
            Host.Run(seconds);
        });
        Console.WriteLine(step + ":");
        // GroupBy keeps the order in which lines first appear; three identical shot messages give
        // one line ending (x3). Blank lines are dropped.
        foreach (var message in log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).GroupBy(line => line)) {
            Console.WriteLine("  log: {0} (x{1})", message.Key, message.Count());
        }
        FPSInputController player = game.player;
        NavMeshAgent agent = game.animal.GetComponent<NavMeshAgent>();
        Console.WriteLine("  player at {0} facing {1}, gun {2}, pinch {3}, scope {4}, field of view {5}",
            player.transform.position, player.transform.rotation.eulerAngles, player.GetComponent<GunHanddle>().GunIndex,
            FPSInputController.pinchLevel, player.zoomImage.enabled ? "on" : "off", Camera.main.fieldOfView);
        // Skip(1) drops the group's own Transform, which comes first because the group was made
        // before its targets; only active targets are listed.
        Console.WriteLine("  targets shown: {0}", string.Join(", ", player.targetLevel.Where(group => group.activeSelf)
            .SelectMany(group => group.GetComponentsInChildren<Transform>().Skip(1).Select(target => group.name + "/" + target.name))));
        Console.WriteLine("  deer at {0}, agent {1} at speed {2}, patrol {3}; ragdoll velocity {4}; in view {5}",
            game.animal.transform.position, agent.enabled ? "on" : "off", agent.speed,
            game.animal.GetComponent<Patrol>().enabled ? "on" : "off", game.ragdoll.GetComponent<Rigidbody>().velocity, game.view.isInView);
    }
}
