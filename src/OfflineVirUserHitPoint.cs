/*
 * Lets the player pick where the cue strikes the white ball. CallHitPoint opens an enlarged edit
 * view when the gameplay flags allow (state 1). A mouse-down on this object's collider starts
 * dragging (state 2), and dragging moves the red marker inside a circle of radius 3.74 around
 * (1.25, 0) and records its offset in xrate and yrate. Releasing calls resethitpoint, which
 * shrinks the view back and turns the offset into hitpoint_x and hitpoint_y, scaled by the cue's
 * spin cap. Other code drives restarts, resets and received marker positions through static flags
 * that Update consumes.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineVirUserHitPoint : MonoBehaviour {
    /// <summary>
    /// Found by scene path in OnEnable. WB is the inspector-assigned ball that replaces WhiteBall
    /// while editing.
    /// </summary>
    public static GameObject RedCircle;
    public static GameObject WhiteBall;
    public GameObject WB;
    /// <summary>
    /// Last drag position in world space; it goes back to (1.3, 1.3, 1.3) whenever an edit ends or
    /// a reset runs.
    /// </summary>
    public static Vector3 initpoint = new Vector3(1.3f, 1.3f, 1.3f);
    public static float hitpoint_x =0, hitpoint_y = 0; 
    public static int sethitpoint = 0; // 0: o'trang thai thoi gian binh thuong, khong phai  thoi gian dat hp, 1 : thoi gian dat hp nhung chua giu chuot, 2 : dang bat dau dat hitpoint

    /// <summary>
    /// HIT_RADIUS is the click radius around the small indicator at XPOINT_RC and YPOINT_RC.
    /// HIT_RADIUS_FAR scales xrate and yrate into the marker's offset there.
    /// </summary>
    private const float HIT_RADIUS = 1.1f, HIT_RADIUS_FAR = 0.9f;
    /// <summary>
    /// Spin caps picked by loadMaxHP from a cue's doxoay, rising by 0.0025 per level.
    /// </summary>
    private const float MAX_ROTATION_1 = 0.020f;
    private const float MAX_ROTATION_2 = 0.0225f;
    private const float MAX_ROTATION_3 = 0.025f;
    private const float MAX_ROTATION_4 = 0.0275f;
    private const float MAX_ROTATION_5 = 0.030f;
    private const float MAX_ROTATION_6 = 0.0325f;
    private const float MAX_ROTATION_7 = 0.035f;
    private const float MAX_ROTATION_8 = 0.0375f;
    private const float MAX_ROTATION_9 = 0.040f;
    /// <summary>
    /// XPOINT and YPOINT give WhiteBall's local position; the _RC values are the world centre of
    /// the small indicator.
    /// </summary>
    private const float XPOINT = 340;
    private const float YPOINT = 201;
    private const float ZPOINT = -0.2f;
    private const float XPOINT_RC = -6.497f;
    private const float YPOINT_RC = 10.9f;
    private const float ZPOINT_RC = -0.7f;
    /// <summary>
    /// xrate and yrate hold the marker's offset as a fraction of the edit circle's radius, within
    /// -1 to 1 while dragging. xraterecv and yraterecv are a pair set elsewhere and applied when
    /// isrecv is raised.
    /// </summary>
    public static float xrate, yrate;
    public static float xraterecv, yraterecv;
    public static bool isrestart;
    public static bool isrecv;
    public static bool needreset;

    void OnEnable()
    {
        RedCircle = GameObject.Find("/Total/PelroDexObjectsForPlay/Hitpoint/redcirclesprite");
        WhiteBall = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/hitpointngui/whiteballngui");

        WhiteBall.transform.localScale = new Vector3(0.58f, 0.58f, 0);
        WB.transform.localScale = new Vector3(1, 1, 0);
        RedCircle.transform.localScale = new Vector3(2.5f, 2.5f, 0);

        WhiteBall.transform.localPosition = new Vector3(XPOINT, YPOINT, ZPOINT);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC); ;
        RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC); ;

        WB.SetActive(false);
        // Enabling starts the rates at 1 and the state at 0, while reset sets the rates to 0.
        xrate = 1;
        yrate = 1;
        sethitpoint = 0;
        needreset = false;
        isrestart = false;
    }

    public void setrestart( )
    {
        // Only raises the flag; the next Update calls reStart, which clears it, so the restart
        // runs once.
        isrestart = true;
    }

    /// <summary>
    /// Same as reset but sets the rates to 1 and also clears isrestart.
    /// </summary>
    void reStart( )
    {
        WB.SetActive(false);
        WhiteBall.SetActive(true);

        WB.transform.localScale = new Vector3(1, 1, 0);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        RedCircle.transform.localScale = new Vector3(2.5f, 2.5f, 0);

        hitpoint_x = 0;
        hitpoint_y = 0;
        xrate = 1;
        yrate = 1;
        sethitpoint = 0;
        initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        needreset = false;
        isrestart = false;
    }
    public void reset( )
    {
        WB.SetActive(false);
        WhiteBall.SetActive(true);

        WB.transform.localScale = new Vector3(1, 1, 0);
        WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        RedCircle.transform.localScale = new Vector3(2.5f, 2.5f, 0);
        RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);

        hitpoint_x = 0;
        hitpoint_y = 0;
        xrate = 0;
        yrate = 0;
        initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        sethitpoint = 0;
        needreset = false;
    }
    /// <summary>
    /// Unity calls this for a mouse-down on this object's collider; only in state 1 does it start
    /// dragging.
    /// </summary>
    public void OnMouseDown()
    {
        if (sethitpoint == 1)
            sethitpoint = 2;

    }
    public void CallHitPoint()
    {
        // Editing opens only when batmes and isnewshot are true and player2 and isselecthole are
        // false.
        if (OfflineVirUserEightBallClientGamePlay.batmes == false)
            return;
        if (OfflineVirUserEightBallClientGamePlay.isnewshot == false)
            return;
        if (OfflineVirUserEightBallClientGamePlay.player2 == true)
            return;
        if (OfflineVirUserEightBallClientGamePlay.isselecthole == true)
            return;
        // Only from state 0 does it clear the old hit point and swap the small ball for the
        // enlarged WB and marker.
        if (sethitpoint == 0)
        {
            hitpoint_x = 0;
            hitpoint_y = 0;
            sethitpoint = 1;
            WhiteBall.SetActive(false);
            WB.SetActive(true);

            WB.transform.localScale = new Vector3(3.3333333f, 3.3333333f, 0);
            WB.transform.position = new Vector3(1.25f, 0, -2f);
            RedCircle.transform.localScale = new Vector3(5, 5, 0);
            RedCircle.transform.position = new Vector3(1.25f, 0, -2.5f);
        }
    }
    public void resethitpoint() {

        // Example: xrate 0.5 and yrate -0.2 put the marker at (-6.497+0.45, 10.9-0.18). With hpmax
        // 0.025, hitpoint_x = (-0.18/0.9)*0.025 = -0.005 and hitpoint_y = 0.5*0.025 = 0.0125.
        if (sethitpoint == 2)
        {
            float hpmax = MAX_ROTATION_1;
            WhiteBall.SetActive(true);
            WB.SetActive(false);
            WB.transform.localScale = new Vector3(1, 1, 0);
            WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
            RedCircle.transform.localScale = new Vector3(2.5f, 2.5f, 0);
            RedCircle.transform.position = new Vector3(xrate * OfflineVirUserHitPoint.HIT_RADIUS_FAR + OfflineVirUserHitPoint.XPOINT_RC, yrate * OfflineVirUserHitPoint.HIT_RADIUS_FAR + OfflineVirUserHitPoint.YPOINT_RC, ZPOINT_RC);
            // The cap comes from player1's stick if player1 is set, and otherwise from the one in
            // table.sale.
            if (OfflineVirUserEightBallClientGamePlay.player1)
                hpmax = loadMaxHP(ShareNetWork.player.table.you.idstick);
            else
                hpmax = loadMaxHP(ShareNetWork.player.table.sale.idstick);
            // hitpoint_x comes from the vertical offset and hitpoint_y from the horizontal one;
            // each is clamped only from above.
            hitpoint_x = ((RedCircle.transform.position.y - OfflineVirUserHitPoint.YPOINT_RC) / OfflineVirUserHitPoint.HIT_RADIUS_FAR) * hpmax;
            if (hitpoint_x > hpmax)
                hitpoint_x = hpmax;
            hitpoint_y = ((RedCircle.transform.position.x - OfflineVirUserHitPoint.XPOINT_RC) / OfflineVirUserHitPoint.HIT_RADIUS_FAR) * hpmax;
            if (hitpoint_y > hpmax)
                hitpoint_y = hpmax;
            initpoint = new Vector3(1.3f, 1.3f, 1.3f);
            sethitpoint = 0;
        }

    

    }
    void Update()
    {
        // The flags are handled before mouse input, so a restart, reset or received position
        // applies first in the frame.
        if (isrestart)
        {
            reStart();
        }
        if (needreset)
        {
            needreset = false;
            reset();
        }
        if (isrecv)
        {
            isrecv = false;
            setposforredcirle(xraterecv, yraterecv);
        }
        if (Input.GetMouseButtonUp(0))
        {
            
            // Releasing the button while dragging commits the hit point and skips the rest of the
            // frame.
            if (sethitpoint == 2)
            {
                resethitpoint();
                return;
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (sethitpoint == 2)
            {
                if (sethitpoint == 2)
                {
                    // Positions outside the 3.74 radius around (1.25, 0) are ignored and the
                    // marker stays put. Example: x = 3.12 gives xrate = (3.12-1.25)/3.74 = 0.5.
                    initpoint = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
                    if (System.Math.Sqrt((initpoint.x - 1.25f) * (initpoint.x - 1.25f) + (initpoint.y) * (initpoint.y)) <= 3.7400000810623166)
                    {
                        xrate = (initpoint.x - 1.25f) / (3.74000025f);
                        yrate = (initpoint.y) / (3.74000025f);
                        initpoint.z = -5.0f;
                        RedCircle.transform.position = initpoint;
                    }
                 
                }
                // The return means the cancel check below never runs while dragging.
                return;
            }
        }
        if(Input.GetMouseButtonDown(0)) {
            // In state 1, a click outside both the large edit circle and the small indicator's
            // HIT_RADIUS cancels the edit through reset.
            if (sethitpoint == 1)
            {
                Vector3 ve = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
                if ((System.Math.Sqrt((ve.x - 1.25f) * (ve.x - 1.25f) + (ve.y) * (ve.y)) > 3.7400000810623166) && (System.Math.Sqrt((ve.x - XPOINT_RC) * (ve.x - XPOINT_RC) + (ve.y - YPOINT_RC) * (ve.y - YPOINT_RC)) > HIT_RADIUS + 0f))
                {
                    reset();
                }
            }
        }

     
    }

    /// <summary>
    /// Places the marker the same way resethitpoint does, but leaves hitpoint_x and hitpoint_y as
    /// they are.
    /// </summary>
    void setposforredcirle(float v1 , float v2)
    {
        RedCircle.transform.position = new Vector3(v1 * OfflineVirUserHitPoint.HIT_RADIUS_FAR + OfflineVirUserHitPoint.XPOINT_RC, v2 * OfflineVirUserHitPoint.HIT_RADIUS_FAR + OfflineVirUserHitPoint.YPOINT_RC, ZPOINT_RC);
    }

    /// <summary>
    /// Scans arrStick for the matching id. doxoay 0 to 7 pick MAX_ROTATION_1 to _8, and any other
    /// value picks _9. A null list or no match gives MAX_ROTATION_1.
    /// </summary>
    public static float loadMaxHP(int idstick)
    {
        if (ShareNetWork.arrStick != null)
        {
            for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
            {
                if (ShareNetWork.arrStick[i].id == idstick)
                {
                    OStick st = ShareNetWork.arrStick[i];
                    if (st.doxoay == 0)
                    {
                        return OfflineVirUserHitPoint.MAX_ROTATION_1;
                    }
                    else
                        if (st.doxoay == 1)
                        {
                            return OfflineVirUserHitPoint.MAX_ROTATION_2;
                        }
                        else
                            if (st.doxoay == 2)
                            {
                                return OfflineVirUserHitPoint.MAX_ROTATION_3;
                            }
                            else
                                if (st.doxoay == 3)
                                {
                                    return OfflineVirUserHitPoint.MAX_ROTATION_4;
                                }
                                else
                                    if (st.doxoay == 4)
                                    {
                                        return OfflineVirUserHitPoint.MAX_ROTATION_5;
                                    }
                                    else
                                        if (st.doxoay == 5)
                                        {
                                            return OfflineVirUserHitPoint.MAX_ROTATION_6;
                                        }
                                        else
                                            if (st.doxoay == 6)
                                            {
                                                return OfflineVirUserHitPoint.MAX_ROTATION_7;
                                            }
                                            else
                                                if (st.doxoay == 7)
                                                {
                                                    return OfflineVirUserHitPoint.MAX_ROTATION_8;
                                                }
                                                else
                                                {
                                                    return OfflineVirUserHitPoint.MAX_ROTATION_9;
                                                }

                }

            }
        }
        return OfflineVirUserHitPoint.MAX_ROTATION_1;
    }

}
