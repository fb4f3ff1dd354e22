/*
 * Lets the player choose where the cue strikes the white ball, and shows offsets received over the
 * network. CallHitPoint enlarges the ball when shooting is allowed (sethitpoint 0 to 1).
 * OnMouseDown arms dragging (1 to 2), and Update moves the red marker within the enlarged ball
 * while the button is held. On release, resethitpoint shrinks the ball back and sends the offset
 * as message 23. It also turns the offset into hitpoint_x and hitpoint_y, limited by the current
 * stick's rotation value. donehitpoint only stores received rates and a flag; Update later moves
 * the marker to them.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class HitPoint : MonoBehaviour, UnityPluginForWindowsPhone.hitpointListener
{
    /// <summary>
    /// Scales a rate between -1 and 1 into the red marker's offset from the small ball's centre.
    /// </summary>
    private const float HIT_RADIUS = 1.2f;
    /// <summary>
    /// Nine caps on the hit offset, rising by 0.0025 per step; loadMaxHP chooses one from the
    /// stick's doxoay value.
    /// </summary>
    private const float MAX_ROTATION_1 = 0.02f;
    private const float MAX_ROTATION_2 = 0.0225f;
    private const float MAX_ROTATION_3 = 0.025f;
    private const float MAX_ROTATION_4 = 0.0275f;
    private const float MAX_ROTATION_5 = 0.03f;
    private const float MAX_ROTATION_6 = 0.0325f;
    private const float MAX_ROTATION_7 = 0.035f;
    private const float MAX_ROTATION_8 = 0.0375f;
    private const float MAX_ROTATION_9 = 0.04f;
    /// <summary>
    /// Local position of the NGUI white ball; the _RC triple below is the world position where WB
    /// and the red marker rest.
    /// </summary>
    private const float XPOINT = 344f;
    private const float YPOINT = 201f;
    private const float ZPOINT = -0.2f;
    private const float XPOINT_RC = -6.5f;
    private const float YPOINT_RC = 11.05f;
    private const float ZPOINT_RC = -0.7f;
    public static GameObject RedCircle;
    public static Vector3 initpoint = new Vector3(1.3f, 1.3f, 1.3f);
    public static GameObject WhiteBall;
    public GameObject WB;
    /// <summary>
    /// Offset of the marker as a share of the enlarged ball's radius, set while dragging and sent
    /// on release.
    /// </summary>
    public static float xrate;
    public static float yrate;
    /// <summary>
    /// Rates from donehitpoint, held until Update applies them through setposforredcirle.
    /// </summary>
    public static float xraterecv;
    public static float yraterecv;
    public static bool isrestart;
    public static bool isrecv;
    public static bool needreset;
    public static float hitpoint_x = 0f;
    public static float hitpoint_y = 0f;
    /// <summary>
    /// 0 idle, 1 ball enlarged and waiting for a press on it, 2 dragging the marker.
    /// </summary>
    public static int sethitpoint = 0;
    
    void OnEnable()
    {
        HitPoint.RedCircle = GameObject.Find("/Total/PelroDexObjectsForPlay/Hitpoint/redcirclesprite");
        HitPoint.WhiteBall = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/hitpointngui/whiteballngui");
        HitPoint.WhiteBall.transform.localScale = new Vector3(0.65f, 0.65f, 0f);
        this.WB.transform.localScale = new Vector3(1f, 1f, 0f);
        HitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        HitPoint.WhiteBall.transform.localPosition = new Vector3(XPOINT, YPOINT, ZPOINT);
        this.WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        HitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        this.WB.SetActive(false);
        // Registers this object as the messenger's hitpoint listener, so received offsets arrive
        // through donehitpoint.
        ShareNetWork.session.itsMessenger.setHitpointListener(this);
        HitPoint.xrate = 1f;
        HitPoint.yrate = 1f;
        HitPoint.sethitpoint = 0;
        HitPoint.isrestart = false;
    }
    
    public static void setrestart()
    {
        HitPoint.isrestart = true;
    }
    
    /// <summary>
    /// Same shrink and recentre as reset, but sets both rates to 1 and clears isrestart.
    /// </summary>
    private void reStart()
    {
        this.WB.SetActive(false);
        HitPoint.WhiteBall.SetActive(true);
        this.WB.transform.localScale = new Vector3(1f, 1f, 0f);
        this.WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        HitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        HitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        HitPoint.hitpoint_x = 0f;
        HitPoint.hitpoint_y = 0f;
        HitPoint.xrate = 1f;
        HitPoint.yrate = 1f;
        HitPoint.sethitpoint = 0;
        HitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        HitPoint.isrestart = false;
    }
    
    /// <summary>
    /// Returns to the small ball with the marker centred, zero rates and state 0; it runs when
    /// needreset is set or the player taps away from the enlarged ball.
    /// </summary>
    public void reset()
    {
        this.WB.SetActive(false);
        HitPoint.WhiteBall.SetActive(true);
        this.WB.transform.localScale = new Vector3(1f, 1f, 0f);
        this.WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        HitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
        HitPoint.RedCircle.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
        HitPoint.hitpoint_x = 0f;
        HitPoint.hitpoint_y = 0f;
        HitPoint.xrate = 0f;
        HitPoint.yrate = 0f;
        HitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        HitPoint.sethitpoint = 0;
    }
    
    /// <summary>
    /// Does nothing unless all five game-state checks allow a shot. Only from state 0 does it hide
    /// the small ball and show WB enlarged at (1.25, 0).
    /// </summary>
    public void CallHitPoint()
    {
        if (!EightBallClientGamePlay.batmes)
        {
            return;
        }
        if (!EightBallClientGamePlay.isnewshot)
        {
            return;
        }
        if (EightBallClientGamePlay.isselecthole)
        {
            return;
        }
        if (!EightBallClientGamePlay.isshootable)
        {
            return;
        }
        if (TotalTimer.endgame)
        {
            return;
        }
        if (HitPoint.sethitpoint == 0)
        {
            HitPoint.hitpoint_x = 0f;
            HitPoint.hitpoint_y = 0f;
            HitPoint.sethitpoint = 1;
            HitPoint.WhiteBall.SetActive(false);
            this.WB.SetActive(true);
            this.WB.transform.localScale = new Vector3(3.3333333f, 3.3333333f, 0f);
            this.WB.transform.position = new Vector3(1.25f, 0f, -2f);
            HitPoint.RedCircle.transform.localScale = new Vector3(5f, 5f, 0f);
            HitPoint.RedCircle.transform.position = new Vector3(1.25f, 0f, -2.5f);
        }
    }
    
    /// <summary>
    /// Unity calls this when the player presses on this object's collider; it arms dragging only if
    /// the ball is already enlarged.
    /// </summary>
    public void OnMouseDown()
    {
        if (HitPoint.sethitpoint == 1)
        {
            HitPoint.sethitpoint = 2;
        }
    }
    
    /// <summary>
    /// Only in the dragging state: shrinks the ball back, places the marker at rate times
    /// HIT_RADIUS from the rest point, sends the rates, then derives the hit offsets. For xrate
    /// 0.5, yrate -0.25 and rmax 0.02, the marker sits at (-5.9, 10.75), hitpoint_x is -0.005 and
    /// hitpoint_y is 0.01.
    /// </summary>
    public void resethitpoint()
    {
        if (HitPoint.sethitpoint == 2)
        {
            float rmax = HitPoint.MAX_ROTATION_1;
            HitPoint.WhiteBall.SetActive(true);
            this.WB.SetActive(false);
            this.WB.transform.localScale = new Vector3(1f, 1f, 0f);
            this.WB.transform.position = new Vector3(XPOINT_RC, YPOINT_RC, ZPOINT_RC);
            HitPoint.RedCircle.transform.localScale = new Vector3(3f, 3f, 0f);
            HitPoint.RedCircle.transform.position = new Vector3(HitPoint.xrate * HIT_RADIUS + XPOINT_RC, HitPoint.yrate * HIT_RADIUS + YPOINT_RC, ZPOINT_RC);
            HitPoint.SendHitPosition(HitPoint.xrate, HitPoint.yrate);
            // While this client may shoot, its own stick sets the cap; otherwise the stick of
            // table.sale is used.
            if (EightBallClientGamePlay.isshootable)
            {
                rmax = HitPoint.loadMaxHP(ShareNetWork.player.table.you.idstick);
            }
            else
            {
                rmax = HitPoint.loadMaxHP(ShareNetWork.player.table.sale.idstick);
            }
            // The axes cross over: hitpoint_x comes from the marker's vertical offset and
            // hitpoint_y from its horizontal one. Only the upper bound is clamped.
            HitPoint.hitpoint_x = (HitPoint.RedCircle.transform.position.y - YPOINT_RC) / HIT_RADIUS * rmax;
            if (HitPoint.hitpoint_x > rmax)
            {
                HitPoint.hitpoint_x = rmax;
            }
            HitPoint.hitpoint_y = (HitPoint.RedCircle.transform.position.x - XPOINT_RC) / HIT_RADIUS * rmax;
            if (HitPoint.hitpoint_y > rmax)
            {
                HitPoint.hitpoint_y = rmax;
            }
            HitPoint.initpoint = new Vector3(1.3f, 1.3f, 1.3f);
            HitPoint.sethitpoint = 0;
        }
    }
    
    /// <summary>
    /// Holds EightBallClientGamePlay.locksend while building and sending message 23: user id, turn
    /// number and both rates as strings.
    /// </summary>
    public static void SendHitPosition(float xrate, float yrate)
    {
        lock (EightBallClientGamePlay.locksend)
        {
            Message a_msg = new Message(23);
            myIO.writeInt(ShareNetWork.player.userid, a_msg);
            myIO.writeInt(EightBallClientGamePlay.turnnum, a_msg);
            // Rates are formatted with Provider.pd when Provider.isset is true, otherwise with the
            // default ToString.
            myIO.writeString(UnityPluginForWindowsPhone.Provider.isset ? xrate.ToString(UnityPluginForWindowsPhone.Provider.pd) : xrate.ToString(), a_msg);
            myIO.writeString(UnityPluginForWindowsPhone.Provider.isset ? yrate.ToString(UnityPluginForWindowsPhone.Provider.pd) : yrate.ToString(), a_msg);
            ShareNetWork.session.sendMessageUDP(a_msg, 1);
        }
    }
    
    void Update()
    {
        // Flags set outside Update are handled here so that reset and marker moves happen during
        // Update.
        if (needreset)
        {
            needreset = false;
            this.reset();
        }
        if (isrecv)
        {
            isrecv = false;
            this.setposforredcirle(xraterecv, yraterecv);
        }
        // Releasing the button ends the drag; holding it moves the marker; a press while waiting
        // may cancel.
        if (Input.GetMouseButtonUp(0) && HitPoint.sethitpoint == 2)
        {
            this.resethitpoint();
        }
        else
        {
            if (Input.GetMouseButton(0) && HitPoint.sethitpoint == 2)
            {
                if (HitPoint.sethitpoint == 2)
                {
                    HitPoint.initpoint = AssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
                    // The marker follows the pointer only inside radius 4.08 around the enlarged
                    // ball's centre (1.25, 0); this keeps both rates between -1 and 1.
                    if (Math.Sqrt((HitPoint.initpoint.x - 1.25f) * (HitPoint.initpoint.x - 1.25f) + HitPoint.initpoint.y * HitPoint.initpoint.y) <= 4.080000162124634)
                    {
                        HitPoint.xrate = (HitPoint.initpoint.x - 1.25f) / 4.0800004f;
                        HitPoint.yrate = HitPoint.initpoint.y / 4.0800004f;
                        HitPoint.initpoint.z = -5f;
                        HitPoint.RedCircle.transform.position = HitPoint.initpoint;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0) && HitPoint.sethitpoint == 1)
                {
                    Vector3 touchXY = AssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
                    // A press outside both the enlarged ball and the 1.2 circle around the small
                    // ball's rest point cancels the selection.
                    if (Math.Sqrt((touchXY.x - 1.25f) * (touchXY.x - 1.25f) + touchXY.y * touchXY.y) > 4.080000162124634 && Math.Sqrt((touchXY.x - XPOINT_RC) * (touchXY.x - XPOINT_RC) + (touchXY.y - YPOINT_RC) * (touchXY.y - YPOINT_RC)) > 1.2000000476837158)
                    {
                        this.reset();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Uses the same rate-to-position mapping as resethitpoint, so a received rate places the
    /// marker where the sender's release placed theirs.
    /// </summary>
    private void setposforredcirle(float v1, float v2)
    {
        HitPoint.RedCircle.transform.position = new Vector3(v1 * HIT_RADIUS + XPOINT_RC, v2 * HIT_RADIUS + YPOINT_RC, ZPOINT_RC);
    }
    
    /// <summary>
    /// Interface callback: only stores the values and raises isrecv, leaving the marker move to
    /// Update.
    /// </summary>
    public virtual void donehitpoint(float var1, float var2)
    {
        xraterecv = var1;
        yraterecv = var2;
        isrecv = true;
    }

    /// <summary>
    /// Searches arrStick in order for the first stick with a matching id. doxoay 0 to 7 maps to
    /// MAX_ROTATION_1 to _8, so doxoay 3 gives 0.0275.
    /// </summary>
    public static float loadMaxHP(int idstick)
    {
        int i = 0;
        for (; i < ShareNetWork.arrStick.Count; i++)
        {
            if (ShareNetWork.arrStick[i].id == idstick)
            {
                OStick stick = ShareNetWork.arrStick[i];
                if (stick.doxoay == 0)
                {
                    return HitPoint.MAX_ROTATION_1;
                }
                else
                {
                    if (stick.doxoay == 1)
                    {
                        return HitPoint.MAX_ROTATION_2;
                    }
                    else
                    {
                        if (stick.doxoay == 2)
                        {
                            return HitPoint.MAX_ROTATION_3;
                        }
                        else
                        {
                            if (stick.doxoay == 3)
                            {
                                return HitPoint.MAX_ROTATION_4;
                            }
                            else
                            {
                                if (stick.doxoay == 4)
                                {
                                    return HitPoint.MAX_ROTATION_5;
                                }
                                else
                                {
                                    if (stick.doxoay == 5)
                                    {
                                        return HitPoint.MAX_ROTATION_6;
                                    }
                                    else
                                    {
                                        if (stick.doxoay == 6)
                                        {
                                            return HitPoint.MAX_ROTATION_7;
                                        }
                                        else
                                        {
                                            if (stick.doxoay == 7)
                                            {
                                                return HitPoint.MAX_ROTATION_8;
                                            }
                                            else
                                            {
                                                // Any other doxoay value, negative or 8 and above,
                                                // gives the largest cap, 0.04.
                                                return HitPoint.MAX_ROTATION_9;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // An id not in arrStick gets the smallest cap.
        return HitPoint.MAX_ROTATION_1;
    }
}
