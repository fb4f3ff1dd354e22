/*
 * Drives the player's power slider for an offline pool game against the AI. Start places the
 * slider sprites so they line up across two cameras and records their rest positions. Each frame,
 * Update slides the slider off or on screen, forwards a queued shot to OfflineLowAIClientMoveBall
 * once the cue stick's pre-hit move reports state 2, and turns a downward drag into shot power.
 * The state is shared through statics: flag marks a drag in progress, isrecv a queued shot, and
 * ismovedown/ismoveup/isindown/isinup the slide animation. Start must run before resetstick,
 * because resetstick dereferences the objects it finds.
 */
using UnityEngine;

public class OfflineLowAIStick : MonoBehaviour
{
    /// <summary>
    /// Power caps picked by loadMaxPower from a stick's sucmanh level, in steps of 0.05 from 0.8 to
    /// 1.2.
    /// </summary>
    private const float MAX_POWER_1 = 0.8f;
    private const float MAX_POWER_2 = 0.85f;
    private const float MAX_POWER_3 = 0.9f;
    private const float MAX_POWER_4 = 0.95f;
    private const float MAX_POWER_5 = 1f;
    private const float MAX_POWER_6 = 1.05f;
    private const float MAX_POWER_7 = 1.1f;
    private const float MAX_POWER_8 = 1.15f;
    private const float MAX_POWER_9 = 1.2f;

    /// <summary>
    /// World-space box where a press may start a drag: y from -10 to -1, x from 5.3 to 8.3;
    /// MAX_UP_X also serves as the divisor in the power formula.
    /// </summary>
    private const float MAX_LEFT_Y = -10f;
    private const float MAX_RIGHT_Y = -1f;
    private const float MAX_UP_X = 5.3f;
    private const float MAX_DOWN_X = 8.3f;

    /// <summary>
    /// Longest pull, in world y below the press point, that still moves the slider; it also
    /// normalises the pull into d.
    /// </summary>
    private const float FIX_SIZE = 6f;

    public static float power=System.Convert.ToSingle(0.7);
    public static GameObject bgcamera;
    public static GameObject stickcamera;
    public static GameObject StickMove;
    public static GameObject StickBg;
    public static GameObject StickBgShadow;

    public static float initstickx;
    public static float initsticky;
    public static float initstickz;
    /// <summary>
    /// ychange is the pointer y at the last accepted drag frame, firstychange the y at the press,
    /// newsticky the slider's current y.
    /// </summary>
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
    /// True from a press inside the box until release, cancel or a completed Shoot.
    /// </summary>
    public static bool flag;
    public static bool stickshot;

    /// <summary>
    /// Counts drag frames that moved the slider; with timedowntouch it separates a tap from a pull.
    /// </summary>
    public int biendemtouch;

    public static bool isrestart;

    public static float shootx;
    public static float shooty;
    public static float shootz;
    public static float shoothitx;
    public static float shoothity;
    public static float shootpower;
    public static float cuex;
    public static float cuey;
    public static float alphareceived;

    /// <summary>
    /// isrecv is set by mastershootball and cleared once the shot is handed to the ball mover;
    /// sticksend stays true in between.
    /// </summary>
    public static bool isrecv;
    public static bool sticksend;

    public static bool ismovedown;
    public static bool ismoveup;
    public static bool isindown;
    public static bool isinup;

    public static float movestickx;
    public static float movestickbgx;
    public static float movestickbgshadowx;

    /// <summary>
    /// fixpos starts as a world point and is overwritten with its screen position in Start.
    /// </summary>
    private Vector3 fixpos;
    private Vector3 fixstickpos;
    public static float timedowntouch;
    /// <summary>
    /// Starts false, so a slide-down that comes before any slide-up leaves the sprites active.
    /// </summary>
    private bool stickactive;

    void Start()
    {
        bgcamera = GameObject.Find("/Total/ForStick/BgCamera");
        stickcamera = GameObject.Find("/Total/OnlyStick/StickCamera");
        StickMove = GameObject.Find("/Total/OnlyStick/StickMove");

        StickBg = GameObject.Find("/Total/ForStick/StickBg");
        StickBgShadow = GameObject.Find("/Total/ForStick/StickBgShadow");
        
        
        fixpos=new Vector3(7.5f, -8.425f, -21f);
        fixstickpos=new Vector3(7.485f, -9.75f, -2.234619f);
        
        // The stick camera's viewport begins at the screen x of fixpos, so the slider view starts
        // at that horizontal fraction of the screen.
        fixpos=bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);
        stickcamera.GetComponent<Camera>().rect = new Rect((float) fixpos.x / Screen.width, 0, 1, 1);

