/*
 * Plays back a pool shot in the scene. Once control is ready, it loads the ball layout into the
 * physics core and mirrors it onto 16 ball objects and their shadows. When the stick fires, it
 * passes the shot values in the static fields dx to cuey to the core and replays each logged
 * physics frame onto the scene. Update, callgetballfromhole and setposforcueball all change the
 * shared static arrays, and the first two hold objlock while doing so. Index 0 is the cue ball
 * throughout, and flag marks balls that are off the table and skipped when drawing. When the last
 * frame is drawn and the core has stopped, the shot results go to
 * EightBallClientGamePlay.setparaaftershot.
 */
using System;
using UnityEngine;
using LitJson;

public class Worker{
    public bool issleep = false;
    /// <summary>
    /// Volatile, so a write made on one thread is visible to reads on other threads without a lock.
    /// </summary>
    private volatile bool _shouldStop;

    public Worker()
    {
    }
	public void DoWork()
    {

    }
    public void RequestStop()
    {
        _shouldStop = true;
    }

}

public class ClientMoveBall : MonoBehaviour
{
    /// <summary>
    /// Filled in OnEnable from fixed scene paths Ball0 to Ball15; slot i pairs with BallShadow[i]
    /// and with core ball i.
    /// </summary>
    public static GameObject[] Ball = new GameObject[16];
    public static GameObject[] BallShadow = new GameObject[16];
    public GameObject gameplayscript;
    /// <summary>
    /// Table-space positions of all 16 balls as loaded in reStart.
    /// </summary>
    Vector3[] startpos = new Vector3[16];

    int balls_moving;

    int count;
    /// <summary>
    /// Index of the next logged physics frame to draw; set to 0 at each shot and at the end of
    /// playback.
    /// </summary>
    int drawcount;
    int draw;

    /// <summary>
    /// Passed to initPointInCircle whenever the cue ball is moved, to rebuild the aiming points.
    /// </summary>
    const int MAX_ANGLE_DIVIDE = 1800;
    /// <summary>
    /// Stays false until the first Update after playcontrol.initcontrol runs reStart;
    /// resetstaticvar clears it, so re-enabling reloads the table.
    /// </summary>
    public static bool init = false;

    /// <summary>
    /// True from the frame the stick shot is taken until playback finishes; while set, the cue ball
    /// cannot be re-placed and no second shot starts.
    /// </summary>
    public static bool shoted;
    /// <summary>
    /// Set together with shoted when a shot starts; in this class only reStart and resetstaticvar
    /// clear it.
    /// </summary>
    public static bool shotdeal;

    int drawcycle;

    bool phase1, phase2;
    int anglecueballguide = 651;
    float diameter = 0.6858f;
    float magnitudemax = 200f;
    Vector3 intersec1;
    Vector3 intersec2;

    public static Vector3 pointnotfound;
    public static Vector3 pointfound;
    public static Vector3 pointdirdes;
    public static Vector3 pointdirref;
    public static Vector3 ballfound;
    public static Vector3 pointsource;
    bool end;

	/// <summary>
	/// True for a ball that is hidden and off the table; playback skips flagged balls.
	/// </summary>
	public static bool[] flag = new bool[16];
	
	public static bool getballfromhole = false;

    float kiemtravelau;

    string lines=string.Empty;

    /// <summary>
    /// Shot inputs read when the stick fires: dx, dy, dz, pw, hitx and hity go to PlayShot, and
    /// cuex and cuey first place the cue ball in core coordinates.
    /// </summary>
    public static double dx, dy, dz, pw, hitx, hity, cuex, cuey;
	
	public float deltatimeforupdate;

    #region HAM TRIGGER CUA UNITY

