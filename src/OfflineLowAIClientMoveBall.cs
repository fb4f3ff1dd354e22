/*
 * Drives the on-screen side of an offline pool game against the computer, plus a stick shop panel.
 * Start finds sixteen ball and shadow objects. reStart copies ball positions from the shared
 * physics program myProgram and hides balls whose in_game is 0. Each Update handles, in order:
 * putting the cue ball back, moving it to a chosen spot, launching a shot when the stick reports
 * one, pending shop requests, the Escape menu, and replaying the newest physics log entry onto the
 * balls. Shop buttons and listener callbacks only raise boolean flags, and Update acts on at most
 * one of them per frame.
 */
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

/// <summary>
/// reStart registers this as the buystickgameplayListener of the session messenger, but only when
/// ShareNetWork.player is not null. The four listener methods at the end only record results for
/// Update to act on.
/// </summary>
public class OfflineLowAIClientMoveBall : MonoBehaviour,buystickgameplayListener
{
    /// <summary>
    /// Passed to initPointInCircle each time the cue ball is placed, together with the current
    /// magnitude, the cue ball's x and y, and the click manager's alpha.
    /// </summary>
    private const int MAX_ANGLE_DIVIDE = 1800;
    /// <summary>
    /// Table-space positions computed in reStart from the core coordinates; index i matches Ball[i]
    /// and BallShadow[i].
    /// </summary>
    private Vector3[] startpos = new Vector3[16];
    /// <summary>
    /// Static, so other scripts can reach the ball objects; every cue-ball step in Update works on
    /// index 0.
    /// </summary>
    public static GameObject[] Ball = new GameObject[16];
    public static GameObject[] BallShadow = new GameObject[16];
    /// <summary>
    /// True means ball i is off the table and not drawn. reStart sets it from in_game and Update
    /// sets it when the log reports ingame 0. Outside reStart, only index 0 is cleared again, by
    /// the respawn branch.
    /// </summary>
    private bool[] flag = new bool[16];
    private int anglecueballguide = 651;
    private float diameter = 0.6858f;
    private float magnitudemax = 200f;
    public GameObject sMenu;
    public GameObject sFrameMenu, pivotmenuon, pivotmenuoff, CameraNgui;
    public GameObject sDialog;
    public GameObject FrameStick, ButtonMusic;
    private String lines = string.Empty;
    /// <summary>
    /// Set by the listener callbacks and cleared by Update when it reacts to them.
    /// </summary>
    private bool ismuathanhcong, ismualoi, issudungthanhcong;
    private String messmuathanhcong, messmualoi;

    /// <summary>
    /// Index into ShareNetWork.arrStick of the stick chosen in callbuystick; Update reads it when
    /// building message 82.
    /// </summary>
    public static int numstick;
    /// <summary>
    /// Static request flags raised by callbuystick and consumed one per frame in Update.
    /// </summary>
    public static bool isdasudung, issudung, ismua;
    private bool ismenu;
    private ArrayList arrItemStick;
    public GameObject itemstick1, itemstick2, StickGrid;
    /// <summary>
    /// How far the replay has got, compared with OfflineLowAIPhysicCore.count in Update.
    /// </summary>
    private int drawcount;
    public static bool shoted, shotdeal;
    private Vector3 intersec1, intersec2;
    public static Vector3 pointnotfound, pointfound, pointdirdes, pointdirref, ballfound, pointsource;
    private bool end, isshowstick;
    public static bool init, setposforcueball, getballfromhole, isrestart;
    /// <summary>
    /// Holds Time.time from the moment a shot is launched.
    /// </summary>
    private float kiemtravelau;
    public static float dx, dy, dz, pw, hitx, hity, cuex, cuey;
    public GameObject sFrameMessage, stvMessage, sPivotOnMessage, sPivotOffMessage;
    /// <summary>
    /// Time.time of the last Update that ran to its end; Start sets -10 so the first rotation uses
    /// the fixed factor.
    /// </summary>
    private float lastupdatetime;

    // for volumn //////////////////////  
    public GameObject sStreem, sVolume, spivotvolumeon, spivotvolumeoff;