        // The point goes world→screen through the background camera, then screen→world through the
        // stick camera, so the slider sits where the background expects it.
        Vector3 tmp=bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
        Vector3 tmp2=stickcamera.GetComponent<Camera>().ScreenToWorldPoint(tmp);
        StickMove.transform.position = tmp2;

        // Rest positions are captured after placement; every reset and slide-up returns to these
        // values.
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
    /// Restores all three sprites and the shadow's 0.6 alpha, clears the shot and drag flags and
    /// marks the slider as up. It also parks the cue stick 7.2 units from fixpointforcuestick,
    /// opposite the aim angle.
    /// </summary>
    public static void resetstick()
    {
        StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
        StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
        StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
        StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.6f);
        
        newsticky = initsticky;

        movestickx = initstickx;
        movestickbgx = initstickbgx;
        movestickbgshadowx = initstickshadowbgx;

        isrecv = false;
        sticksend = false;
        isrestart = false;

        ismovedown = false;
        ismoveup = false;
        isinup = true;
        isindown = false;

        flag = false;


        if (OfflineLowAIClientClickManager.cuestick != null)
        {
            Vector3 pos1;
            // Adding pi flips the direction: with alphaforcuestick 0, sin(pi) is 0 and cos(pi) is
            // -1, so the cue sits at (fx, fy - 7.2, -1).
            pos1 = new Vector3((float)OfflineLowAIClientClickManager.fixpointforcuestick.x - ((float)(7.2 * System.Math.Sin(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI))),
				(float)OfflineLowAIClientClickManager.fixpointforcuestick.y + ((float)(7.2 * System.Math.Cos(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI))), -1);
		
			OfflineLowAIClientClickManager.cuestick.transform.position = pos1;
        }
    }

    void Update()
    {
        if (isrestart)
            reStart();
        // Slides 0.5 units per frame, so the speed depends on frame rate; from x 7.5 it takes four
        // frames to pass 9, and then the sprites are hidden.
        if (ismovedown)
        {
            movestickx += 0.5f;
            movestickbgx += 0.5f;
            movestickbgshadowx += 0.5f;


            if (movestickx > 9)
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
            // Written even on the frame that passes 9, so hidden sprites keep their last position
            // past the threshold.
            StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
            StickBg.transform.position = new Vector3(movestickbgx, initstickbgy, initstickbgz);
            StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
        }

        // Once x reaches the rest value it snaps exactly to rest and returns, which skips all shot
        // and input handling for that frame.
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
                // The shadow's y and z are taken from the shadow's own rest values here, for
                // every frame until the final snap.
                StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
                if (!stickactive)
                {
                    stickactive = true;
                    StickBgShadow.SetActive(true);
                    StickBg.SetActive(true);
                    StickMove.SetActive(true);
                }
            }
        }

        // While the ball from a shot is still moving, no shot forwarding or input is processed.
        if (OfflineLowAIClientMoveBall.shoted)
            return;

        // While a shot is queued, the stored aim angle drives MoveBeforeHit on each frame that its
        // state reads 0.
        if (isrecv && OfflineLowAIClientClickManager.ismovebeforehit == 0)
        {
            OfflineLowAIClientClickManager.MoveBeforeHit((float)alphareceived);
        }

        // State 2 ends the pre-hit move: the state is reset to 0 and the stored parameters are
        // copied to the ball mover, which signals the shot through stickshot.
        if (isrecv && OfflineLowAIClientClickManager.ismovebeforehit == 2)
        {
            OfflineLowAIClientClickManager.ismovebeforehit = 0;
            power = (float)shootpower;

            OfflineLowAIClientMoveBall.dx = shootx;
            OfflineLowAIClientMoveBall.dy = shooty;
            OfflineLowAIClientMoveBall.dz = shootz;
            OfflineLowAIClientMoveBall.pw = power;

            OfflineLowAIClientMoveBall.hitx = shoothitx;
            OfflineLowAIClientMoveBall.hity = shoothity;

            OfflineLowAIClientMoveBall.cuex = cuex;
            OfflineLowAIClientMoveBall.cuey = cuey;

            stickshot = true;
            sticksend = false;
            isrecv = false;
        }

        // Input is read only when batmes is set, it is not player2's turn, a new shot is allowed
        // and the slider is not slid away.
        if (!OfflineLowAIEightBallClientGamePlay.batmes)
            return;
        if (OfflineLowAIEightBallClientGamePlay.player2)
            return;
        if (!OfflineLowAIEightBallClientGamePlay.isnewshot)
            return;
        if (isindown)
            return;

        // A press can start a drag only when firstmove is not 2, 3, 6 or 7, and only inside the
        // box checked below.
        if (OfflineLowAIEightBallClientGamePlay.player1 && Input.GetMouseButtonDown(0) && flag == false
        && OfflineLowAIEightBallMoveCueBall.firstmove != 2 && OfflineLowAIEightBallMoveCueBall.firstmove != 3
        && OfflineLowAIEightBallMoveCueBall.firstmove != 6 && OfflineLowAIEightBallMoveCueBall.firstmove != 7
           )
        {

            Vector3 temp = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
            OfflineLowAIClientClickManager.downtouchstick = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
            timedowntouch = Time.time;
            biendemtouch = 0;

            ychange = (float)temp.y;
            float xchange = (float)temp.x;
            if (ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y
                && xchange <= MAX_DOWN_X && xchange >= MAX_UP_X
                )
            {
                firstychange = (float)ychange;
                flag = true;
            }

        }
        if (OfflineLowAIEightBallClientGamePlay.player1 && Input.GetMouseButton(0) && flag == true)
        {


            Vector3 temp = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);

            // Leaving the x band mid-drag cancels everything through resetstick, which also clears
            // flag.
            if (temp.x < MAX_UP_X || temp.x > MAX_DOWN_X)
            {
                resetstick();
                return;
            }

            // The slider follows only while the pointer is at or below the press y and at most
            // FIX_SIZE under it. With a press at -3, y -6 moves it, but at -10 (7 below) the frame
            // is ignored and ychange keeps its old value.
            if ((firstychange - temp.y) <= FIX_SIZE && temp.y <= firstychange)
            {
                // Per-frame deltas are accumulated, so the slider travels as far as the pointer
                // within the allowed band.
                newsticky = newsticky + (float)(temp.y - ychange);
                StickMove.transform.position = new Vector3(initstickx, newsticky, temp.z);
                ychange = temp.y;
                biendemtouch += 1;

                // d is the pull fraction, 0 to 1. The shadow fades to transparent at d 0.6, and
                // beyond that the last alpha stays.
                float d=(float) (System.Math.Abs(newsticky - initsticky) / FIX_SIZE);
                if((0.6f-d)>=0)
                    StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.6f - d);


                // The cue backs away from 7.2 to 10.2 units at full pull; at d 0.5 it sits at 8.7.
                float alpha1= d*3f+7.2f;
                Vector3 pos1;
                pos1 = new Vector3((float)OfflineLowAIClientClickManager.fixpointforcuestick.x - ((float)(alpha1 * System.Math.Sin(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI))),
				(float)OfflineLowAIClientClickManager.fixpointforcuestick.y + ((float)(alpha1 * System.Math.Cos(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI))), -1);
		
			    OfflineLowAIClientClickManager.cuestick.transform.position = pos1;
            }

        }
        if (OfflineLowAIEightBallClientGamePlay.player1 && Input.GetMouseButtonUp(0) && flag == true)
        {



            // A release after fewer than 15 moved frames and within 0.2 s counts as a tap: it sets
            // veguideline, records the release point and fires nothing.
            if (biendemtouch < 15 && Time.time - timedowntouch < 0.2f)
            {
                biendemtouch = 0;
                OfflineLowAIClientClickManager.veguideline = true;
                OfflineLowAIClientClickManager.uptouchstick = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
                resetstick();
                flag = false;
                return;
            }

            // The slider snaps back visually, but flag stays true because Shoot checks it.
            StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
            StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.6f);
            newsticky = initsticky;


            // Pulls of 0.7 or less are a dead zone and cancel the shot.
            if ((firstychange - ychange) <= 0.7)
            {
                resetstick();
                return;
            }

			// player1 is always true here because the branch requires it; with no network player,
			// stick id 1 is used.
			float maxpower= MAX_POWER_1;
            if (OfflineLowAIEightBallClientGamePlay.player1)
            {
                if (UnityPluginForWindowsPhone.ShareNetWork.player != null)
                {
                    maxpower = loadMaxPower(UnityPluginForWindowsPhone.ShareNetWork.player.idstick);
                }
                else
                {
                    maxpower = loadMaxPower(1);
                }
            }
            else
            {
                maxpower = loadMaxPower(1);
            }

            // Power is the pull beyond the dead zone over 5.3, times the cap. A pull of 3.35 gives
            // 2.65/5.3 = 0.5 of maxpower, and the full 6 gives exactly maxpower, so the clamp
            // below only guards rounding.
            power = (float) (System.Math.Abs(ychange - firstychange) - 0.7f) / MAX_UP_X * maxpower;
           
            if (power <=0.01f)
            {
                resetstick();
                return ;
            }
            else if (power > maxpower)
            {
                power = maxpower;
            }

            // x and y of the shot direction are negated before being queued.
            Vector3 dirshot = OfflineLowAIAssemblyCSharp.vmath.dirShot();

            Shoot(-dirshot.x, -dirshot.y, dirshot.z, OfflineLowAIHitPoint.hitpoint_x, OfflineLowAIHitPoint.hitpoint_y, power, OfflineLowAIEightBallClientGamePlay.cueballpos.x, OfflineLowAIEightBallClientGamePlay.cueballpos.y, OfflineLowAIClientClickManager.alpha);
			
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
    /// A shot is refused and the slider reset when no new shot is allowed, one second or less
    /// remains, no drag is active or the game is over. Otherwise the shot is marked as sent, the
    /// pre-shot state is set, the slider slides away and the shot is queued.
    /// </summary>
    void Shoot(float var1, float var2, float var3, float var4, float var5, float var6, float var7, float var8,float var9)
    {
        if (OfflineLowAIEightBallClientGamePlay.isnewshot == false || OfflineLowAIEightBallTimeLine.timeRemaining <= 1 || flag == false || OfflineLowAIEightBallClientGamePlay.isfinished)
        {
            resetstick();
            return;
        }

        sticksend = true;
		OfflineLowAIEightBallClientGamePlay.setparabeforeshot();
        // Clearing ismoveup stops both animations from running at once.
        if (isinup || ismoveup)
        {
            ismoveup = false;
            movedownstick();
        }

        mastershootball(var1, var2, var3, var4, var5, var6, var7, var8,var9);
    }

	/// <summary>
	/// Stores the shot as direction (var1–var3), hit point (var4, var5), power, cue-ball position
	/// and aim angle, and counts the turn. Update later replays it once isrecv is set.
	/// </summary>
	public static void mastershootball(float var1, float var2, float var3, float var4, float var5, float var6, float var7, float var8,float var9)
    {
		
	        shootx=var1;
	        shooty=var2;
	        shootz=var3;
	        shoothitx=var4;
	        shoothity=var5;
	        shootpower=var6;
	        cuex=var7;
	        cuey=var8;
	        alphareceived=var9;
	        
			OfflineLowAIEightBallClientGamePlay.turnnum++;
	        isrecv = true;
    }


    /// <summary>
    /// Searches the stick list linearly for the first entry with this id. sucmanh 0–7 maps to
    /// 0.8–1.15, and any other value, negatives included, to 1.2; with no player or no match the
    /// cap is 0.8.
    /// </summary>
    float loadMaxPower(int idstick)
    {
        if (UnityPluginForWindowsPhone.ShareNetWork.player != null)
        {
            for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
            {
                if (UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].id == idstick)
                {
                    UnityPluginForWindowsPhone.OStick s = UnityPluginForWindowsPhone.ShareNetWork.arrStick[i];
                    if (s.sucmanh == 0)
                        return MAX_POWER_1;
                    else if (s.sucmanh == 1)
                        return MAX_POWER_2;
                    else if (s.sucmanh == 2)
                        return MAX_POWER_3;
                    else if (s.sucmanh == 3)
                        return MAX_POWER_4;
                    else if (s.sucmanh == 4)
                        return MAX_POWER_5;
                    else if (s.sucmanh == 5)
                        return MAX_POWER_6;
                    else if (s.sucmanh == 6)
                        return MAX_POWER_7;
                    else if (s.sucmanh == 7)
                        return MAX_POWER_8;
                    else
                        return MAX_POWER_9;
                }
            }
        }
        return MAX_POWER_1;
    }


}