    void OnEnable()
    {
        // Clearing init here makes the next Update run reStart again.
        resetstaticvar();
        for (int temp = 0; temp < 16; temp++)
        {
            Ball[temp] = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball" + temp);
        }
        for (int temp = 0; temp < 16; temp++)
        {
            BallShadow[temp] = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + temp);
        }
        deltatimeforupdate = -1;
        // Starts far below zero, so the first drawn frame uses the fixed rotation multiplier in
        // Update.
        lastupdatetime = -10;
    }

    /// <summary>
    /// Seeds the physics core. A normal start, or the first activation after a reconnect, uses
    /// newpos and newarc. A later reconnect also passes this player's saved positions and in-game
    /// states. If the required data are null the UDP session is cleared instead and loading goes
    /// on. Any exception also clears it.
    /// </summary>
    void reStart()
    {
        try
        {
            getballfromhole = false;
            if (!playcontrol.reconnectoutside)
            {
                if (playcontrol.newarc == null || playcontrol.newpos == null)
                {
                    UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                }
                else
                {
                    AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, false, null, null, null);
                }
            }
            else
            {
                if (playcontrol.isfirsttimeactive)
                {
                    playcontrol.isfirsttimeactive = false;
                    if (playcontrol.newarc == null || playcontrol.newpos == null)
                    {
                        UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                    }
                    else
                    {
                        AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, false, null, null, null);
                    }
                }
                else
                {
                    if (playcontrol.myposx == null || playcontrol.myposy == null)
                    {
                        UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                    }
                    else
                    {
                        AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, true, playcontrol.myposx, playcontrol.myposy, playcontrol.myingame);
                    }
                }
                // Cleared so the next restart takes the normal path.
                playcontrol.reconnectoutside = false;
            }

            AssemblyCSharp.myProgram.resetballinformation();
            
            //luu lai vi tri cac banh ban dau
            UnityPluginForWindowsPhone.ShareNetWork.laydulieubandau = false;
            balls_moving = 0;
            // Only balls 1 to 15 can be flagged, so the cue ball is always shown after a restart
            // even if its core in_game is 0.
            for (int fl = 0; fl < 16; fl++)
            {
                flag[fl] = false;
            }
            for (int i = 1; i < 16; i++)
            {
                if (AssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
                {
                    flag[i] = true;
                }
            }
            for (int i = 0; i < 16; i++)
            {
                // Each ball is placed from its core position converted to table space; hidden
                // balls keep their object but lose renderer and shadow.
                startpos[i] = AssemblyCSharp.vmath.getTableCorFromCore(AssemblyCSharp.myProgram.balls.ball[i].r);
                if (flag[i] == false)
                {
                    Ball[i].GetComponent<Renderer>().enabled = true;
                    BallShadow[i].SetActive(true);
                    Ball[i].transform.position = startpos[i];
                    setShadowInitPos(i);
                }
                else
                {
                    Ball[i].GetComponent<Renderer>().enabled = false;
                    setInvisibleBallShadow(i);
                }
            }
            drawcycle = 0;
            end = false;
            shoted = false;
            shotdeal = false;
            count = 0;
            drawcount = 0;
            // Enabled only after a full load; an exception skips this line.
            gameplayscript.SetActive(true);
        }
        catch (System.Exception)
        {
            UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
        }
    }

    public static void resetstaticvar()
    {
        shoted = shotdeal = false;
        init = false;
        getballfromhole = false;
    }

	/// <summary>
	/// Held by Update's shot and playback block and by callgetballfromhole, so the cue ball cannot
	/// be pulled from a hole while a shot is being fired or drawn.
	/// </summary>
	public static object objlock = new object();
	
	/// <summary>
	/// Time of the last Update that got past both early returns; used to scale ball rotation by
	/// real frame time.
	/// </summary>
	float lastupdatetime;
	
    void Update()
    {
        #region init_start
        // Loads the table once, on the first frame after playcontrol.initcontrol turns true.
        if (!init)
        {
            if (!playcontrol.initcontrol)
            {
                return;
            }
            reStart();
            init = true;
        }
        #endregion
        if (!EightBallTimeLine.initsafetime)
        {
            return;
        }

		lock(objlock)
        {
            #region ShootControl
            // Stick.stickshot is the trigger; because shoted is set at once, this block runs a
            // single time per shot.
            if (!shoted && Stick.stickshot)
            {
                kiemtravelau = Time.time;
                shotdeal = true;
                shoted = true;
                

                EightBallClientGamePlay.setparabeforeshot();
                EightBallClientGamePlay.isrecv = false;

                EightBallClientGamePlay.needinvisiblecallhole = true;

                ClientClickManager.setInVisibleAll();

                Stick.StickBg.SetActive(false);
				Stick.StickBgShadow.SetActive(false);
                Stick.StickMove.SetActive(false);
                GoiYChat.GoiDongChat();

                AssemblyCSharp.myProgram.resetballinformation();//chuẩn bị nếu banh 0 từ trên lỗ thì cho phép xử lý mềm dẻo
                //dat cueball vao vi tri
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(cuex, cuey, 0);

                //lau lau cung xu ly mot lan cho chac
                if (AssemblyCSharp.myProgram.balls.ball[0].in_game == 0)
                {
                    // A cue ball left out of play is put back in before the shot is simulated.
                    AssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
                }

                //chinh lai lan cuoi cung
                if (!EightBallClientGamePlay.khongphaicophabong)
                {
                    // Rechecked only while false; once true, it stays true here.
                    EightBallClientGamePlay.khongphaicophabong = !EightBallClientGamePlay.checkcophabong();
                }

                // && binds tighter than ||, so this reads as (tourid above 3, not 8, and player
                // tourId negative) or player tourId above 3; only then is the called pocket passed
                // to the core.
                if (EightBallClientGamePlay.tourid > 3 && EightBallClientGamePlay.tourid != 8 && UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0 || UnityPluginForWindowsPhone.ShareNetWork.player.tourId > 3)
                {
                    AssemblyCSharp.myProgram.selectedhole = EightBallClientGamePlay.hamchuyendoilo(CallHole.hasselectedhole);
                }
                // The PhysicCore fields reset next start a fresh frame log for playback: t is the
                // number of logged frames, and count and runflag are tested to find the end.
                AssemblyCSharp.myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
                PhysicCore.count = 0;
                PhysicCore.t = 0;
                PhysicCore.runflag = true;
                PhysicCore.balls_moving = 1;
                //bat dau la phu hop nhat
                getballfromhole = false;
                drawcount = 0;
                Stick.stickshot = false;
                HitPoint.needreset = true;

                //reset 2 bien nay de chuan bi cho neu lan danh nay khong doi bien nay thi se chep 2 bien nay di dau
                playcontrol.str3 = playcontrol.str4 = string.Empty;
            }
            #endregion

            #region ShotDone
            // Draws at most one logged frame per Update, and only once at least one frame exists.
            if (shoted && PhysicCore.t > 0)
            {
                if (drawcount < PhysicCore.t)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        if (flag[i] == false)
                        {
                            // A zero in-game entry means the ball left the table in this frame; it
                            // is flagged and hidden, so later frames skip it.
                            if (PhysicCore.balllog[drawcount].ingame[i] != 0)
                            {
                                Ball[i].transform.position = PhysicCore.balllog[drawcount].ballstatpos[i];
                                setShadowPos(i, PhysicCore.balllog[drawcount].ballstatpos[i]);
                                #region rotate_ball
                                // With no earlier Update time, the logged spin is scaled by a
                                // fixed 1.35. Otherwise it is scaled by 1.3 times the elapsed time
                                // divided by 0.01685 s; for example, 0.0337 s since the last
                                // update gives a factor of 2.6.
                                if (lastupdatetime <= 0.001f)
                                {
                                    Ball[i].transform.Rotate(-PhysicCore.balllog[drawcount].ballstatrotate[i].x * 1.35f,
                                                        -PhysicCore.balllog[drawcount].ballstatrotate[i].y * 1.35f,
                                                        -PhysicCore.balllog[drawcount].ballstatrotate[i].z * 1.35f, Space.World);
                                }
                                else
                                {
                                    Ball[i].transform.Rotate(-PhysicCore.balllog[drawcount].ballstatrotate[i].x * (1.3f * (Time.time - lastupdatetime) / (0.01685f)),
                                                        -PhysicCore.balllog[drawcount].ballstatrotate[i].y * (1.3f * (Time.time - lastupdatetime) / (0.01685f)),
                                                        -PhysicCore.balllog[drawcount].ballstatrotate[i].z * (1.3f * (Time.time - lastupdatetime) / (0.01685f)), Space.World);
                                }
                                #endregion
                            }
                            else
                            {
                                //lay bong ra khoi ban
                                flag[i] = true;

                                Ball[i].GetComponent<Renderer>().enabled = false;
                                setInvisibleBallShadow(i);
                            }
                        }
                    }
                    // Drawing jumps to the newest frame. With t = 5 and drawcount 0, frame 0 is
                    // drawn and then frame 4, after which drawcount becomes 5 and waits. If t has
                    // grown to 9 by then, frames 5 and 8 follow.
                    if (drawcount == PhysicCore.t - 1)
                    {
                        drawcount = PhysicCore.t;
                    }
                    else
                    {
                        drawcount = PhysicCore.t - 1;
                    }
                }
                else
                {
                    // Playback ends only when every frame is drawn, the core has stopped running
                    // and t equals count; the core's shot outcome is then handed on.
                    if (!PhysicCore.runflag && PhysicCore.t == PhysicCore.count)
                    {
                        #region da_danh_xong
                        // da danh xong
                        end = true;
                        shoted = false;
                        PhysicCore.count = -1;//cho phep Consolethread ket thuc moi think.s
                        drawcount = 0;
                        #region
                        EightBallClientGamePlay.setparaaftershot(AssemblyCSharp.myProgram.ballfirsttouch, AssemblyCSharp.myProgram.ballfirstcontactinwall,
                        AssemblyCSharp.myProgram.newballinhole, AssemblyCSharp.myProgram.ball0inhole, AssemblyCSharp.myProgram.numberballinhole, AssemblyCSharp.myProgram.ball8inhole, AssemblyCSharp.myProgram.bih,
                        AssemblyCSharp.myProgram.numberballinwall, AssemblyCSharp.myProgram.smallballinwall, AssemblyCSharp.myProgram.bigballinwall, AssemblyCSharp.myProgram.holeball8in,
                        AssemblyCSharp.myProgram.holeselectedhasballin, AssemblyCSharp.myProgram.holeselectedhasbigball, AssemblyCSharp.myProgram.holeselectedhassmallball,
                        AssemblyCSharp.myProgram.numberballouttable, AssemblyCSharp.myProgram.bot);
                        #endregion
                        #endregion
                    }
                }
            }
            #endregion
        }
		lastupdatetime = Time.time;
    }
    #endregion


    #region DIEU KHIEN

    /// <summary>
    /// Puts the cue ball back unless a shot is pending or running. It tries six spots in order and
    /// takes the first with no object ball too close. Each core/table pair fits table = 10 × core +
    /// 1.25 on x; for example, core -0.2667 gives -1.417. Speed and spin are then zeroed and the
    /// aiming points rebuilt.
    /// </summary>
    public static void callgetballfromhole()
    {
		lock(objlock)
        {
            if (shoted || Stick.stickshot)
            {
                return;
            }
            Ball[0].GetComponent<Renderer>().enabled = true;
            AssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
            AssemblyCSharp.myProgram.balls.ball[0].in_hole = 0;
            // checkfreepos ignores ball 0, so this placeholder does not affect the search; it
            // stays if all six spots are taken, and the object then keeps its old transform.
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(10, 10, 0);

            if (checkfreepos(new Vector3(1.250f, 0.000f, 0.000f)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
                Ball[0].transform.position = new Vector3(1.25f, 0, 0);
            }
            else if (checkfreepos(new Vector3(-1.417f, 0, 0)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(-0.2667, 0, 0);
                Ball[0].transform.position = new Vector3(-1.417f, 0, 0);
            }
            else if (checkfreepos(new Vector3(-0.528f, 0, 0)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(-0.1778, 0, 0);
                Ball[0].transform.position = new Vector3(-0.528f, 0, 0);
            }
            else if (checkfreepos(new Vector3(1.250f, -2.667f, 0)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.2667, 0);
                Ball[0].transform.position = new Vector3(1.250f, -2.667f, 0);
            }
            else if (checkfreepos(new Vector3(1.25f, -3.556f, 0)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.3556, 0);
                Ball[0].transform.position = new Vector3(1.25f, -3.556f, 0);
            }
            else if (checkfreepos(new Vector3(1.250f, -5.334f, 0)))
            {
                AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.5334, 0);
                Ball[0].transform.position = new Vector3(1.250f, -5.334f, 0);
            }
            AssemblyCSharp.myProgram.balls.ball[0].v = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            AssemblyCSharp.myProgram.balls.ball[0].w = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            BallShadow[0].SetActive(true);
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);

            // Clearing flag[0] lets playback draw the cue ball again.
            flag[0] = false;
            EightBallClientGamePlay.cueballpos = Ball[0].transform.position;
            ClientClickManager.corcueball3d = EightBallClientGamePlay.cueballpos;
            AssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, ClientClickManager.alpha);
        }

    }

    #endregion

    #region BONG

    /// <summary>
    /// set shadow của bóng.
    /// </summary>
    /// <param name="i"></param>
    /// <param name="ballstatpos"></param>
    public void setShadowPos(int i, Vector3 ballstatpos)
    {
        BallShadow[i].transform.position = changeZpos(ballstatpos);
    }
	
	/// <summary>
	/// Used at load; z of -1 matches changeZpos for any ball not at z 10.
	/// </summary>
	public static void setShadowInitPos(int i)
    {
        BallShadow[i].transform.position = new Vector3(Ball[i].transform.position.x, Ball[i].transform.position.y, -1);
    }
	
    /// <summary>
    /// Exact float compare: only a ball at z exactly 10 gets its shadow moved to z -100, and all
    /// others sit at -1.
    /// </summary>
    static public Vector3 changeZpos(Vector3 vecin)
    {
        return vecin.z == 10 ? new Vector3(vecin.x, vecin.y, -100) : new Vector3(vecin.x, vecin.y, -1);
    }
	
	/// <summary>
    /// Hàm ẩn hiện shadowball
    /// </summary>
    /// <param name="bl"></param>
    public static void setVisibleAllBallAndShadow(bool bl)
    {
        // Changes all 16 balls without touching flag, so playback still skips flagged ones.
        for (int i = 0; i < 16; i++)
        {
            BallShadow[i].SetActive(bl);
            Ball[i].GetComponent<Renderer>().enabled = bl;
        }
    }

    public void setInvisibleBallShadow(int i)
    {
        BallShadow[i].SetActive(false);
    }

    /// <summary>
    /// Only object balls 1 to 15 still in game count. A spot is taken if any of them is closer than
    /// 0.6858 in table space, the same value as the diameter field; a ball at exactly that distance
    /// leaves the spot free.
    /// </summary>
    public static bool checkfreepos(Vector3 vecin)
    {

        bool freepos = true;

        for (int i = 1; i < 16; i++)
        {
            if (AssemblyCSharp.myProgram.balls.ball[i].in_game != 0)
            {
                if (AssemblyCSharp.vmath.magnitude(AssemblyCSharp.vmath.getTableCorFromCore(AssemblyCSharp.myProgram.balls.ball[i].r), vecin) < 0.6858f)
                {
                    freepos = false;
                    break;
                }
            }
        }
        return freepos;
    }

    #endregion

    #region COMMUNICATE_CREATE_SERVER

    /// <summary>
    /// Runs only while no shot is pending, fired or marked by shotdeal. The core gets the converted
    /// position with zero speed and spin, while the scene object and its shadow get the raw values.
    /// </summary>
    public static void setposforcueball()
    {
		//set position for cueball before shot.
        if (!shoted && !shotdeal && !Stick.stickshot)
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.getCoreCorFromGame(EightBallClientGamePlay.cueballposxindouble, EightBallClientGamePlay.cueballposyindouble, EightBallClientGamePlay.cueballposzindouble);
            AssemblyCSharp.myProgram.balls.ball[0].v = AssemblyCSharp.vmath.vec_xyz(0,0,0);
            AssemblyCSharp.myProgram.balls.ball[0].w = AssemblyCSharp.vmath.vec_xyz(0,0,0);
            Ball[0].transform.position = new Vector3((float)EightBallClientGamePlay.cueballposxindouble, (float)EightBallClientGamePlay.cueballposyindouble, (float)EightBallClientGamePlay.cueballposzindouble);
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
			AssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, ClientClickManager.alpha);
        }
    }

    #endregion
}
