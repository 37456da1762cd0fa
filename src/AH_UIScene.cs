/*
 * Drives the menu scene's UI as a small state machine keyed on GameManager.Instance.currentScene.
 * Buttons call moveMainPanel or exitButton, which change the scene and set flags. Update then runs
 * the fade in onFade each frame and slides the relevant panel with moveto toward either its
 * forward or its exit position. Store, Coin and main panels slide, while Ammo and Weapon appear
 * under a full-screen fade, with afterFade toggling panels at the fade's peak. When an exit slide
 * lands, resetExit steps currentScene back to its parent scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AH_UIScene : MonoBehaviour {
    /// <summary>
    /// Overlay used for fades; it sits at zero scale when idle and is scaled to 150 while fading.
    /// </summary>
    public GameObject blackImage;
    [Header("TopBar")]
    public Image barTitle;
    /// <summary>
    /// Title sprites indexed by resetLabel: 0 main menu, 1 store, 2 ammo, 3 earn coin, 4 level
    /// selection, so at least five entries are needed.
    /// </summary>
    public Sprite[] labels;
    [Header("Splash")]
    public GameObject SplashPanel;
    public GameObject splashPlay;
    [Header("MainMeu")]
    public GameObject mainPanel;
    public CanvasScaler canvasScaler;
    [Header("Store")]
    public GameObject StorePanel;
    public GameObject CoinPanel;
    public GameObject AmmoPanel;
    public GameObject WeaponPanel;

    bool isFading = false;
    /// <summary>
    /// Fade phases: up raises the overlay alpha, then down lowers it; isFading marks that the
    /// overlay has already been scaled up.
    /// </summary>
    bool isFadeUp = false;
    bool isFadeDown = false;
    bool isSplash = false;
    /// <summary>
    /// Gate for moveto: panels move only while this is true, and it is cleared when a slide reaches
    /// its target.
    /// </summary>
    bool isTween = false;
    /// <summary>
    /// Makes Update use exit positions; it stays set after an exit slide until moveMainPanel clears
    /// it.
    /// </summary>
    bool isExitPressed = false;
    bool isStoreBack = false;
    float t = 0;

    /// <summary>
    /// Scene to return to when leaving EarnCoin, recorded by moveMainPanel(3).
    /// </summary>
    SceneNo afterCoin = SceneNo.EarnCoin;

    // Use this for initialization
    void Awake() {

    }

    void Start() {
        // Runs before currentScene is set to Splash, so the label reflects whatever scene the
        // GameManager already held.
        resetLabel();
        GameManager.Instance.currentScene = SceneNo.Splash;
        // isTween starts false, so this call moves nothing.
        moveUpdate();
    }

    // Update is called once per frame
    void Update() {
        onFade();
        if (isExitPressed) {
            moveExitUpdate();
        } else {
            moveUpdate();
        }
        // GetKey is true on every frame the key is held, and this quits from any scene.
        if (Input.GetKey(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    // ============= Splash ===================

    public void MoreFun() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void moveToGP() {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

    public void fadeStoreItem() {
        isFadeUp = true;
    }

    // ============= MainMenu ===================

    void moveUpdate() {
        // Forward positions per scene; Ammo and Weapon have none because they appear through the
        // fade. mainPanel steps 1100 units left per level: 0 menu, -1100 level selection, -2200
        // mission brief.
        if (GameManager.Instance.currentScene == SceneNo.Splash) {
            moveto(splashPlay, new Vector3(0, 30, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.Store) {
            moveto(StorePanel, new Vector3(0, -641, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo || GameManager.Instance.currentScene == SceneNo.Weapon) {
        } else if (GameManager.Instance.currentScene == SceneNo.EarnCoin) {
            moveto(CoinPanel, new Vector3(0, 0, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.LevelSelection) {
            moveto(mainPanel, new Vector3(-1100, 0, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.MissionBrief) {
            moveto(mainPanel, new Vector3(-2200, 0, 0), .1f);
        }
    }

    void moveExitUpdate() {
        // Exit positions are one level back from moveUpdate's, e.g. mission brief returns
        // mainPanel from -2200 to -1100, while the Store and Coin panels slide to 3 and 641.
        if (GameManager.Instance.currentScene == SceneNo.Splash) {
            moveto(splashPlay, new Vector3(0, 30, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.Store) {
            moveto(StorePanel, new Vector3(0, 3, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo || GameManager.Instance.currentScene == SceneNo.Weapon) {
        } else if (GameManager.Instance.currentScene == SceneNo.EarnCoin) {
            moveto(CoinPanel, new Vector3(0, 641, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.LevelSelection) {
            moveto(mainPanel, new Vector3(0, 0, 0), .1f);
        } else if (GameManager.Instance.currentScene == SceneNo.MissionBrief) {
            moveto(mainPanel, new Vector3(-1100, 0, 0), .1f);
        }
    }

    void moveto(GameObject target, Vector3 targetPos, float time) {
        if (isTween) {
            // Moves 10% of the remaining distance each frame, so steps shrink and speed depends on
            // frame rate; from 0 toward -1100, x goes -110, -209, -298.1 and so on.
            target.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(target.GetComponent<RectTransform>().anchoredPosition, targetPos, time);
            // Lerp never lands exactly, so a forward slide ends when floored coordinates match;
            // this catches a value closing in from above, e.g. -1099.6 floors to -1100.
            if (Mathf.Floor(target.GetComponent<RectTransform>().anchoredPosition.x) == Mathf.Floor(targetPos.x) && Mathf.Floor(target.GetComponent<RectTransform>().anchoredPosition.y) == Mathf.Floor(targetPos.y)) {
                if (!isExitPressed) {
                    isTween = false;
                }
            }
            // The ceiling test catches a value closing in from below, as the exit slides back to
            // 0, 3 or 641 do; only then does the exit finish and resetExit change the scene.
            if (Mathf.Ceil(target.GetComponent<RectTransform>().anchoredPosition.x) == Mathf.Ceil(targetPos.x) && Mathf.Ceil(target.GetComponent<RectTransform>().anchoredPosition.y) == Mathf.Ceil(targetPos.y)) {
                if (isExitPressed) {
                    isTween = false;
                    if (isExitPressed) {
                        resetExit();
                    }
                }
            }
        }
    }

    void resetLabel() {
        // Weapon and MissionBrief leave the current sprite in place.
        if (GameManager.Instance.currentScene == SceneNo.MainMenu) {
            barTitle.sprite = labels[0];
        } else if (GameManager.Instance.currentScene == SceneNo.Store) {
            barTitle.sprite = labels[1];
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo) {
            barTitle.sprite = labels[2];
        } else if (GameManager.Instance.currentScene == SceneNo.EarnCoin) {
            barTitle.sprite = labels[3];
        } else if (GameManager.Instance.currentScene == SceneNo.LevelSelection) {
            barTitle.sprite = labels[4];
        } else if (GameManager.Instance.currentScene == SceneNo.MissionBrief) {
           
        }
    }

    public void exitButton() {        
        if (GameManager.Instance.currentScene == SceneNo.MainMenu) {
            Application.Quit();
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo || GameManager.Instance.currentScene == SceneNo.Weapon) {
            // Ammo and Weapon leave by fade, not slide: the scene becomes Store at once, and at
            // the fade's peak afterFade hides both item panels.
            GameManager.Instance.currentScene = SceneNo.Store;
            isExitPressed = true;
            resetLabel();
            fadeStoreItem();
        } else {
            // Other scenes slide back, and resetExit runs once moveto detects arrival.
            isTween = true;
            isExitPressed = true;
        }
    }

    public void resetExit() {
        // Maps each scene to its parent; EarnCoin returns to whichever scene opened it.
        if (GameManager.Instance.currentScene == SceneNo.Store) {
            GameManager.Instance.currentScene = SceneNo.MainMenu;
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo) {
            GameManager.Instance.currentScene = SceneNo.Store;
        } else if (GameManager.Instance.currentScene == SceneNo.Weapon) {
            GameManager.Instance.currentScene = SceneNo.Store;
        } else if (GameManager.Instance.currentScene == SceneNo.EarnCoin) {
            GameManager.Instance.currentScene = afterCoin;
        } else if (GameManager.Instance.currentScene == SceneNo.LevelSelection) {
            GameManager.Instance.currentScene = SceneNo.MainMenu;
        } else if (GameManager.Instance.currentScene == SceneNo.MissionBrief) {
            GameManager.Instance.currentScene = SceneNo.LevelSelection;
        }
    }

    /// <summary>
    /// Codes: 1 store, 2 ammo, 3 earn coin, 4 weapon, 5 level selection, 6 mission brief; any other
    /// value only sets the two flags.
    /// </summary>
    public void moveMainPanel(int sceneNo) {
        isTween = true;
        isExitPressed = false;
        //store
        if (sceneNo == 1) {
            GameManager.Instance.currentScene = SceneNo.Store;
            resetLabel();
            moveUpdate();
        } else if (sceneNo == 2) {
            GameManager.Instance.currentScene = SceneNo.Ammo;
            resetLabel();
            fadeStoreItem();
            // Ammo has no slide, so isTween is cleared and nothing moves while the fade shows the
            // panel.
            isTween = false;
        }
        //coin
        else if (sceneNo == 3) {
            // Saved before the switch so resetExit can return here.
            afterCoin = GameManager.Instance.currentScene;
            GameManager.Instance.currentScene = SceneNo.EarnCoin;
            resetLabel();
            moveUpdate();
        }
        // weapon
        else if (sceneNo == 4) {
            GameManager.Instance.currentScene = SceneNo.Weapon;
            resetLabel();
            fadeStoreItem();
            isTween = false;
        }
        //level
        else if (sceneNo == 5) {
            GameManager.Instance.currentScene = SceneNo.LevelSelection;
            resetLabel();
            moveUpdate();            
        }
        //mission brief
        else if (sceneNo == 6) {
            GameManager.Instance.currentScene = SceneNo.MissionBrief;
            resetLabel();
            moveUpdate();
        }
    }

    public void fadeSplash() {
        isFadeUp = true;
        isSplash = true;
    }

    void onFade() {
        if (isFadeUp) {
            // Alpha rises by 0.01 per frame, so from 0 the peak takes about 100 frames.
            if (blackImage.GetComponent<Image>().color.a <= .99) {
                if (!isFading) {
                    // The overlay is scaled up only on the first frame of a fade.
                    blackImage.transform.localScale = new Vector3(150, 150, 1);
                }
                isFading = true;
                blackImage.GetComponent<Image>().color = new Color(1, 1, 1, blackImage.GetComponent<Image>().color.a + .01f);
            } else {
                // Panels are swapped while the overlay is at full alpha, then the fade reverses.
                afterFade();
                isFadeUp = false;
                isFadeDown = true;
            }
        }

        if (isFadeDown) {
            if (blackImage.GetComponent<Image>().color.a >= .1) {
                blackImage.GetComponent<Image>().color = new Color(1, 1, 1, blackImage.GetComponent<Image>().color.a - .01f);
            } else {
                isFadeDown = false;
                // Below 0.1 the alpha snaps to 0 and the overlay shrinks to zero scale.
                blackImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                blackImage.transform.localScale = new Vector3(0, 0, 0);
                isFading = false;
            }
        }
    }

    void afterFade() {        
        // Runs once per fade, at full alpha.
        if (GameManager.Instance.currentScene == SceneNo.Splash) {
            SplashPanel.SetActive(false);
            GameManager.Instance.currentScene = SceneNo.MainMenu;
            resetLabel();
        } else if (GameManager.Instance.currentScene == SceneNo.Ammo) {
            AmmoPanel.SetActive(true);
        } else if (GameManager.Instance.currentScene == SceneNo.Weapon) {
            WeaponPanel.SetActive(true);
        } else if (GameManager.Instance.currentScene == SceneNo.Store) {
            AmmoPanel.SetActive(false);
            WeaponPanel.SetActive(false);
        }
    }
}
