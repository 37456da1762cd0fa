/*
 * Sets up and drives a touch-controlled player. Awake picks a gun index from LoadScen.SetGun,
 * places and turns the player for the current LevelManager level, shows that level's target group
 * and starts a timed coroutine that switches single targets on and off. Each frame, Update turns a
 * two-finger pinch into zoom steps on GunHanddle and a one-finger drag on touchAim into
 * FPSController.Aim, and OnGUI draws the aim area. Update and ShootButtonPressed use the component
 * references cached in Awake. The static pinchLevel and CheckGunIndex are shared by all instances
 * and keep their values across scene loads until Start or Awake rewrites them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// RequireComponent makes Unity add an FPSController if the object lacks one, so the GetComponent
/// call in Awake finds it. GunHanddle has no such guarantee.
/// </summary>
[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour 
{
	#region VARIABLES

	/// <summary>
	/// Used together in ShootButtonPressed, so both must be assigned before the first shot.
	/// </summary>
	public AudioSource	Source;		        // The audio source to play the clips on.
	public AudioClip	ShootClip;	        // The gun fire audio clip.

    /// <summary>
    /// Cached in Awake from the same GameObject. It receives GunIndex, the Zoom and ZoomAdjust
    /// calls from checkPinch, and Shoot.
    /// </summary>
    private GunHanddle gunHanddle;
    /// <summary>
    /// Cached in Awake. Update sends it breath and aim input every frame.
    /// </summary>
    private FPSController FPSmotor;
    // Touch screen variables
    public TouchScreenVal	    touchMove;
	/// <summary>
	/// Start stretches its ButtonArea to the whole screen. Update reads its drag direction for
	/// aiming, and OnGUI draws it.
	/// </summary>
	public TouchScreenVal	    touchAim;
	public TouchScreenVal	    touchShoot;
    public TouchScreenVal       touchZoom;
    public TouchScreenVal touchJump;

    public Texture2D ImgButton;
    public Image zoomImage;
    /// <summary>
    /// Net count of pinch zoom-in steps, reset to 0 in Start. Because it is static, every instance
    /// shares it. checkPinch calls Zoom when the count reaches 1 going up or 0 going down, and the
    /// count can drop below 0 when the player keeps pinching in.
    /// </summary>
    public static int pinchLevel;

    #region TUTORIAL
    /// <summary>
    /// Each targetN array holds the objects that the matching LevelN coroutine switches by index.
    /// Its length must cover the highest index that coroutine touches, or an
    /// IndexOutOfRangeException ends the coroutine partway through.
    /// </summary>
    public GameObject[] target1;
    public GameObject[] target2;
    public GameObject[] target3;
    public GameObject[] target4;
    public GameObject[] target5;
    public GameObject[] target6;
    public GameObject[] target7;
    public GameObject[] target8;
    public GameObject[] target9;
    public GameObject[] target10;
    public GameObject[] target11;
    public GameObject[] target12;
    public GameObject[] target13;
    public GameObject[] target14;
    public GameObject[] target15;
    public GameObject[] target16;
    public GameObject[] target17;
    public GameObject[] target18;
    public GameObject[] target19;
    public GameObject[] target20;
    /// <summary>
    /// Awake activates one entry per level position: [0] for Position0, [1] for Position2, and so
    /// on up to [19] for Position20. It therefore needs at least 20 entries.
    /// </summary>
    public GameObject[] targetLevel;
    #endregion

    /// <summary>
    /// Set in Awake from LoadScen.SetGun: 0 gives 0, 1 gives 3 and 2 gives 4. Awake then copies it
    /// into gunHanddle.GunIndex for the branches from Position0 to Position10. Any other SetGun
    /// value leaves the previous static value in place.
    /// </summary>
    public static int CheckGunIndex;
    public bool gunpos;
    private Vector2 ScreenSize;
    private Vector3 originalPos;

    /// <summary>
    /// Scales the touch drag before it reaches FPSmotor.Aim. A drag of (10, 4) becomes an aim of
    /// (0.5, -0.2) after Update flips the y sign.
    /// </summary>
    public float TouchSensMult = 0.05f;

    // Vectors to store positions of fingers on touch
    private Vector2 prevDist = new Vector2(0.0f, 0.0f);
    private Vector2 curDist = new Vector2(0.0f, 0.0f);
    /// <summary>
    /// Midpoint of the two pinch touches, converted to world space by checkPinch on each pinch
    /// frame.
    /// </summary>
    private Vector2 midPoint = new Vector2(0.0f, 0.0f);
    #endregion

    #region METHODS
    /// <summary>
    /// Runs after Awake, so the cached components and the level setup are already in place. It
    /// resets the pinch state and display settings for the session.
    /// </summary>
    private void Start()
    {
        // Cleared because a static field would otherwise carry the zoom count over from an earlier
        // scene.
        pinchLevel = 0;
        // Requests 60 frames per second, which also sets how often Update and checkPinch run.
        Application.targetFrameRate = 60;
        Screen.lockCursor = true;
        // With the aim area covering the full screen, a drag that starts anywhere steers the view.
        touchAim.ButtonArea.width = Screen.width;
        touchAim.ButtonArea.height = Screen.height;
    }

    /// <summary>
    /// Timeline for Position0. Every 6 seconds one target is swapped: entry 0 is hidden, then
    /// entries 3, 2 and 1 each show in turn and hide when the next appears. After 24 seconds none
    /// of them is active. Needs at least 4 entries.
    /// </summary>
    private IEnumerator Level1()
    {
        yield return new WaitForSeconds(6f);
        target1[0].SetActive(false);
        target1[3].SetActive(true);
        yield return new WaitForSeconds(6f);
        target1[3].SetActive(false);
        target1[2].SetActive(true);
        yield return new WaitForSeconds(6f);
        // Unity's == null is true for a destroyed GameObject, so this skips SetActive on an entry
        // that was destroyed during the wait.
        if (target1[2] != null)
        {
            target1[2].SetActive(false);
        }
        target1[1].SetActive(true);
        yield return new WaitForSeconds(6f);
        if (target1[1] != null)
        {
            target1[1].SetActive(false);
        }
    }

    /// <summary>
    /// Timeline for Position2, in 5-second steps. Entry 0 is hidden, then 4 shows, then 3, then 1
    /// and 2 together for 10 seconds. That is 25 seconds in all, and it needs at least 5 entries.
    /// </summary>
    private IEnumerator level2()
    {
        yield return new WaitForSeconds(5f);
        target2[0].SetActive(false);
        target2[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target2[4].SetActive(false);
        target2[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target2[3] != null)
        {
            target2[3].SetActive(false);
        }
        target2[1].SetActive(true);
        target2[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target2[1] != null)
        {
            target2[1].SetActive(false);
        }
        if (target2[2] != null)
        {
            target2[2].SetActive(false);
        }
    }

    /// <summary>
    /// Timeline for Position3. After 6 seconds entry 3 replaces entry 0. After 6 more, entries 1
    /// and 2 show together for 8 seconds, for 20 seconds in all.
    /// </summary>
    private IEnumerator level3()
    {
        yield return new WaitForSeconds(6f);
        target3[0].SetActive(false);
        target3[3].SetActive(true);
        yield return new WaitForSeconds(6f);
        target3[3].SetActive(false);
        target3[1].SetActive(true);
        target3[2].SetActive(true);
        yield return new WaitForSeconds(8f);
        if (target3[1] != null)
        {
            target3[1].SetActive(false);
        }
        if (target3[2] != null)
        {
            target3[2].SetActive(false);
        }
    }

    /// <summary>
    /// Same steps and timings as level2, applied to target4.
    /// </summary>
    private IEnumerator level4()
    {
        yield return new WaitForSeconds(5f);
        target4[0].SetActive(false);
        target4[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target4[4].SetActive(false);
        target4[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target4[3] != null)
        {
            target4[3].SetActive(false);
        }
        target4[1].SetActive(true);
        target4[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target4[1] != null)
        {
            target4[1].SetActive(false);
        }
        if (target4[2] != null)
        {
            target4[2].SetActive(false);
        }
    }

    /// <summary>
    /// Same steps and timings as level2, applied to target5.
    /// </summary>
    private IEnumerator Level5()
    {
        yield return new WaitForSeconds(5f);
        target5[0].SetActive(false);
        target5[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target5[4].SetActive(false);
        target5[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target5[3] != null)
        {
            target5[3].SetActive(false);
        }
        target5[1].SetActive(true);
        target5[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target5[1] != null)
        {
            target5[1].SetActive(false);
        }
        if (target5[2] != null)
        {
            target5[2].SetActive(false);
        }
    }

    /// <summary>
    /// Starts like level2, then runs a second wave: entry 3 alone for 5 seconds, then 4 and 2
    /// together for 10. That gives 40 seconds from start to the last hide.
    /// </summary>
    private IEnumerator Level6()
    {
        yield return new WaitForSeconds(5f);
        target6[0].SetActive(false);
        target6[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target6[4].SetActive(false);
        target6[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target6[3] != null)
        {
            target6[3].SetActive(false);
        }
        target6[1].SetActive(true);
        target6[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target6[1] != null)
        {
            target6[1].SetActive(false);
        }
        if (target6[2] != null)
        {
            target6[2].SetActive(false);
        }
        // Entry 3 was hidden in the first wave and is shown again to open the second wave.
        target6[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target6[3] != null)
        {
            target6[3].SetActive(false);
        }
        target6[4].SetActive(true);
        target6[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target6[4] != null)
        {
            target6[4].SetActive(false);
        }
        if (target6[2] != null)
        {
            target6[2].SetActive(false);
        }
    }

    /// <summary>
    /// Like level2, but entry 2 is the lone target in the third step and 1 and 3 form the final
    /// pair. It takes 25 seconds in all.
    /// </summary>
    private IEnumerator Level7()
    {
        yield return new WaitForSeconds(5f);
        target7[0].SetActive(false);
        target7[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target7[4].SetActive(false);
        target7[2].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target7[2] != null)
        {
            target7[2].SetActive(false);
        }
        target7[1].SetActive(true);
        target7[3].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target7[1] != null)
        {
            target7[1].SetActive(false);
        }
        if (target7[3] != null)
        {
            target7[3].SetActive(false);
        }
    }

    /// <summary>
    /// Level7's sequence, then entry 1 alone for 5 seconds and 4 and 2 together for 10, for 40
    /// seconds in all.
    /// </summary>
    private IEnumerator Level8()
    {
        yield return new WaitForSeconds(5f);
        target8[0].SetActive(false);
        target8[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target8[4].SetActive(false);
        target8[2].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target8[2] != null)
        {
            target8[2].SetActive(false);
        }
        target8[1].SetActive(true);
        target8[3].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target8[1] != null)
        {
            target8[1].SetActive(false);
        }
        if (target8[3] != null)
        {
            target8[3].SetActive(false);
        }
        target8[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target8[1] != null)
        {
            target8[1].SetActive(false);
        }
        target8[4].SetActive(true);
        target8[2].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target8[4] != null)
        {
            target8[4].SetActive(false);
        }
        if (target8[2] != null)
        {
            target8[2].SetActive(false);
        }
    }

    /// <summary>
    /// Level6's pattern with both paired steps shortened to 7 seconds: 5+5+5+7+5+7 = 34 seconds.
    /// </summary>
    private IEnumerator Level9()
    {
        yield return new WaitForSeconds(5f);
        target9[0].SetActive(false);
        target9[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target9[4].SetActive(false);
        target9[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target9[3] != null)
        {
            target9[3].SetActive(false);
        }
        target9[1].SetActive(true);
        target9[2].SetActive(true);
        yield return new WaitForSeconds(7f);
        if (target9[1] != null)
        {
            target9[1].SetActive(false);
        }
        if (target9[2] != null)
        {
            target9[2].SetActive(false);
        }
        target9[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target9[3] != null)
        {
            target9[3].SetActive(false);
        }
        target9[4].SetActive(true);
        target9[2].SetActive(true);
        yield return new WaitForSeconds(7f);
        if (target9[4] != null)
        {
            target9[4].SetActive(false);
        }
        if (target9[2] != null)
        {
            target9[2].SetActive(false);
        }
    }

    /// <summary>
    /// Needs at least 6 entries in target10. Entries 0 and 1 are both hidden after the first 7
    /// seconds, and 1 comes back later.
    /// </summary>
    private IEnumerator Level10()
    {
        // The waits total 7+5+5+7+5+10 = 39 seconds, and the final step raises entries 4, 2 and 5
        // together.
        yield return new WaitForSeconds(7f);
        target10[0].SetActive(false);
        target10[1].SetActive(false);
        target10[4].SetActive(true);
        yield return new WaitForSeconds(5f);
        target10[4].SetActive(false);
        target10[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target10[3] != null)
        {
            target10[3].SetActive(false);
        }
        target10[1].SetActive(true);
        target10[2].SetActive(true);
        yield return new WaitForSeconds(7f);
        if (target10[1] != null)
        {
            target10[1].SetActive(false);
        }
        if (target10[2] != null)
        {
            target10[2].SetActive(false);
        }
        target10[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        if (target10[3] != null)
        {
            target10[3].SetActive(false);
        }
        target10[4].SetActive(true);
        target10[2].SetActive(true);
        target10[5].SetActive(true);
        yield return new WaitForSeconds(10f);
        if (target10[4] != null)
        {
            target10[4].SetActive(false);
        }
        if (target10[2] != null)
        {
            target10[2].SetActive(false);
        }
        if (target10[5] != null)
        {
            target10[5].SetActive(false);
        }
    }

    /// <summary>
    /// Timeline for Position11. Entries 3 and 5 show for 8 seconds, then 1 for 5, then 4 and 2 for
    /// 8, then 3 for 5, then 5 for 5. With the opening wait that is 36 seconds, and it needs at
    /// least 6 entries.
    /// </summary>
    private IEnumerator Level11()
    {
        yield return new WaitForSeconds(5f);
        target11[0].SetActive(false);
        target11[3].SetActive(true);
        target11[5].SetActive(true);
        yield return new WaitForSeconds(8f);
        target11[3].SetActive(false);
        target11[5].SetActive(false);
        target11[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target11[1].SetActive(false);
        target11[4].SetActive(true);
        target11[2].SetActive(true);
        yield return new WaitForSeconds(8f);
        target11[4].SetActive(false);
        target11[2].SetActive(false);
        target11[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        target11[3].SetActive(false);
        target11[5].SetActive(true);
        yield return new WaitForSeconds(5f);
        target11[5].SetActive(false);
    }

    /// <summary>
    /// Each step hides the previous group before showing the next. Entries 3 and 4 show for 8
    /// seconds, then 1 for 5, then 4 and 2 for 8, then 3 for 5, then 1 for 5. That totals 36
    /// seconds and needs at least 5 entries.
    /// </summary>
    private IEnumerator Level12()
    {
        yield return new WaitForSeconds(5f);
        target12[0].SetActive(false);
        target12[3].SetActive(true);
        target12[4].SetActive(true);
        yield return new WaitForSeconds(8f);
        target12[3].SetActive(false);
        target12[4].SetActive(false);
        target12[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target12[1].SetActive(false);
        target12[4].SetActive(true);
        target12[2].SetActive(true);
        yield return new WaitForSeconds(8f);
        target12[4].SetActive(false);
        target12[2].SetActive(false);
        target12[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        target12[3].SetActive(false);
        target12[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target12[1].SetActive(false);
    }

    /// <summary>
    /// Same sequence and timings as Level12, applied to target13.
    /// </summary>
    private IEnumerator Level13()
    {
        yield return new WaitForSeconds(5f);
        target13[0].SetActive(false);
        target13[3].SetActive(true);
        target13[4].SetActive(true);
        yield return new WaitForSeconds(8f);
        target13[3].SetActive(false);
        target13[4].SetActive(false);
        target13[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target13[1].SetActive(false);
        target13[4].SetActive(true);
        target13[2].SetActive(true);
        yield return new WaitForSeconds(8f);
        target13[4].SetActive(false);
        target13[2].SetActive(false);
        target13[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        target13[3].SetActive(false);
        target13[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target13[1].SetActive(false);
    }

    /// <summary>
    /// Longer waves with up to three targets up at once. Entries 3, 4 and 7 show for 16 seconds,
    /// then 1 and 6 for 12, then 5 and 2 for 12, then 3 and 1 for 5 each. That is 55 seconds
    /// including the opening 5, and it needs at least 8 entries.
    /// </summary>
    private IEnumerator Level14()
    {
        yield return new WaitForSeconds(5f);
        target14[0].SetActive(false);
        target14[3].SetActive(true);
        target14[4].SetActive(true);
        target14[7].SetActive(true);
        yield return new WaitForSeconds(16f);
        target14[3].SetActive(false);
        target14[4].SetActive(false);
        target14[7].SetActive(false);
        target14[1].SetActive(true);
        target14[6].SetActive(true);
        yield return new WaitForSeconds(12f);
        target14[1].SetActive(false);
        target14[6].SetActive(false);
        target14[5].SetActive(true);
        target14[2].SetActive(true);
        yield return new WaitForSeconds(12f);
        target14[5].SetActive(false);
        target14[2].SetActive(false);
        target14[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        target14[3].SetActive(false);
        target14[1].SetActive(true);
        yield return new WaitForSeconds(5f);
        target14[1].SetActive(false);
    }

    /// <summary>
    /// Level14's shape with longer waits and an extra closing pair, entries 1 and 8, for 12
    /// seconds. It runs 6+16+13+13+7+12 = 67 seconds and needs at least 9 entries.
    /// </summary>
    private IEnumerator Level15()
    {
        yield return new WaitForSeconds(6f);
        target15[0].SetActive(false);
        target15[3].SetActive(true);
        target15[4].SetActive(true);
        target15[7].SetActive(true);
        yield return new WaitForSeconds(16f);
        target15[3].SetActive(false);
        target15[4].SetActive(false);
        target15[7].SetActive(false);
        target15[1].SetActive(true);
        target15[6].SetActive(true);
        yield return new WaitForSeconds(13f);
        target15[1].SetActive(false);
        target15[6].SetActive(false);
        target15[5].SetActive(true);
        target15[2].SetActive(true);
        yield return new WaitForSeconds(13f);
        target15[5].SetActive(false);
        target15[2].SetActive(false);
        target15[3].SetActive(true);
        yield return new WaitForSeconds(7f);
        target15[3].SetActive(false);
        target15[1].SetActive(true);
        target15[8].SetActive(true);
        yield return new WaitForSeconds(12f);
        target15[1].SetActive(false);
        target15[8].SetActive(false);
    }

    /// <summary>
    /// After a 9-second opening, entries 3 and 5 show for 18 seconds, then 1 for 9, then 4 and 2
    /// for 18, then 3 for 9, then 5 for 9. That is 72 seconds and needs at least 6 entries.
    /// </summary>
    private IEnumerator Level16()
    {
        yield return new WaitForSeconds(9f);
        target16[0].SetActive(false);
        target16[3].SetActive(true);
        target16[5].SetActive(true);
        yield return new WaitForSeconds(18f);
        target16[3].SetActive(false);
        target16[5].SetActive(false);
        target16[1].SetActive(true);
        yield return new WaitForSeconds(9f);
        target16[1].SetActive(false);
        target16[4].SetActive(true);
        target16[2].SetActive(true);
        yield return new WaitForSeconds(18f);
        target16[4].SetActive(false);
        target16[2].SetActive(false);
        target16[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target16[3].SetActive(false);
        target16[5].SetActive(true);
        yield return new WaitForSeconds(9f);
        target16[5].SetActive(false);
    }

    /// <summary>
    /// Level16's sequence with the first pair held for 23 seconds instead of 18, for 77 seconds in
    /// all.
    /// </summary>
    private IEnumerator Level17()
    {
        yield return new WaitForSeconds(9f);
        target17[0].SetActive(false);
        target17[3].SetActive(true);
        target17[5].SetActive(true);
        yield return new WaitForSeconds(23f);
        target17[3].SetActive(false);
        target17[5].SetActive(false);
        target17[1].SetActive(true);
        yield return new WaitForSeconds(9f);
        target17[1].SetActive(false);
        target17[4].SetActive(true);
        target17[2].SetActive(true);
        yield return new WaitForSeconds(18f);
        target17[4].SetActive(false);
        target17[2].SetActive(false);
        target17[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target17[3].SetActive(false);
        target17[5].SetActive(true);
        yield return new WaitForSeconds(9f);
        target17[5].SetActive(false);
    }

    /// <summary>
    /// Level16's sequence, except the closing step raises entries 5 and 1 together for 18 seconds,
    /// for 81 seconds in all.
    /// </summary>
    private IEnumerator Level18()
    {
        yield return new WaitForSeconds(9f);
        target18[0].SetActive(false);
        target18[3].SetActive(true);
        target18[5].SetActive(true);
        yield return new WaitForSeconds(18f);
        target18[3].SetActive(false);
        target18[5].SetActive(false);
        target18[1].SetActive(true);
        yield return new WaitForSeconds(9f);
        target18[1].SetActive(false);
        target18[4].SetActive(true);
        target18[2].SetActive(true);
        yield return new WaitForSeconds(18f);
        target18[4].SetActive(false);
        target18[2].SetActive(false);
        target18[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target18[3].SetActive(false);
        target18[5].SetActive(true);
        target18[1].SetActive(true);
        yield return new WaitForSeconds(18f);
        target18[5].SetActive(false);
        target18[1].SetActive(false);
    }

    /// <summary>
    /// Level16's first four steps, then entries 5 and 6 together for 18 seconds and entry 3 again
    /// for 9. That is 90 seconds in all, and it needs at least 7 entries.
    /// </summary>
    private IEnumerator Level19()
    {
        yield return new WaitForSeconds(9f);
        target19[0].SetActive(false);
        target19[3].SetActive(true);
        target19[5].SetActive(true);
        yield return new WaitForSeconds(18f);
        target19[3].SetActive(false);
        target19[5].SetActive(false);
        target19[1].SetActive(true);
        yield return new WaitForSeconds(9f);
        target19[1].SetActive(false);
        target19[4].SetActive(true);
        target19[2].SetActive(true);
        yield return new WaitForSeconds(18f);
        target19[4].SetActive(false);
        target19[2].SetActive(false);
        target19[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target19[3].SetActive(false);
        target19[5].SetActive(true);
        target19[6].SetActive(true);
        yield return new WaitForSeconds(18f);
        target19[5].SetActive(false);
        target19[6].SetActive(false);
        target19[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target19[3].SetActive(false);
    }

    /// <summary>
    /// Unlike the other timelines, this one first hides entry 1 and never touches entry 0; entry 1
    /// comes back as the last target. Entries 5 and 3 show for 18 seconds, then 2 for 9, then 4, 6
    /// and 7 for 23, then 3 for 9, then 2 and 7 for 18, then 1 for 9. With the opening wait that is
    /// 95 seconds, and it needs at least 8 entries.
    /// </summary>
    private IEnumerator Level20()
    {
        yield return new WaitForSeconds(9f);
        target20[1].SetActive(false);
        target20[5].SetActive(true);
        target20[3].SetActive(true);
        yield return new WaitForSeconds(18f);
        target20[5].SetActive(false);
        target20[3].SetActive(false);
        target20[2].SetActive(true);
        yield return new WaitForSeconds(9f);
        target20[2].SetActive(false);
        target20[4].SetActive(true);
        target20[6].SetActive(true);
        target20[7].SetActive(true);
        yield return new WaitForSeconds(23f);
        target20[4].SetActive(false);
        target20[6].SetActive(false);
        target20[7].SetActive(false);
        target20[3].SetActive(true);
        yield return new WaitForSeconds(9f);
        target20[3].SetActive(false);
        target20[2].SetActive(true);
        target20[7].SetActive(true);
        yield return new WaitForSeconds(18f);
        target20[2].SetActive(false);
        target20[7].SetActive(false);
        target20[1].SetActive(true);
        yield return new WaitForSeconds(9f);
        target20[1].SetActive(false);
    }

    /// <summary>
    /// Runs once, before Start. It picks the gun index and caches the sibling components. Unless
    /// the tutorial is active, it matches the current level's position to a spawn point, a facing,
    /// a target group and a timeline coroutine. The Position11 to Position19 branches do not assign
    /// gunHanddle.GunIndex, and Position20 sets it to 4.
    /// </summary>
    void Awake()
    {
        if (LoadScen.SetGun == 0)
        {
            print("it is gun 1");
            FPSInputController.CheckGunIndex = 0;
        }
        else if (LoadScen.SetGun == 1)
        {
            print("it is gun 2");
            FPSInputController.CheckGunIndex = 3;
        }
        else if (LoadScen.SetGun == 2)
        {
            print("it is gun 3");
            FPSInputController.CheckGunIndex = 4;
        }
        
        // Hands the zoom overlay Image to the GameManager singleton, which must already exist when
        // this Awake runs.
        GameManager.Instance.objZoom = zoomImage;
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
        // In a tutorial run the player keeps its scene placement and no target timeline starts.
        if (!GameManager.Instance.isToturial)
        {
            // Each branch tests the same position value. Branches that share a spawn point differ
            // in target group and coroutine, and sometimes in facing.
            if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position0)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                targetLevel[0].gameObject.SetActive(true);
                StartCoroutine(Level1());
                // StartCoroutine runs the coroutine until its first WaitForSeconds, which is its
                // first statement, so setting GunIndex after it does not change what the targets
                // do.
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position2)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                targetLevel[1].gameObject.SetActive(true);
                StartCoroutine(level2());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position3)
            {
                Debug.Log("here we are");
                this.gameObject.transform.position = new Vector3(16.88f, 76.16766f, 742.33f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 130, 0));
                targetLevel[2].gameObject.SetActive(true);
                StartCoroutine(level3());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position4)
            {
                this.gameObject.transform.position = new Vector3(16.88f, 76.16766f, 742.33f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 130, 0));
                targetLevel[3].gameObject.SetActive(true);
                StartCoroutine(level4());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position5)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 0 , 0));
                targetLevel[4].gameObject.SetActive(true);
                StartCoroutine(Level5());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;

            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position6)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[5].gameObject.SetActive(true);
                StartCoroutine(Level6());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;

            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position7)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                targetLevel[6].gameObject.SetActive(true);
                StartCoroutine(Level7());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;

            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position8)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                targetLevel[7].gameObject.SetActive(true);
                StartCoroutine(Level8());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position9)
            {
                this.gameObject.transform.position = new Vector3(16.88f, 76.16766f, 742.33f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 130, 0));
                targetLevel[8].gameObject.SetActive(true);
                StartCoroutine(Level9());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position10)
            {
                this.gameObject.transform.position = new Vector3(3.61f, 76.51f, 742.34f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[9].gameObject.SetActive(true);
                StartCoroutine(Level10());
                gunHanddle.GunIndex = FPSInputController.CheckGunIndex;
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position11)
            {
                // From Position11 on, the spawn points use a different set of coordinates, and
                // these branches do not assign GunIndex.
                this.gameObject.transform.position = new Vector3(189.16f, 1.399383f, 412.61f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[10].gameObject.SetActive(true);
                StartCoroutine(Level11());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position12)
            {
                this.gameObject.transform.position = new Vector3(139.01f, 1.399383f, 477.33f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[11].gameObject.SetActive(true);
                StartCoroutine(Level12());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position13)
            {
                this.gameObject.transform.position = new Vector3(168.68f, 2.000267f, 588.789f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                targetLevel[12].gameObject.SetActive(true);
                StartCoroutine(Level13());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position14)
            {
               this.gameObject.transform.position = new Vector3(139.01f, 1.399383f, 477.33f);
               this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                 targetLevel[13].gameObject.SetActive(true);
                StartCoroutine(Level14());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position15)
            {
                 this.gameObject.transform.position = new Vector3(168.68f, 2.000267f, 588.789f);
                transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                   targetLevel[14].gameObject.SetActive(true);
                StartCoroutine(Level15());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position16)
            {
                 this.gameObject.transform.position = new Vector3(169.2f, 1.399383f, 480.61f);
                transform.rotation = Quaternion.Euler(new Vector3(0, -50, 0));
                 targetLevel[15].gameObject.SetActive(true);
                StartCoroutine(Level16());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position17)
            {
                 this.gameObject.transform.position = new Vector3(169.2f, 1.399383f, 480.61f);
                transform.rotation = Quaternion.Euler(new Vector3(0, -50, 0));
                 targetLevel[16].gameObject.SetActive(true);
                StartCoroutine(Level17());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position18)
            {
                this.gameObject.transform.position = new Vector3(103.1f, 1.399383f, 429.55f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[17].gameObject.SetActive(true);
                StartCoroutine(Level18());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position19)
            {
                this.gameObject.transform.position = new Vector3(103.1f, 1.399383f, 429.55f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                targetLevel[18].gameObject.SetActive(true);
                StartCoroutine(Level19());
            }
            else if (LevelManager.Instance.currentLevel.position == PlayerPosition.Position20)
            {
                this.gameObject.transform.position = new Vector3(103.1f, 1.399383f, 429.55f);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                // Position20 sets GunIndex to 4 whatever LoadScen.SetGun chose; with SetGun 2 this
                // equals CheckGunIndex anyway.
                gunHanddle.GunIndex = 4;
                targetLevel[19].gameObject.SetActive(true);
                StartCoroutine(Level20());
            }
            else
            {
                // Fallback for any position value without a branch. Only the position is set, so
                // rotation, targets and gun index keep their scene or earlier values.
                this.gameObject.transform.position = new Vector3(-148.3f, 1.399383f, 437.67f);
            }
        }
    }

    /// <summary>
    /// A zoom step is taken on each frame where exactly two touches are down and both are in the
    /// Moved phase. A frame where either finger has just landed or is held still does not change
    /// pinchLevel.
    /// </summary>
    void checkPinch()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    // The midpoint averages both touch positions and is converted with
                    // Camera.main, which needs a camera tagged MainCamera in the scene.
                    midPoint = new Vector2((Input.GetTouch(0).position.x + Input.GetTouch(1).position.x) / 2f,
                                           (Input.GetTouch(0).position.y + Input.GetTouch(1).position.y) / 2f);
                    midPoint = Camera.main.ScreenToWorldPoint(midPoint);
                   // Find the position in the previous frame of each touch.
                    curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                    // Subtracting each touch's deltaPosition gives where it was on the previous
                    // frame, so prevDist is the finger separation one frame earlier.
                    prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));

                    // Find the magnitude of the vector (the distance) between the touches in each frame.
                    float touchDelta = curDist.magnitude - prevDist.magnitude;

                    // On a spread, a pinchLevel left negative by earlier pinching in is first
                    // raised to 0, so the next step always reaches 1 and triggers Zoom. For
                    // example, at -3 a spread frame sets 0, then 1, then calls Zoom and
                    // ZoomAdjust(1). A frame whose separation is unchanged (delta exactly 0)
                    // changes nothing.
                    if (touchDelta > 0)
                    {
                        if (pinchLevel < 0)
                        {
                            pinchLevel = 0;
                        }

                        pinchLevel++;
                        // Zoom is called only on the step from 0 to 1. Later spread frames (2, 3,
                        // ...) only call ZoomAdjust.
                        if (pinchLevel == 1)
                        {
                            gunHanddle.Zoom();
                            // In the tutorial, the first zoom-in moves step 2 on to step 3.
                            if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 2)
                            {
                                GameManager.Instance.tutorialStep = 3;
                            }
                        }

                        // Runs on every spread frame, including the one that just called Zoom.
                        gunHanddle.ZoomAdjust(1);
                    }
                    else if (touchDelta < 0)
                    {
                        // Pinching in lowers the level with no floor. Zoom fires only on the step
                        // that lands exactly on 0: going 2 to 1 only adjusts, 1 to 0 calls Zoom
                        // and adjusts, and 0 to -1 only adjusts.
                        pinchLevel--;
                        // Any pinch-in frame at tutorial step 3 moves on to step 4, even if the
                        // level does not reach 0.
                        if (GameManager.Instance.isToturial && GameManager.Instance.tutorialStep == 3)
                        {
                            GameManager.Instance.tutorialStep = 4;
                        }
                        if (pinchLevel == 0)
                        {
                            gunHanddle.Zoom();
                        }
                        gunHanddle.ZoomAdjust(-1);
                    }
                }
            }
        }

    }

	private void Update()
	{
            // During the tutorial, pinch zoom stays off until tutorialStep reaches 2. Outside the
            // tutorial, the pinch is checked every frame.
            if (GameManager.Instance.isToturial)
            {
                if (GameManager.Instance.tutorialStep >= 2)
                {
                    checkPinch();
                }
            }
            else
            {
                checkPinch();              
            }

        #region JUMP
        // Holdbreath is called with 1 and then 0 in the same frame, so the last value passed each
        // frame is 0.
        FPSmotor.Holdbreath(1f);
        FPSmotor.Holdbreath(0f);
        #endregion

        // Set the aiming input
        Vector2 aimDir = touchAim.OnDragDirection(true);

        // Aim is skipped while two or more fingers are down, so a pinch does not also turn the
        // view. The y component is negated before scaling; TouchSensMult has a worked value.
        if ( Input.touchCount <= 1)
        {
            FPSmotor.Aim(new Vector2(aimDir.x, -aimDir.y) * TouchSensMult);
        }
	}

	
	#endregion

    #region GUI
    private void OnGUI()
	{
		// OnGUI can run several times per frame, once per GUI event, and Draw is called on each of
		// those passes.
		touchAim.Draw();
		
	}
    #endregion

    /// <summary>
    /// Plays the shot clip with PlayOneShot, which lets rapid shots overlap instead of restarting
    /// one another, then calls GunHanddle.Shoot. It relies on gunHanddle having been found in
    /// Awake.
    /// </summary>
    public void ShootButtonPressed()
    {
        Source.PlayOneShot(ShootClip);
        gunHanddle.Shoot();
    }
}