    //for buy sitick////////////////
    private int minstick, maxstick;
    /// <summary>
    /// Indexes into arrStick of the sticks in the upper and lower panel rows; minstick and maxstick
    /// above bound how far next and prev may go.
    /// </summary>
    private int nummaxstick, numminstick;
    /// <summary>
    /// Number of rows filled by the last panel build, from 0 to 2.
    /// </summary>
    private int t;
    /// <summary>
    /// Index of the stick in the lower row, or in the only row when one is shown; the next and prev
    /// guards compare it with maxstick and minstick.
    /// </summary>
    private int numstickshop;
    void Start()
    {
        // init stays false until reStart has placed every ball and sets it last.
        init = false;
        for (int i = 0; i < 16; i++)
        {
            // GameObject.Find returns null for a missing path, and reStart would then throw on
            // that entry, so Ball0 to Ball15 must all exist.
            Ball[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball" + i);
        }
        for (int i = 0; i < 16; i++)
        {
            BallShadow[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + i);
        }

        // Must run after both arrays are filled, since it enables renderers and moves shadows
        // through them.
        reStart();
        ismenu = false;
        lastupdatetime = -10;
    }

    /// <summary>
    /// Only raises the static isrestart flag; reStart clears it again.
    /// </summary>
    public static void setrestart()
    {
        isrestart = true;
    }

    /// <summary>
    /// Rebuilds the table from a fresh myProgram.Init(). Visible balls move to startpos with their
    /// shadows placed, while hidden ones lose renderer and shadow. Every shot flag is cleared and
    /// init is set last. The sound sprites are chosen from ShareNetWork.isMusic so they match what
    /// CallSound shows.
    /// </summary>
    private void reStart()
    {
        getballfromhole = false;
        isshowstick = false;
        arrItemStick = new ArrayList();
        if (ShareNetWork.player != null)
        {
            // getminmaxstick reads the player's shopstick, so it is skipped when nobody is logged
            // in; minstick and maxstick then keep their previous values (0 on a first run).
            getminmaxstick();
            ShareNetWork.session.itsMessenger.setBuyStickGamePlayListener(this);
        }
        // Init must come before the loops below, which read in_game and r from the balls it
        // prepares.
        OfflineLowAIAssemblyCSharp.myProgram.Init();
        for (int i = 0; i < 16; i++)
        {
            flag[i] = false;
        }
        // Starts at 1, so the cue ball is always drawn after a restart even if its in_game is 0.
        for (int i = 1; i < 16; i++)
        {
            if (OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
            {
                flag[i] = true;
            }
        }
        for (int i = 0; i < 16; i++)
        {
            // Computed for all sixteen balls, hidden ones included.
            startpos[i] = OfflineLowAIAssemblyCSharp.vmath.getTableCorFromCore(OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].r);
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
        setposforcueball = false;
        end = false;
        shoted = false;
        shotdeal = false;
        drawcount = 0;
        isrestart = false;
        init = true;
        if (!ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
        }
    }

    /// <summary>
    /// Slides the message frame to its on pivot over 1 s, holds it there 3 s, then slides it to its
    /// off pivot over 1 s; the label text must be set before starting it. Two calls close together
    /// run side by side on the same frame.
    /// </summary>
    IEnumerator CallMessage()
    {
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1.0f);
        yield return new WaitForSeconds(3);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1.0f);
    }

    /// <summary>
    /// Static fields outlive this component, so this clears the shot and placement flags before
    /// another game. The shop request flags and the shot values dx to cuey are not touched.
    /// </summary>
    public static void resetstaticvar()
    {
        shoted = shotdeal = isrestart = getballfromhole = setposforcueball = init = false;
    }

