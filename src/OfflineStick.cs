/*
 * Drives the cue-stick power slider and turns a drag on it into a shot. A press inside a fixed
 * screen band arms a drag. Dragging downward pulls back the slider and the table cue stick and
 * fades a shadow; a quick tap asks for the guide line instead. Releasing converts the drag length
 * into power, capped by the current player's stick. Shoot checks the game state, slides the slider
 * away and stores the shot through mastershootball. Later Updates pass it to
 * OfflineClientClickManager.MoveBeforeHit, then copy it into OfflineClientMoveBall once that
 * manager reports stage 2.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using OfflineAssemblyCSharp;
using System;

public class OfflineStick : MonoBehaviour
{
    /// <summary>
    /// Last shot power, set on release and again from shootpower when the shot is handed over; it
    /// is 0.7 before the first shot.
    /// </summary>
    public static float power = 0.7f;
    /// <summary>
    /// Power caps, one per stick level, chosen by loadMaxPower.
    /// </summary>
    private const float MAX_POWER_1 = 0.8f;
    private const float MAX_POWER_2 = 0.85f;
    private const float MAX_POWER_3 = 0.9f;
    private const float MAX_POWER_4 = 0.95f;
    private const float MAX_POWER_5 = 1.0f;
    private const float MAX_POWER_6 = 1.05f;
    private const float MAX_POWER_7 = 1.1f;
    private const float MAX_POWER_8 = 1.15f;
    private const float MAX_POWER_9 = 1.2f;

    /// <summary>
    /// Bounds in the world coordinates returned by vmath.get3Dposfrom2D. A press counts only with y
    /// between -10 and -1 and x between 5.3 and 8.3, and a drag may travel at most FIX_SIZE
    /// downward. MAX_UP_X also divides the drag length when power is computed.
    /// </summary>
    private const float MAX_LEFT_Y = -10.0f;
    private const float MAX_RIGHT_Y = -1f;
    private const float MAX_UP_X = 5.3f;
    private const float MAX_DOWN_X = 8.3f;
    private const float FIX_SIZE = 6.0f;

    public static GameObject bgcamera;
    public static GameObject stickcamera;
    public static GameObject StickMove;
    public static GameObject StickBg;
    public static GameObject StickBgShadow;
    
    public static float initstickx;
    public static float initsticky;
    public static float initstickz;
    public static float ychange;
    public static float firstychange;
    public static float newsticky;

    public static float initstickbgx;
    public static float initstickbgy;
    public static float initstickbgz;

    public static float initstickshadowbgx;
    public static float initstickshadowbgy;
    public static float initstickshadowbgz;

    /// <summary>
    /// True while a drag that began inside the band is in progress; it gates the hold and release
    /// handling.
    /// </summary>
    public static bool flag;
    public static bool stickshot;
    /// <summary>
    /// Counts drag updates since the press; together with the press time it tells a tap from a
    /// drag.
    /// </summary>
    public int biendemtouch;
    public static bool isrestart;

    public float shootx;
    public float shooty;
    public float shootz;
    public float shoothitx;
    public float shoothity;
    public float shootpower;
    public float cuex;
    public float cuey;
    public float alphareceived;
    /// <summary>
    /// isrecv marks a stored shot waiting to be handed over. sticksend is set once Shoot accepts a
    /// shot and cleared on hand-over or reset.
    /// </summary>
    public static bool isrecv;
    public static bool sticksend;

    /// <summary>
    /// ismovedown and ismoveup request the slide-out and slide-in animations run by Update.
    /// </summary>
    public static bool ismovedown;

    public static bool ismoveup;

    /// <summary>
    /// Record which end the slider rests at; input is ignored while isindown is true.
    /// </summary>
    public static bool isindown;
    public static bool isinup;

    /// <summary>
    /// Current x positions during the slide animation, moved together so slider, background and
    /// shadow stay aligned.
    /// </summary>
    public static float movestickx;
    public static float movestickbgx;
    public static float movestickbgshadowx;


    public static float timedowntouch;

    Vector3 fixpos;
    Vector3 fixstickpos;

    /// <summary>
    /// Tracks whether the slider objects are active, so the slide animation switches them only once
    /// per transition.
    /// </summary>
    public static bool stickactive;

    // Use this for initialization
    void Start()
    {
        bgcamera = GameObject.Find("/Total/ForStick/BgCamera");
        stickcamera = GameObject.Find("/Total/OnlyStick/StickCamera");
        StickMove = GameObject.Find("/Total/OnlyStick/StickMove");
        StickBg = GameObject.Find("/Total/ForStick/StickBg");
        StickBgShadow = GameObject.Find("/Total/ForStick/StickBgShadow");

        
        //fix pos
        fixpos = new Vector3(7.5f, -8.425f, -21f);
       
        fixstickpos = new Vector3(7.485f, -9.75f, -2.234619f);
        // The fixed world point is projected through the background camera to screen pixels, and
        // the stick camera's viewport then starts at that pixel's fraction of the screen width.
        fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);

        stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x / Screen.width, 0, 1, 1);
       
        //fix stick pos
        Vector3 afterciew = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
        // The stick's world position goes through the background camera to the screen and back
        // through the stick camera, so the slider appears at that screen spot even though the two
        // cameras differ.
        Vector3 fixstickpos1 = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(afterciew);
        StickMove.transform.position = fixstickpos1;

        // These start positions are what resetstick and the slide animation return to, so they
        // must be captured before reStart below.
        initstickx = StickMove.transform.position.x;
        initsticky = StickMove.transform.position.y;
        initstickz = StickMove.transform.position.z;
        initstickbgx = StickBg.transform.position.x;
        initstickbgy = StickBg.transform.position.y;
        initstickbgz = StickBg.transform.position.z;

        initstickshadowbgx = StickBgShadow.transform.position.x;
        initstickshadowbgy = StickBgShadow.transform.position.y;
        initstickshadowbgz = StickBgShadow.transform.position.z;


        reStart();
    }

    public static void setrestart()
    {
        isrestart = true;
    }

    void reStart()
    {
        resetstick();
    }

    /// <summary>
    /// Static, so it relies on Start having found the objects and recorded their start positions.
    /// Besides restoring slider, background and shadow (alpha 0.6), it clears every drag and
    /// animation flag. This also cancels a pending shot (isrecv) and an armed drag (flag).
    /// </summary>
    public static void resetstick()
    {
        StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
        StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
        StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
        StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f);
        
        newsticky = initsticky;
        movestickx = initstickx;
        movestickbgx = initstickbgx;
        movestickbgshadowx = initstickshadowbgx;
            
        isrecv = false;
        stickactive = true;
        sticksend = false;
        isrestart = false;
        ismovedown = false;
        ismoveup = false;
        isinup = true;
        isindown = false;
        flag = false;

        if (OfflineClientClickManager.cuestick != null)
        {
            // Puts the cue stick 7.2 units from fixpointforcuestick along angle alphaforcuestick +
            // π (x minus radius·sin, y plus radius·cos), the same placement the drag uses with a
            // longer radius. It is skipped when no cue stick exists.
            Vector3 moveposct = new Vector3(OfflineClientClickManager.fixpointforcuestick.x - 7.2f * (float)Math.Sin(OfflineClientClickManager.alphaforcuestick + vmath.M_PI), OfflineClientClickManager.fixpointforcuestick.y + 7.2f * (float)Math.Cos(OfflineClientClickManager.alphaforcuestick + vmath.M_PI), -1);
            OfflineClientClickManager.cuestick.transform.position = moveposct;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isrestart)
        {
            reStart();
        }
        

        // Slide-out moves 0.5 units per frame. Once x passes 9, the objects are hidden and the
        // slider counts as down; the position is still written on that last frame.
        if (ismovedown)
        {
            movestickx += 0.5f;
            movestickbgx += 0.5f;
            movestickbgshadowx += 0.5f;
            if (movestickx > 9f)
            {
                ismovedown = false;
                isindown = true;
                isinup = false;

                if (stickactive)
                {
                    stickactive = false;
                    StickBgShadow.SetActive(false);
                    StickBg.SetActive(false);
                    StickMove.SetActive(false);
                }
            }
            StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
            StickBg.transform.position = new Vector3(movestickbgx, initstickbgy, initstickbgz);
            StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
        }

        // Slide-in moves back 0.5 per frame and reactivates hidden objects on its first step. On
        // reaching the start x it snaps exactly to the start positions and returns, so no input is
        // read that frame.
        if (ismoveup)
        {
            movestickx -= 0.5f;
            movestickbgx -= 0.5f;
            movestickbgshadowx -= 0.5f;
            if (movestickx <= initstickx)
            {
                StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
                StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
                StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
                ismoveup = false;
                isindown = false;
                isinup = true;
                return;
            }
            else
            {
                StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
                StickBg.transform.position = new Vector3(movestickbgx, initstickbgy, initstickbgz);
                StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
                if(stickactive == false)
                {
                    stickactive = true;
                    StickBgShadow.SetActive(true);
                    StickBg.SetActive(true);
                    StickMove.SetActive(true);
                }
            }
        }


        // The animations above run before this check, so the slider keeps sliding while balls
        // move, but no shot hand-over or input happens then.
        if (OfflineClientMoveBall.shoted == true)
        {
            return;
        }

        // The hand-over runs in stages. At stage 0 MoveBeforeHit is called with the stored value;
        // once the manager reports stage 2, the stored shot is copied into OfflineClientMoveBall
        // and stickshot is raised. isrecv is cleared there, so the hand-over happens once.
        if (isrecv == true && OfflineClientClickManager.ismovebeforehit == 0)
        {
            OfflineClientClickManager.MoveBeforeHit((float)alphareceived);
        }

        if (isrecv == true && OfflineClientClickManager.ismovebeforehit == 2)
        {
            OfflineClientClickManager.ismovebeforehit = 0;
            
            power = shootpower;
            
            OfflineClientMoveBall.dx = shootx;
            OfflineClientMoveBall.dy = shooty;
            OfflineClientMoveBall.dz = shootz;
            OfflineClientMoveBall.pw = power;

            OfflineClientMoveBall.hitx = shoothitx;
            OfflineClientMoveBall.hity = shoothity;
            OfflineClientMoveBall.cuex = cuex;
            OfflineClientMoveBall.cuey = cuey;

            stickshot = true;
            sticksend = false;
            isrecv = false;
        }


        // Input is read only when batmes is set, a new shot is allowed and the slider is not down.
        if (OfflineEightBallClientGamePlay.batmes == false)
        {
            return;
        }

        //not new shot
        if (OfflineEightBallClientGamePlay.isnewshot == false)
        {
            return;
        }

        if (isindown == true)
        {
            return;
        }

        // A press arms a drag only when none is armed and firstmove is none of 2, 3, 6 or 7.
        // downtouchstick and the press time are recorded for any such press, but flag is set only
        // inside the band.
        if (Input.GetMouseButtonDown(0) && !flag &&
            OfflineEightBallMoveCueBall.firstmove != 2 && OfflineEightBallMoveCueBall.firstmove != 3
            && OfflineEightBallMoveCueBall.firstmove != 6 && OfflineEightBallMoveCueBall.firstmove != 7)
        {
            Vector3 posme = vmath.get3Dposfrom2D(Input.mousePosition);
            OfflineClientClickManager.downtouchstick = vmath.get3Dposfrom2D(Input.mousePosition);
            timedowntouch = Time.time;
            biendemtouch = 0;
            ychange = posme.y;
            float x = posme.x;
            if (ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && x <= MAX_DOWN_X && x >= MAX_UP_X)
            {
                firstychange = ychange;
                flag = true;
            }
        }

        if (Input.GetMouseButton(0) && flag)
        {
            Vector3 posme = vmath.get3Dposfrom2D(Input.mousePosition);
            // Leaving the x band mid-drag cancels it: resetstick clears flag and puts everything
            // back.
            if (posme.x < MAX_UP_X || posme.x > MAX_DOWN_X)
            {
                resetstick();
                return;
            }

            // Only downward movement within FIX_SIZE of the press point is applied. Moving above
            // the press point or more than 6 units below it freezes the slider and leaves ychange
            // at its last accepted value, which release then uses.
            if (firstychange - posme.y <= FIX_SIZE && posme.y <= firstychange)
            {
                newsticky = newsticky + posme.y - ychange;
                StickMove.transform.position = new Vector3(initstickx, newsticky, posme.z);
                ychange = posme.y;
                biendemtouch++;

                // test is the pull as a fraction of 6 units. Example: a 3-unit pull gives test
                // 0.5, shadow alpha 0.6 - 0.5 = 0.1, and cue stick radius 0.5·3 + 7.2 = 8.7. Past
                // 3.6 units the alpha would go negative, so it keeps its last value.
                float test = Math.Abs((newsticky - initsticky) / 6);
                float set = 0.6f - test;

                if (set >= 0)
                {
                    StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f - test);
                }


                float moveradius = test * 3 + 7.2f;

                Vector3 moveposct = new Vector3(OfflineClientClickManager.fixpointforcuestick.x - moveradius * (float)Math.Sin(OfflineClientClickManager.alphaforcuestick + vmath.M_PI), OfflineClientClickManager.fixpointforcuestick.y + moveradius * (float)Math.Cos(OfflineClientClickManager.alphaforcuestick + vmath.M_PI), -1);
                OfflineClientClickManager.cuestick.transform.position = moveposct;
            }
        }

        if (Input.GetMouseButtonUp(0) && flag)
        {
            // Fewer than 15 drag updates within 0.2 s of the press counts as a tap. It asks for
            // the guide line, records the release point and cancels the drag without shooting.
            if (biendemtouch < 15 && Time.time - timedowntouch < 0.2f)
            {
                biendemtouch = 0;
                OfflineClientClickManager.veguideline = true;
                OfflineClientClickManager.uptouchstick = vmath.get3Dposfrom2D(Input.mousePosition);
                resetstick();
                flag = false;
                return;
            }

            StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
            StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f);
            
            newsticky = initsticky;
            // Pulls of 0.7 units or less are ignored, and 0.7 is also subtracted from the pull
            // below.
            if (firstychange - ychange <= 0.7f)
            {
                resetstick();
                return;
            }

            float maxpower = MAX_POWER_1;
            if(OfflineEightBallClientGamePlay.player1)
            {
                maxpower = loadMaxPower(OfflineEightBallClientGamePlay.idp1);
            }
            else
            {
                maxpower = loadMaxPower(OfflineEightBallClientGamePlay.idp2);
            }

            // Example: a 3.35-unit pull with a cap of 1.0 gives (3.35 - 0.7) / 5.3 × 1.0 = 0.5.
            // The longest allowed pull, 6, gives (6 - 0.7) / 5.3 = 1, so a full pull reaches the
            // cap.
            power = ((Math.Abs(ychange - firstychange) - 0.7f)/MAX_UP_X)*maxpower;
            if (power <= 0.01f)
            {
                resetstick();
                return;
            }
            
            if (power > maxpower)
            {
                power = maxpower;
            }

            Vector3 dir = vmath.dirShot();
            
            // The shot direction's x and y are negated while z is passed unchanged, and the cue
            // ball position and OfflineClientClickManager.alpha travel with the shot. flag is
            // cleared only after Shoot, which needs it still set.
            Shoot(-dir.x, -dir.y, dir.z, OfflineHitPoint.hitpoint_x, OfflineHitPoint.hitpoint_y, power, OfflineEightBallClientGamePlay.cueballpos.x, OfflineEightBallClientGamePlay.cueballpos.y, OfflineClientClickManager.alpha);
            flag = false;
        }
    }

    public static void movedownstick()
    {
        ismovedown = true;
    }

    public static void moveupstick()
    {
        ismoveup = true;
    }

    /// <summary>
    /// Refuses the shot and resets the stick when no new shot is allowed, one second or less
    /// remains on the timeline, no drag is armed or the game has finished. Otherwise it marks the
    /// shot sent and calls setparabeforeshot. It then starts the slide-out if the slider is up or
    /// rising, and stores the shot.
    /// </summary>
    void Shoot(float var1, float var2, float var3, float var4, float var5, float var6, float var7, float var8, float var9)
    {
        //no effect to game
        if (OfflineEightBallClientGamePlay.isnewshot == false
            || OfflineEightBallTimeLine.timeRemaining <= 1 || flag == false || OfflineEightBallClientGamePlay.isfinished == true)
        {
            resetstick();
            return;
        }
        
        sticksend = true;

        OfflineEightBallClientGamePlay.setparabeforeshot();

        if (isinup == true || ismoveup == true)
        {
            ismoveup = false;
            movedownstick();
        }

        this.mastershootball(var1, var2, var3, var4, var5, var6, var7, var8, var9);
    }

    /// <summary>
    /// Only stores the shot and advances turnnum; the hand-over to OfflineClientMoveBall happens in
    /// later Updates while isrecv is true. var9 is the value later passed to MoveBeforeHit.
    /// </summary>
    public void mastershootball(float var1, float var2, float var3, float var4, float var5, float var6, float var7, float var8, float var9)
    {
        shootx = var1;
        shooty = var2;
        shootz = var3;
        shoothitx = var4;
        shoothity = var5;
        shootpower = var6;
        cuex = var7;
        cuey = var8;

        alphareceived = var9;

        //end current turn
        OfflineEightBallClientGamePlay.turnnum++;

        isrecv = true;
    }

    /// <summary>
    /// Finds the stick by id in ShareNetWork.arrStick with a linear search and maps its sucmanh 0–7
    /// to 0.8–1.15 in steps of 0.05; any other level gives 1.2. A missing list or unknown id falls
    /// back to 0.8.
    /// </summary>
    float loadMaxPower(int idstick)
    {
        if (ShareNetWork.arrStick != null)
        {
            for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
            {
                if (ShareNetWork.arrStick[i].id == idstick)
                {
                    OStick ostick = ShareNetWork.arrStick[i];
                    if (ostick.sucmanh == 0)
                    {
                        return MAX_POWER_1;
                    }
                    if (ostick.sucmanh == 1)
                    {
                        return MAX_POWER_2;
                    }
                    if (ostick.sucmanh == 2)
                    {
                        return MAX_POWER_3;
                    }
                    if (ostick.sucmanh == 3)
                    {
                        return MAX_POWER_4;
                    }
                    if (ostick.sucmanh == 4)
                    {
                        return MAX_POWER_5;
                    }
                    if (ostick.sucmanh == 5)
                    {
                        return MAX_POWER_6;
                    }
                    if (ostick.sucmanh == 6)
                    {
                        return MAX_POWER_7;
                    }
                    if (ostick.sucmanh == 7)
                    {
                        return MAX_POWER_8;
                    }
                    return MAX_POWER_9;
                }
            }
        }
        return MAX_POWER_1;
    }

}
