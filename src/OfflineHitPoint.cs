/*
 * Lets the player pick where the cue strikes the cue ball. A click on this object opens an
 * enlarged ball with a red marker; dragging inside its 4.08-unit circle sets xrate and yrate
 * within -1..1 and moves the marker. Release shrinks everything back, places the small marker at
 * the same offset and turns the rates into hitpoint_x and hitpoint_y, scaled by loadMaxHP for the
 * current stick. The static sethitpoint (0 idle, 1 open, 2 dragging) drives these steps and also
 * halts cue-ball placement. Other code raises isrestart, needreset or isrecv to act on the next
 * Update.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineHitPoint : MonoBehaviour
{
    public GameObject WB;
    /// <summary>
    /// Marker offset as a fraction of the picker radius, within -1..1 after a drag; x is horizontal
    /// and y is vertical.
    /// </summary>
    public static float xrate;
    public static float yrate;
    /// <summary>
    /// Rates applied to the small marker when isrecv is raised; setposforredcirle uses them on the
    /// next Update.
    /// </summary>
    public static float xraterecv;
    public static float yraterecv;
    public static GameObject RedCircle;
    public static GameObject WhiteBall;
    /// <summary>
    /// Radius of the small hit-point display; a rate of 1 puts the marker 1.2 units from its
    /// centre.
    /// </summary>
    private const float HIT_RADIUS = 1.2f;
    public static Vector3 initpoint = new Vector3(1.3f, 1.3f, 1.3f);
    public static float hitpoint_x = 0;
    public static float hitpoint_y = 0;
    /// <summary>
    /// Per-stick maximum offsets, rising by 0.0025 from 0.0225 to 0.0425; loadMaxHP picks one of
    /// them.
    /// </summary>
    private const float MAX_ROTATION_1 = 0.0225f;
    private const float MAX_ROTATION_2 = 0.025f;
    private const float MAX_ROTATION_3 = 0.0275f;
    private const float MAX_ROTATION_4 = 0.03f;
    private const float MAX_ROTATION_5 = 0.0325f;
    private const float MAX_ROTATION_6 = 0.035f;
    private const float MAX_ROTATION_7 = 0.0375f;
    private const float MAX_ROTATION_8 = 0.04f;
    private const float MAX_ROTATION_9 = 0.0425f;
    public static int sethitpoint = 0;
    /// <summary>
    /// Local position of the small white ball inside the UI camera; the _RC values give the world
    /// centre of the small display, where WB and the red marker rest.
    /// </summary>
    private const float XPOINT = 357f;
    private const float YPOINT = 205f;
    private const float ZPOINT = -0.2f;
    private const float XPOINT_RC = -6.6f;
    private const float YPOINT_RC = 11.5f;
    private const float ZPOINT_RC = -0.7f;
    public static bool isrestart;
    public static bool isrecv;
    public static bool needreset;

    public OfflineHitPoint()
    {
    }

    private void Start()
    {
        OfflineHitPoint.RedCircle = GameObject.Find("/Total/PelroDexObjectsForPlay/Hitpoint/redcirclesprite");
        OfflineHitPoint.WhiteBall = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/hitpointngui/whiteballngui");
        OfflineHitPoint.WhiteBall.transform.localScale = new Vector3(0.78f, 0.78f, 0f);
        WB.transform.localScale = new Vector3(1f, 1f, 0f);
        OfflineHitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        OfflineHitPoint.WhiteBall.transform.localPosition = new Vector3(XPOINT, YPOINT, ZPOINT);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        OfflineHitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);

        WB.SetActive(false);
        OfflineHitPoint.xrate = 1f;
        OfflineHitPoint.yrate = 1f;
        OfflineHitPoint.sethitpoint = 0;
        OfflineHitPoint.isrestart = false;
    }

    public static void setrestart()
    {
        OfflineHitPoint.isrestart = true;
    }

    private void reStart()
    {
        WB.SetActive(false);
        OfflineHitPoint.WhiteBall.SetActive(true);
        WB.transform.localScale = new Vector3(1f, 1f, 0f);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        OfflineHitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        OfflineHitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        OfflineHitPoint.hitpoint_x = 0f;
        OfflineHitPoint.hitpoint_y = 0f;
        OfflineHitPoint.xrate = 1f;
        OfflineHitPoint.yrate = 1f;
        OfflineHitPoint.sethitpoint = 0;
        OfflineHitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        OfflineHitPoint.isrestart = false;
    }

    public void reset()
    {
        WB.SetActive(false);
        OfflineHitPoint.WhiteBall.SetActive(true);
        WB.transform.localScale = new Vector3(1f, 1f, 0f);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        OfflineHitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        OfflineHitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        OfflineHitPoint.hitpoint_x = 0f;
        OfflineHitPoint.hitpoint_y = 0f;
        // Unlike reStart, which sets the rates to 1, reset sets them to 0, the centre offset.
        OfflineHitPoint.xrate = 0f;
        OfflineHitPoint.yrate = 0f;
        OfflineHitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        OfflineHitPoint.sethitpoint = 0;
    }

    public void OnMouseDown()
    {
        // Ignored unless batmes and isnewshot are set and no hole is being selected.
        if(!OfflineEightBallClientGamePlay.batmes){
            return;
        }
        if (!OfflineEightBallClientGamePlay.isnewshot)
        {
            return;
        }
        if (OfflineEightBallClientGamePlay.isselecthole)
        {
            return;
        }
        // The first click opens the picker: it hides the small ball, shows WB at scale 3.33
        // centred at (1.25, 0), enlarges the marker to scale 5 just in front of it, and clears
        // hitpoint_x and hitpoint_y.
        if (OfflineHitPoint.sethitpoint == 0)
        {
            OfflineHitPoint.hitpoint_x = 0f;
            OfflineHitPoint.hitpoint_y = 0f;
            OfflineHitPoint.sethitpoint = 1;
            OfflineHitPoint.WhiteBall.SetActive(false);
            WB.SetActive(true);
            WB.transform.localScale = new Vector3(3.3333333f, 3.3333333f, 0f);
            WB.transform.position = new Vector3(1.25f, 0f, -2f);

            OfflineHitPoint.RedCircle.transform.localScale = new Vector3(5f, 5f, 0f);
            OfflineHitPoint.RedCircle.transform.position = new Vector3(1.25f, 0f, -2.5f);
            
            return;
        }
        // A click while the picker is open starts the drag that Update handles.
        if (OfflineHitPoint.sethitpoint == 1)
        {
            OfflineHitPoint.sethitpoint = 2;
        }
    }
    /// <summary>
    /// Runs only in state 2: closes the picker, places the small marker at the centre plus rate ×
    /// HIT_RADIUS, and converts that offset back into hit values for the current player's stick.
    /// </summary>
    public void resethitpoint()
    {
        if (OfflineHitPoint.sethitpoint == 2)
        {
            float rmax = OfflineHitPoint.MAX_ROTATION_1;
            OfflineHitPoint.WhiteBall.SetActive(true);
            WB.SetActive(false);

            WB.transform.localScale = new Vector3(1f, 1f, 0f);
            WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);

            OfflineHitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
            OfflineHitPoint.RedCircle.transform.position = new Vector3(OfflineHitPoint.xrate*HIT_RADIUS + XPOINT_RC, OfflineHitPoint.yrate*HIT_RADIUS + YPOINT_RC, ZPOINT_RC);

            if (OfflineEightBallClientGamePlay.player1)
            {
                rmax = OfflineHitPoint.loadMaxHP(OfflineEightBallClientGamePlay.idp1);
            }
            else
            {
                rmax = OfflineHitPoint.loadMaxHP(OfflineEightBallClientGamePlay.idp2);
            }

            // The vertical offset feeds hitpoint_x and the horizontal offset feeds hitpoint_y,
            // each divided by HIT_RADIUS and multiplied by rmax; for example, yrate 0.5 with rmax
            // 0.03 gives hitpoint_x 0.015. Each value is capped at rmax from above.
            OfflineHitPoint.hitpoint_x = (OfflineHitPoint.RedCircle.transform.position.y - YPOINT_RC)/HIT_RADIUS*rmax;
            if (OfflineHitPoint.hitpoint_x > rmax)
            {
                OfflineHitPoint.hitpoint_x = rmax;
            }
            OfflineHitPoint.hitpoint_y = (OfflineHitPoint.RedCircle.transform.position.x - XPOINT_RC)/HIT_RADIUS*rmax;
            if (OfflineHitPoint.hitpoint_y > rmax)
            {
                OfflineHitPoint.hitpoint_y = rmax;
            }
            OfflineEightBallClientGamePlay.arraymes.Add(VN.danhxoaydebilechdich);
            OfflineHitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
            // Returning to state 0 lets cue-ball placement run again, because that code checks
            // sethitpoint.
            OfflineHitPoint.sethitpoint = 0;
        }
    }

    private void Update()
    {
        // Pending flags are handled before pointer input, so a restart or reset raised for this
        // frame takes effect before any drag.
        if(OfflineHitPoint.isrestart == true)
        {
            reStart();
        }
        if(OfflineHitPoint.needreset == true)
        {
            OfflineHitPoint.needreset = false;
            reset();
        }
        if (OfflineHitPoint.isrecv == true)
        {
            OfflineHitPoint.isrecv = false;
            setposforredcirle(OfflineHitPoint.xraterecv, OfflineHitPoint.yraterecv);
        }
        // A release in state 2 applies the selection and ends this frame's input handling.
        if (Input.GetMouseButtonUp(0) && OfflineHitPoint.sethitpoint == 2)
        {
            resethitpoint();
            return;
        }
        if (Input.GetMouseButton(0) && OfflineHitPoint.sethitpoint == 2)
        {
            initpoint = OfflineAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
            // Only points within 4.08 units of the picker centre (1.25, 0) move the marker;
            // outside that circle it stays at its last spot. For example, a pointer at (3.29, 0)
            // gives xrate 0.5 and yrate 0.
            if (System.Math.Sqrt((double) ((initpoint.x - 1.25f)*(initpoint.x - 1.25f) + initpoint.y*initpoint.y)) <= 4.080000162124634)
            {
                OfflineHitPoint.xrate = (initpoint.x - 1.25f)/4.0800004f;
                OfflineHitPoint.yrate = initpoint.y/4.0800004f;
                initpoint.z = -5f;
                OfflineHitPoint.RedCircle.transform.position = initpoint;
            }
            return;
        }
        if (Input.GetMouseButtonDown(0) && OfflineHitPoint.sethitpoint == 1)
        {
            Vector3 mousepos = OfflineAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
            // While the picker is open, a press outside both the large picker circle and the
            // 1.2-unit small display closes it through reset without applying any hit values.
            if (System.Math.Sqrt((double) ((mousepos.x - 1.25f)*(mousepos.x - 1.25f) + mousepos.y*mousepos.y)) > 4.080000162124634
                && System.Math.Sqrt((double) ((mousepos.x - XPOINT_RC)*(mousepos.x - XPOINT_RC) + (mousepos.y - YPOINT_RC)*(mousepos.y - YPOINT_RC))) > 1.2000000476837158)
            {
                reset();
            }
        }
    }

    /// <summary>
    /// Places the small marker at the centre plus each rate times HIT_RADIUS, without changing
    /// xrate, yrate or the hit values.
    /// </summary>
    private void setposforredcirle(float v1, float v2)
    {
        OfflineHitPoint.RedCircle.transform.position = new Vector3(v1*HIT_RADIUS + XPOINT_RC, v2*HIT_RADIUS + YPOINT_RC, ZPOINT_RC);
    }
    
    /// <summary>
    /// Finds the stick with a matching id in ShareNetWork.arrStick and maps doxoay 0-7 to
    /// MAX_ROTATION_1-8, so doxoay 3 gives 0.03; any other doxoay gives MAX_ROTATION_9. A null list
    /// or no matching id gives MAX_ROTATION_1.
    /// </summary>
    public static float loadMaxHP(int idstick)
    {
        if (UnityPluginForWindowsPhone.ShareNetWork.arrStick != null)
        {
            for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
            {
                if (UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].id == idstick)
                {
                    OStick oStick = UnityPluginForWindowsPhone.ShareNetWork.arrStick[i];
                    if (oStick.doxoay == 0)
                    {
                        return OfflineHitPoint.MAX_ROTATION_1;
                    }
                    if (oStick.doxoay == 1)
                    {
                        return OfflineHitPoint.MAX_ROTATION_2;
                    }
                    if (oStick.doxoay == 2)
                    {
                        return OfflineHitPoint.MAX_ROTATION_3;
                    }
                    if (oStick.doxoay == 3)
                    {
                        return OfflineHitPoint.MAX_ROTATION_4;
                    }
                    if (oStick.doxoay == 4)
                    {
                        return OfflineHitPoint.MAX_ROTATION_5;
                    }
                    if (oStick.doxoay == 5)
                    {
                        return OfflineHitPoint.MAX_ROTATION_6;
                    }
                    if (oStick.doxoay == 6)
                    {
                        return OfflineHitPoint.MAX_ROTATION_7;
                    }
                    if (oStick.doxoay == 7)
                    {
                        return OfflineHitPoint.MAX_ROTATION_8;
                    }
                    return OfflineHitPoint.MAX_ROTATION_9;
                }
            }
        }
        return OfflineHitPoint.MAX_ROTATION_1;
    }
}