    void Update()
    {
        // Puts the cue ball back after it left the table. It marks the ball in game, then tries up
        // to six fixed spots in order and keeps the first one where checkfreepos finds no other
        // ball. Each table position is paired with its own core coordinate, e.g. table (1.25,
        // -2.667) with core (0, -0.2667). If no spot is free, core r stays at (10, 10, 0) and the
        // transform keeps its last position.
        if (getballfromhole)
        {
            //draw  cue ball
            Ball[0].GetComponent<Renderer>().enabled = true;
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].in_hole = 0;
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(10, 10, 0);
            if (checkfreepos(new Vector3(1.25f, 0.000f, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0);
                Ball[0].transform.position = new Vector3(1.25f, 0.000f, 0);
            }
            else if (checkfreepos(new Vector3(-1.417f, 0, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(-0.26669999957084656, 0, 0);
                Ball[0].transform.position = new Vector3(-1.417f, 0, 0);
            }
            else if (checkfreepos(new Vector3(-0.528f, 0, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(-0.1777999997138977, 0, 0);
                Ball[0].transform.position = new Vector3(-0.528f, 0, 0);
            }
            else if (checkfreepos(new Vector3(1.25f, -2.667f, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, -0.26669999957084656, 0);
                Ball[0].transform.position = new Vector3(1.25f, -2.667f, 0);
            }
            else if (checkfreepos(new Vector3(1.25f, -3.556f, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, -0.3555999994277954, 0);
                Ball[0].transform.position = new Vector3(1.25f, -3.556f, 0);
            }
            else if (checkfreepos(new Vector3(1.25f, -5.334f, 0)))
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, -0.5333999991416931, 0);
                Ball[0].transform.position = new Vector3(1.25f, -5.334f, 0);
            }

            // Velocity and spin are zeroed so the placed ball starts at rest.
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].v = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].w = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            BallShadow[0].SetActive(true);
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);

            // Clearing flag lets the replay loop draw the cue ball again.
            flag[0] = false;
            // The new position is published to the game play and click manager scripts, and the
            // aim points are rebuilt around it.
            OfflineLowAIEightBallClientGamePlay.cueballpos = Ball[0].transform.position;
            OfflineLowAIClientClickManager.corcueball3d = OfflineLowAIEightBallClientGamePlay.cueballpos;
            OfflineLowAIAssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineLowAIClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineLowAIClientClickManager.alpha);
            getballfromhole = false;
            OfflineLowAIClientClickManager.firstendshot = true;
        }

        // cueballpos is in game space; getCoreCorFromGame converts it for the core before the
        // visual ball and its shadow follow it. The flag is cleared so this runs once per request.
        if (setposforcueball)
        {
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.getCoreCorFromGame(OfflineLowAIEightBallClientGamePlay.cueballpos);
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].v = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].w = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            Ball[0].transform.position = OfflineLowAIEightBallClientGamePlay.cueballpos;
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
            setposforcueball = false;
            OfflineLowAIAssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineLowAIClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineLowAIClientClickManager.alpha);
        }

        // Runs once per shot, because shoted blocks another launch until the replay ends. The cue
        // ball's core position is written from cuex, cuey after resetballinformation and just
        // before PlayShot, so the shot starts there. count and drawcount go to 0 so the replay
        // waits for the first new log entry.
        if (OfflineLowAIStick.stickshot && !shoted)
        {
            kiemtravelau = Time.time;
            shotdeal = true;
            shoted = true;
            OfflineLowAIEightBallClientGamePlay.setparabeforeshot();
            OfflineLowAIEightBallClientGamePlay.needinvisiblecallhole = true;
            OfflineLowAIClientClickManager.cuestick.SetActive(false);
            OfflineLowAIAssemblyCSharp.myProgram.resetballinformation();
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].r = OfflineLowAIAssemblyCSharp.vmath.getCoreCorFromGame(new Vector3(cuex, cuey, 0f));
            // A cue ball marked out of play is put back in play before the shot is played.
            if (OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].in_game == 0)
            {
                OfflineLowAIAssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
            }
            OfflineLowAIAssemblyCSharp.myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
            OfflineLowAIPhysicCore.runflag = true;
            OfflineLowAIPhysicCore.balls_moving = 1;
            OfflineLowAIPhysicCore.count = 0;
            drawcount = 0;
            // stickshot is cleared here, so one stick release produces one shot.
            OfflineLowAIStick.stickshot = false;
            OfflineLowAIHitPoint.needreset = true;
        }

        // for buy stick
        if (ismua)
        {
            // Each shop branch returns early. That skips the menu key, the replay and the
            // lastupdatetime update for the frame, so the next frame's rotation scaling covers two
            // frames of time.
            ismua = false;
            // Message 82 with a leading byte 1 carries the stick id, money price and jewel price;
            // the issudung branch below sends byte 0 and only the id.
            Message message = new Message(82);
            myIO.writeByte(1, message);
            myIO.writeInt(ShareNetWork.arrStick[numstick].id, message);
            myIO.writeLong(ShareNetWork.arrStick[numstick].money, message);
            myIO.writeLong(ShareNetWork.arrStick[numstick].jewel, message);
            ShareNetWork.session.sendMessageTCP(message);
            return;
        }
        if (isdasudung)
        {
            // The chosen stick's shopstick entry already has 1 in its second field, so nothing is
            // sent and the panel just closes.
            isdasudung = false;
            CallCloseDialogStick();
            return;
        }
        if (issudung)
        {
            issudung = false;
            Message message = new Message(82);
            myIO.writeByte(0, message);
            myIO.writeInt(ShareNetWork.arrStick[numstick].id, message);
            ShareNetWork.session.sendMessageTCP(message);
            return;
        }
        if (ismualoi)
        {
            ismualoi = false;
            // The text stored by exceptionbuystick is shown through the sliding message frame.
            stvMessage.GetComponent<UILabel>().text = messmualoi;
            StartCoroutine(CallMessage());
            return;
        }
        if (ismuathanhcong)
        {
            // Both success cases rebuild the panel from the player's updated shopstick.
            ismuathanhcong = false;
            CallStickShop();
            return;
        }
        if (issudungthanhcong)
        {
            issudungthanhcong = false;
            CallStickShop();
            return;
        }


        // Escape toggles the menu like CallMenu, but it also flips sMenu's collider and leaves the
        // stick panel and batmes alone.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!ismenu)
            {
                ismenu = true;
                CameraNgui.GetComponent<BoxCollider>().enabled = true;
                sMenu.GetComponent<BoxCollider>().enabled = false;
                iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
            }
            else
            {
                ismenu = false;
                sMenu.GetComponent<BoxCollider>().enabled = true;
                CameraNgui.GetComponent<BoxCollider>().enabled = false;
                iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
            }
        }
        // Only the newest log entry, balllog[count - 1], is applied each frame. Entries logged
        // between two frames are skipped.
        if (shoted && OfflineLowAIPhysicCore.count > 0)
        {
            if (drawcount < OfflineLowAIPhysicCore.count)
            {
                for (int i = 0; i < 16; ++i)
                {
                    // Flagged balls are skipped. A ball whose entry reports ingame 0 is flagged
                    // and hidden once, and not drawn again for the rest of the shot.
                    if (flag[i] == false)
                    {
                        if (OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ingame[i] != (int)0)
                        {
                            Ball[i].transform.position = OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatpos[i];
                            setShadowPos(i, OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatpos[i]);
                            // The logged rotation is scaled by the time since the last Update:
                            // 0.01685 s gives a factor of 1.3, and 0.0337 s gives 2.6. While
                            // lastupdatetime is still -10 from Start, the fixed 1.35 is used
                            // instead.
                            if (lastupdatetime > (float).001)
                            {
                                Ball[i].transform.Rotate(-OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].x * (1.3f * (Time.time - lastupdatetime) / (float).01685), -OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].y * (1.3f * (Time.time - lastupdatetime) / (float).01685), -OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].z * (1.3f * (Time.time - lastupdatetime) / (float).01685), Space.World);
                            }
                            else
                            {
                                Ball[i].transform.Rotate(-OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].x * 1.35f, -OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].y * 1.35f, -OfflineLowAIPhysicCore.balllog[OfflineLowAIPhysicCore.count - 1].ballstatrotate[i].z * 1.35f, Space.World);
                            }
                        }
                        else
                        {
                            flag[i] = true;
                            Ball[i].GetComponent<Renderer>().enabled = false;
                            setInvisibleBallShadow(i);
                        }
                    }
                }
                // An entry is applied twice before the shot can end. Example: count 5 and
                // drawcount 0 give drawcount 4; if count is still 5 next frame the same entry is
                // applied again and drawcount becomes 5, after which the branch below can run.
                if (drawcount == OfflineLowAIPhysicCore.count - 1)
                {
                    drawcount = OfflineLowAIPhysicCore.count;
                }
                else
                {
                    drawcount = OfflineLowAIPhysicCore.count - 1;
                }
            }
            else if (!OfflineLowAIPhysicCore.runflag)
            {
                // The shot ends only when every logged entry has been drawn and the physics has
                // cleared runflag. count becomes -1 so the count > 0 guard stops the replay, and
                // myProgram's outcome fields go to setparaaftershot.
                end = true;
                setposforcueball = false;
                shoted = false;

                OfflineLowAIPhysicCore.count = -1;
                drawcount = 0;
                OfflineLowAIEightBallClientGamePlay.setparaaftershot(OfflineLowAIAssemblyCSharp.myProgram.ballfirsttouch, OfflineLowAIAssemblyCSharp.myProgram.ballfirstcontactinwall,
                       OfflineLowAIAssemblyCSharp.myProgram.newballinhole, OfflineLowAIAssemblyCSharp.myProgram.ball0inhole, OfflineLowAIAssemblyCSharp.myProgram.numberballinhole,
                       OfflineLowAIAssemblyCSharp.myProgram.ball8inhole, OfflineLowAIAssemblyCSharp.myProgram.bih, OfflineLowAIAssemblyCSharp.myProgram.numberballinwall,
                       OfflineLowAIAssemblyCSharp.myProgram.smallballinwall, OfflineLowAIAssemblyCSharp.myProgram.bigballinwall, OfflineLowAIAssemblyCSharp.myProgram.holeball8in,
                       OfflineLowAIAssemblyCSharp.myProgram.numberballouttable, OfflineLowAIAssemblyCSharp.myProgram.bot);

            }
        }

        // Reached only when no shop branch returned early this frame.
        lastupdatetime = Time.time;
    }

    /// <summary>
    /// Zeroes velocity and spin of all sixteen core balls and leaves their positions as they are.
    /// </summary>
    void stopcore()
    {
        for (int i = 0; i < 16; i++)
        {
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].v = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].w = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(0, 0, 0);
        }
    }

    /// <summary>
    /// resetb runs first, then core positions are overwritten from posx and posy with z 0; both
    /// arrays need at least 16 elements. This overload leaves in_game as resetb set it.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy)
    {
        OfflineLowAIAssemblyCSharp.myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(posx[i], posy[i], 0f);
        }
    }

    /// <summary>
    /// Same as the overload above, but also copies in_game from ingame, which needs 16 entries too.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy, int[] ingame)
    {
        OfflineLowAIAssemblyCSharp.myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].r = OfflineLowAIAssemblyCSharp.vmath.vec_xyz(posx[i], posy[i], 0f);
            OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].in_game = ingame[i];
        }
    }

    /// <summary>
    /// Goes through changeZpos, so a logged position with z 10 puts the shadow at z -100.
    /// </summary>
    public void setShadowPos(int i, Vector3 ballstatpos)
    {
        BallShadow[i].transform.position = changeZpos(ballstatpos);
    }

    /// <summary>
    /// Places the shadow under the ball at z -1, the same depth changeZpos gives any position not
    /// at z 10.
    /// </summary>
    public static void setShadowInitPos(int i)
    {
        BallShadow[i].transform.position = new Vector3(Ball[i].transform.position.x, Ball[i].transform.position.y, -1f);
    }

    /// <summary>
    /// Maps a ball position to its shadow position: z 10 becomes -100 and any other z becomes -1.
    /// Example: (0.5, 1, 10) gives (0.5, 1, -100), and (0.5, 1, 0) gives (0.5, 1, -1).
    /// </summary>
    public static Vector3 changeZpos(Vector3 vecin)
    {
        if (vecin.z == 10f)
        {
            return new Vector3(vecin.x, vecin.y, -100);
        }
        else
        {
            return new Vector3(vecin.x, vecin.y, -1);
        }
    }

    /// <summary>
    /// Switches shadows and renderers of all balls together. flag is untouched, so the replay still
    /// uses flag to decide which balls it moves.
    /// </summary>
    public static void setVisibleAllBallAndShadow(bool bl)
    {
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
    /// Returns false as soon as any in-game ball from 1 to 15 lies closer to vecin than 0.6858 (the
    /// diameter field's value) in table space. The cue ball is never checked. Example: a ball at
    /// (1.25, 0.5) is 0.5 from (1.25, 0), so that spot is rejected.
    /// </summary>
    public bool checkfreepos(Vector3 vecin)
    {
        bool bl = true;
        for (int i = 1; i < 16; i++)
        {
            if (OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].in_game != 0 && OfflineLowAIAssemblyCSharp.vmath.magnitude(OfflineLowAIAssemblyCSharp.vmath.getTableCorFromCore(OfflineLowAIAssemblyCSharp.myProgram.balls.ball[i].r), vecin) < 0.6858f)
            {
                bl = false;
                break;
            }
        }
        return bl;
    }

    /// <summary>
    /// Opening the menu also closes the stick panel, destroying its items, and sets batmes false; a
    /// second call closes the menu through CallCloseMenu.
    /// </summary>
    public void CallMenu()
    {
        if (!ismenu)
        {
            ismenu = true;
            isshowstick = false;
            OfflineLowAIEightBallClientGamePlay.batmes = false;
            for (int i = 0; i < arrItemStick.Count; i++)
            {
                Destroy(arrItemStick[i] as GameObject);
            }
            arrItemStick.Clear();
            FrameStick.SetActive(false);

            CameraNgui.GetComponent<BoxCollider>().enabled = true;
            iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
        }
        else
        {
            CallCloseMenu();
        }
    }

    /// <summary>
    /// Does nothing unless the menu is open. Closing sets batmes back to true and slides the frame
    /// off in 0.6 s.
    /// </summary>
    public void CallCloseMenu()
    {
        if (ismenu)
        {
            ismenu = false;
            OfflineLowAIEightBallClientGamePlay.batmes = true;
            CameraNgui.GetComponent<BoxCollider>().enabled = false;
            iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
        }
    }

    /// <summary>
    /// Closes the menu, then shows sDialog with the menu and camera colliders off and batmes false;
    /// CallCloseDiaog reverses these.
    /// </summary>
    public void CallBack()
    {
        CallCloseMenu();
        sMenu.GetComponent<BoxCollider>().enabled = false;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        OfflineLowAIEightBallClientGamePlay.batmes = false;
        sDialog.SetActive(true);
    }

    /// <summary>
    /// Toggles ShareNetWork.isMusic and stores it under the settingmusic key as 1 or 0 text. The
    /// sprites set match those reStart picks from the same flag.
    /// </summary>
    public void CallSound()
    {
        if (ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
            PlayerPrefs.SetString("settingmusic", "0");
            ShareNetWork.isMusic = false;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
            PlayerPrefs.SetString("settingmusic", "1");
            ShareNetWork.isMusic = true;
        }
	}

    /// <summary>
    /// Ignored once the game is finished; otherwise closes the dialog and records Time.time in
    /// quittime for the game play script.
    /// </summary>
    public void CallQuit()
    {
        if (OfflineLowAIEightBallClientGamePlay.isfinished) return;
        CallCloseDiaog();
        OfflineLowAIEightBallClientGamePlay.quittime = Time.time;
    }

    public void CallCloseDiaog()
    {
        sMenu.GetComponent<BoxCollider>().enabled = true;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        OfflineLowAIEightBallClientGamePlay.batmes = true;
        sDialog.SetActive(false);
    }

    /// <summary>
    /// Without a logged-in player only a message is shown. Otherwise it toggles the stick panel,
    /// and opening it closes the menu and fills the panel through CallStickShop.
    /// </summary>
    public void CallSelectStick()
    {
        if (ShareNetWork.player == null)
        {
            stvMessage.GetComponent<UILabel>().text = VN.banphaidangnhap;
            StartCoroutine(CallMessage());
        }
        else
        {
            if (isshowstick)
            {
                CallCloseDialogStick();
            }
            else
            {
                isshowstick = true;
                FrameStick.SetActive(true);
                CallCloseMenu();
                CallStickShop();
            }
        }
    }

    /// <summary>
    /// Destroys every row instance the panel created, hides the frame and sets batmes back to true.
    /// </summary>
    private void CallCloseDialogStick()
    {
        isshowstick = false;
        OfflineLowAIEightBallClientGamePlay.batmes = true;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        FrameStick.SetActive(false);
    }

    /// <summary>
    /// Finds the first and last arrStick indexes whose level the player meets and whose id appears
    /// in shopstick. shopstick is split on ':' into entries, and each entry's first '&amp;' field
    /// is read as an Int16 id. Example: with entries 3&amp;1:7&amp;0 and sticks of ids 3 and 7 at
    /// indexes 2 and 5, minstick is 2 and maxstick is 5. A field that fails to convert ends the
    /// scan for that stick in the empty catch.
    /// </summary>
    private void getminmaxstick()
    {
        if (ShareNetWork.arrStick == null) return;
        bool found = false;
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
            {
                try
                {
                    for (int j = 0; j < ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                    {
                        if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                        {
                            if (!found)
                            {
                                minstick = i;
                                found = true;
                            }
                            maxstick = i;
                        }
                    }
                }
                catch (Exception)
                {
                    ;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the panel with up to two sticks after nummaxstick that the player's level allows
    /// and whose id is in shopstick. Row 0 sets numminstick, row 1 sets nummaxstick, and
    /// numstickshop ends on the last one shown. If only one stick is found, nummaxstick keeps its
    /// old value.
    /// </summary>
    private void callNext()
    {
        OfflineLowAIEightBallClientGamePlay.batmes = false;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        t = 0;
        for (int i = nummaxstick + 1; i < ShareNetWork.arrStick.Count; i++)
        {

            if (t < 2)
            {
                if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
                {
                    try
                    {
                        for (int j = 0; j < ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                        {
                            if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                            {
                                // A second '&' field equal to 1 passes sd true to initbuystick,
                                // which picks the other buy sprite.
                                if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1]) == 1)
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        initbuystick(i, true, itemstick1, t);
                                    }
                                    else
                                    {
                                        nummaxstick = i;
                                        initbuystick(i, true, itemstick2, t);
                                    }
                                    numstickshop = i;
                                    t++;
                                }
                                else
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        initbuystick(i, false, itemstick1, t);
                                    }
                                    else
                                    {
                                        nummaxstick = i;
                                        initbuystick(i, false, itemstick2, t);
                                    }
                                    numstickshop = i;
                                    t++;
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }
            }
            else
            {
                // Stops scanning once two rows are filled.
                break;
            }
        }
    }

    /// <summary>
    /// With two rows shown, the lower button uses numminstick, the stick in row 0. With one row it uses
    /// numstickshop.
    /// </summary>
    public void CallBuyStickSmall()
    {
        int i = numstickshop;
        if (t > 1)
        {
            i = numminstick;
        }
        callbuystick(i);
    }

    /// <summary>
    /// Always uses numstickshop, which is the stick in the lower row, or in the only row when one
    /// is shown.
    /// </summary>
    public void CallBuyStickHigh()
    {
        int i = numstickshop;
        callbuystick(i);
    }

    /// <summary>
    /// Sets numstick and raises a request for the next Update. isdasudung is raised when the
    /// stick's shopstick entry has 1 in its second field, and issudung when the entry has any other
    /// value. ismua is raised when no entry matched. A stick above the player's level raises
    /// nothing.
    /// </summary>
    private void callbuystick(int i)
    {
        if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
        {
            bool bl = false;
            numstick = i;
            try
            {
                for (int j = 0; j < ShareNetWork.player.shopstick.Split(new Char[] { ':' }).Length; j++)
                {
                    if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new Char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                    {
                        if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1]) == 1)
                        {
                            isdasudung = true;
                            bl = true;
                        }
                        else
                        {
                            issudung = true;
                            bl = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
            if (bl == false)
            {
                ismua = true;
            }
        }
    }

    /// <summary>
    /// Walks down from numminstick - 1 and fills the lower row first, so indexes still rise from
    /// top to bottom. Example: numminstick 4 with entries for indexes 3 and 1 puts 3 in the lower
    /// row (min = max = 3), then 1 in the upper row (min = 1); numstickshop becomes 3.
    /// </summary>
    private void callPrev()
    {
        OfflineLowAIEightBallClientGamePlay.batmes = false;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        t = 0;
        for (int i = numminstick - 1; i >= 0; i--)
        {

            if (t < 2)
            {
                if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
                {
                    try
                    {
                        for (int j = 0; j < ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                        {
                            if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                            {
                                if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1]) == 1)
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        nummaxstick = i;
                                        initbuystick(i, true, itemstick1, 1);
                                    }
                                    else
                                    {
                                        initbuystick(i, true, itemstick2, 0);
                                        numminstick = i;
                                    }
                                    numstickshop = nummaxstick;
                                    t++;
                                }
                                else
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        nummaxstick = i;
                                        initbuystick(i, false, itemstick1, 1);
                                    }
                                    else
                                    {
                                        initbuystick(i, false, itemstick2, 0);
                                        numminstick = i;
                                    }
                                    numstickshop = nummaxstick;
                                    t++;
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Only moves forward while the shown stick is below maxstick from getminmaxstick.
    /// </summary>
    public void CallNextStickShop()
    {
        if (numstickshop < maxstick)
        {
            callNext();
        }
    }

    /// <summary>
    /// Only moves back while the shown stick is above minstick from getminmaxstick.
    /// </summary>
    public void CallPrevStickShop()
    {
        if (numstickshop > minstick)
        {
            callPrev();
        }
    }

    /// <summary>
    /// Rebuilds the panel from the start of arrStick with the first two sticks the level allows and
    /// shopstick lists. There is no break after two rows; later sticks are visited but skipped by
    /// the t &lt; 2 test. numstickshop is reset to 0 first, so it stays 0 when nothing matches.
    /// </summary>
    private void CallStickShop()
    {
        OfflineLowAIEightBallClientGamePlay.batmes = false;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        t = 0;
        numstickshop = 0;

        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {

            if (t < 2)
            {
                if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
                {
                    try
                    {
                        for (int j = 0; j < ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                        {
                            if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                            {
                                if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1]) == 1)
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        initbuystick(i, true, itemstick1, t);
                                    }
                                    else
                                    {
                                        nummaxstick = i;
                                        initbuystick(i, true, itemstick2, t);
                                    }
                                    numstickshop = i;
                                    t++;
                                }
                                else
                                {
                                    if (t == 0)
                                    {
                                        numminstick = i;
                                        initbuystick(i, false, itemstick1, t);

                                    }
                                    else
                                    {
                                        nummaxstick = i;
                                        initbuystick(i, false, itemstick2, t);
                                    }
                                    numstickshop = i;
                                    t++;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Clones a row template under StickGrid at unit scale. Row position 0 goes to y -123 and any
    /// other value to y -215. The clone is added to arrItemStick so the panel builders can destroy
    /// it later. The parameter t hides the field t.
    /// </summary>
    private void initbuystick(int i, bool sd, GameObject itemstick, int t)
    {
        GameObject itemstick3 = (GameObject)GameObject.Instantiate(itemstick);
        itemstick3.transform.parent = StickGrid.transform;
        itemstick3.transform.localScale = new Vector3(1f, 1f, 1f);
        if (t == 0)
        {
            itemstick3.transform.localPosition = new Vector3(0, -123f, 0);
        }
        else
        {
            itemstick3.transform.localPosition = new Vector3(0, -215f, 0);
        }
        arrItemStick.Add(itemstick3);
        itemstick3.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.arrStick[i].name;
        // Money is shown when positive; otherwise the jewel price is shown with a different chip
        // sprite; with neither, the chip is hidden and the text left empty.
        if (ShareNetWork.arrStick[i].money > 0)
        {
            itemstick3.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[i].money;
        }
        else if (ShareNetWork.arrStick[i].jewel > 0)
        {
            itemstick3.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
            itemstick3.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[i].jewel;
        }
        else
        {
            itemstick3.transform.Find("schip").gameObject.SetActive(false);
            itemstick3.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "";
        }
        // Lights children ssucmanh1 up to the stick's sucmanh count, and likewise for sduongdan
        // and sdoxoay. The template needs a child for each number reached, or Find returns null
        // and the call throws.
        for (int j = 0; j < ShareNetWork.arrStick[i].sucmanh; j++)
        {
            itemstick3.transform.Find("ssucmanh" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        for (int j = 0; j < ShareNetWork.arrStick[i].duongdan; j++)
        {
            itemstick3.transform.Find("sduongdan" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        for (int j = 0; j < ShareNetWork.arrStick[i].doxoay; j++)
        {
            itemstick3.transform.Find("sdoxoay" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        itemstick3.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName = ShareNetWork.arrStick[i].image;
        GameObject sbuy = itemstick3.transform.Find("sbuy").gameObject;
        // The buy button is renamed with the stick index, e.g. buy3 for index 3.
        sbuy.name = "buy" + i;
        if (sd)
        {
            sbuy.GetComponent<UISprite>().spriteName = "dung";
        }
        else
        {
            sbuy.GetComponent<UISprite>().spriteName = "sd";
        }
    }

    // tra loi ket qua mua va su dung stick
    public virtual void donebuystick(string nick, int idstick, long money, string shopstick, string mess)
    {
        // Deducts the money price, stores the new shopstick and stick id on the player and on its
        // table seat, and raises ismuathanhcong so the next Update rebuilds the panel.
        ismuathanhcong = true;
        ShareNetWork.player.moneys -= money;
        ShareNetWork.player.shopstick = shopstick;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.table.you.idstick = idstick;
        messmuathanhcong = mess;
        OfflineLowAIEightBallClientGamePlay.isdoistick = true;
    }

    public virtual void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess)
    {
        // Same as donebuystick, except that jewels are deducted instead of money.
        ismuathanhcong = true;
        ShareNetWork.player.jewel -= jewel;
        ShareNetWork.player.shopstick = shopstick;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.table.you.idstick = idstick;
        messmuathanhcong = mess;

        OfflineLowAIEightBallClientGamePlay.isdoistick = true;
    }

    public virtual void exceptionbuystick(string mess)
    {
        // Stores the text for Update to show through CallMessage.
        ismualoi = true;
        messmualoi = mess;
    }

    public virtual void doneusingstick(string nick, int idstick, string shopstick)
    {
        // Updates the player's stick id and shopstick, but not the table seat's idstick, and
        // raises issudungthanhcong so the panel is rebuilt.
        issudungthanhcong = true;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.shopstick = shopstick;
        OfflineLowAIEightBallClientGamePlay.isdoistick = true;
    }
}
