// The host's part: builds the two scenes as their scene files would (inspector fields are set
// while an object is inactive, so Awake sees them) and hands the engine the touches of a frame.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's objects that the host looks at.
/// </summary>
public class Gameplay {
    public FPSInputController player;
    public GameObject animal;
    public RagdollForce ragdoll;
    public InViewObjec view;
}

public static class Scenes {
    /// <summary>
    /// Build index 0: the menu.
    /// </summary>
    public static AH_UIScene BuildMenu() {
        GameObject canvas = new GameObject("Canvas");
        GameObject root = new GameObject("UIScene");
        root.SetActive(false);
        AH_UIScene menu = root.AddComponent<AH_UIScene>();
        menu.canvasScaler = canvas.AddComponent<CanvasScaler>();
        menu.blackImage = new GameObject("BlackImage");
        menu.blackImage.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        menu.blackImage.transform.localScale = Vector3.zero;
        menu.barTitle = new GameObject("TopBar").AddComponent<Image>();
        menu.labels = new Sprite[] {
            new Sprite { name = "MainMenu" }, new Sprite { name = "Store" }, new Sprite { name = "Ammo" },
            new Sprite { name = "Coins" }, new Sprite { name = "LevelSelect" }
        };
        menu.SplashPanel = Panel("SplashPanel", 0, 0);
        menu.splashPlay = Panel("SplashPlay", 0, 30);
        menu.mainPanel = Panel("MainPanel", 0, 0);
        menu.StorePanel = Panel("StorePanel", 0, 3);
        menu.CoinPanel = Panel("CoinPanel", 0, 641);
        menu.AmmoPanel = Panel("AmmoPanel", 0, 0);
        menu.AmmoPanel.SetActive(false);
        menu.WeaponPanel = Panel("WeaponPanel", 0, 0);
        menu.WeaponPanel.SetActive(false);
        root.SetActive(true);
        return menu;
    }

    static GameObject Panel(string name, float x, float y) {
        GameObject panel = new GameObject(name);
        panel.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        return panel;
    }

    /// <summary>
    /// Build index 1: the player with its guns and the twenty levels' target groups, a terrain
    /// that is not flat, an animal walking between waypoints, a ragdoll and a view check.
    /// </summary>
    public static Gameplay BuildGameplay() {
        Gameplay scene = new Gameplay();
        GameObject terrain = new GameObject("Terrain");
        terrain.SetActive(false);
        terrain.transform.position = new Vector3(0, 0, 300);
        Terrain ground = terrain.AddComponent<Terrain>();
        ground.heights = new float[,] { { 0, 4, 8 }, { 2, 6, 10 }, { 4, 8, 12 } };
        ground.size = new Vector3(300, 12, 300);
        terrain.SetActive(true);

        GameObject player = new GameObject("Player");
        player.SetActive(false);
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.parent = player.transform;
        camera.AddComponent<Camera>();
        GunHanddle gunHanddle = player.AddComponent<GunHanddle>();
        gunHanddle.guns = new Gun[5];
        for (int i = 0; i < gunHanddle.guns.Length; i++) {
            GameObject gun = new GameObject("Gun" + i);
            gun.transform.parent = player.transform;
            gunHanddle.guns[i] = gun.AddComponent<Gun>();
        }
        FPSInputController input = player.AddComponent<FPSInputController>();
        input.Source = player.AddComponent<AudioSource>();
        input.ShootClip = new AudioClip { name = "Shot" };
        input.ImgButton = new Texture2D();
        input.touchAim = new TouchScreenVal { Img = input.ImgButton };
        input.zoomImage = new GameObject("Scope").AddComponent<Image>();
        input.zoomImage.enabled = false;
        // Each level's target group holds its targets, the opening one shown.
        int[] counts = { 4, 5, 4, 5, 5, 5, 5, 5, 5, 6, 6, 5, 5, 8, 9, 6, 6, 6, 7, 8 };
        input.targetLevel = new GameObject[counts.Length];
        for (int level = 1; level <= counts.Length; level++) {
            GameObject group = new GameObject("Level" + level);
            group.SetActive(false);
            GameObject[] targets = new GameObject[counts[level - 1]];
            for (int i = 0; i < targets.Length; i++) {
                targets[i] = new GameObject("Target" + i);
                targets[i].transform.parent = group.transform;
                targets[i].SetActive(i == (level == 20 ? 1 : 0));
            }
            input.targetLevel[level - 1] = group;
            // The scene file sets the serialized fields target1 to target20 by name.
            typeof(FPSInputController).GetField("target" + level).SetValue(input, targets);
        }
        scene.player = input;

        Transform[] waypoints = new Transform[3];
        Vector3[] spots = { new Vector3(120, 0, 420), new Vector3(180, 0, 450), new Vector3(150, 0, 500) };
        for (int i = 0; i < waypoints.Length; i++) {
            waypoints[i] = new GameObject("Waypoint" + i).transform;
            waypoints[i].position = spots[i];
            waypoints[i].gameObject.AddComponent<AlignWaypoint>();
        }
        scene.animal = new GameObject("Deer");
        scene.animal.SetActive(false);
        scene.animal.tag = "Huntable";
        scene.animal.transform.position = new Vector3(150, 6, 450);
        scene.animal.AddComponent<SphereCollider>().radius = 1;
        scene.animal.AddComponent<NavMeshAgent>().enabled = false;
        Patrol patrol = scene.animal.AddComponent<Patrol>();
        patrol.waypoints = waypoints;
        patrol.enabled = false;
        scene.animal.AddComponent<BulletFiredCheck>();

        GameObject body = new GameObject("Ragdoll");
        body.AddComponent<Rigidbody>();
        foreach (string part in new[] { "Head", "Leg" }) {
            GameObject child = new GameObject(part);
            child.transform.parent = body.transform;
            child.AddComponent<Rigidbody>();
        }
        scene.ragdoll = body.AddComponent<RagdollForce>();
        scene.ragdoll.startingVelocity = new Vector3(0, 2, 6);

        // The view check looks along -x, away from the animal; a rock lies 20 units ahead and a hill
        // 60.
        GameObject watcher = new GameObject("Watcher");
        watcher.transform.position = new Vector3(100, 5, 450);
        watcher.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
        scene.view = watcher.AddComponent<InViewObjec>();
        scene.view.target = scene.animal.transform;
        Obstacle("Rock", new Vector3(80, 5, 450));
        Obstacle("Hill", new Vector3(40, 5, 450));

        scene.animal.SetActive(true);
        player.SetActive(true);
        return scene;
    }

    static void Obstacle(string name, Vector3 position) {
        GameObject obstacle = new GameObject(name);
        obstacle.transform.position = position;
        obstacle.AddComponent<SphereCollider>().radius = 2;
    }

    /// <summary>
    /// Puts a touch on the screen for the next frame.
    /// </summary>
    public static void Touch(TouchPhase phase, float x, float y, float deltaX, float deltaY) {
        Host.touches.Add(new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(deltaX, deltaY) });
    }

    /// <summary>
    /// Two fingers land 280 pixels apart and run a frame, then move apart by spread each (closer
    /// when it is negative) in the next frame.
    /// </summary>
    public static void Pinch(float spread) {
        Touch(TouchPhase.Began, 500, 360, 0, 0);
        Touch(TouchPhase.Began, 780, 360, 0, 0);
        Host.Frame();
        Touch(TouchPhase.Moved, 500 - spread, 360, -spread, 0);
        Touch(TouchPhase.Moved, 780 + spread, 360, spread, 0);
    }
}
