/*
 * Runs one shot on a pool table and replays it on screen. Start finds the 16 ball objects and
 * their shadows, and reStart lays out the table. When the stick fires, Update passes the static
 * aim values to myProgram.PlayShot. After that, each frame advances the physics by one 0.0125
 * step, stores a snapshot in ballstate, and copies the oldest unplayed snapshot onto the Unity
 * objects. When the replay catches up, the cue ball and ball 8 are put back if ball 8 was not
 * pocketed; otherwise a success dialog is shown. The same component also handles the menu, the
 * login-gated stick list built from ShareNetWork data, and the buy/use callbacks of
 * buystickgameplayListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using OfflineHelpAssemblyCSharp;
using UnityPluginForWindowsPhone;
public class OfflineHelpClientMoveBall : MonoBehaviour,buystickgameplayListener
{

    const int MAX_ANGLE_DIVIDE = 1800;
    /// <summary>
    /// One snapshot per physics step of the current shot, so at most 1000 steps can be recorded;
    /// Update stops the physics when count reaches 999.
    /// </summary>
    OfflineHelpAssemblyCSharp.BallStatLog[] ballstate = new OfflineHelpAssemblyCSharp.BallStatLog[1000];

    public GameObject sMenu;
    public GameObject sFrameMenu;
    public GameObject pivotmenuon;
    public GameObject pivotmenuoff;
    public GameObject CameraNgui;
    public GameObject sDialog;
    public GameObject FrameStick;
    public GameObject dialogdanhbongthanhcong;

    /// <summary>
    /// Set by the purchase and use callbacks at the end of the class.
    /// </summary>
    private bool ismuathanhcong, ismualoi, issudungthanhcong;
    private string messmuathanhcong, messmualoi;
    public static int numstick;
    public static bool isdasudung, issudung, ismua;
    private bool ismenu;
    private ArrayList arrItemStick;

    public GameObject itemstick;
    public GameObject GridStick;

    int anglecueballguide = 651;
    /// <summary>
    /// 1 while proceed_dt reports motion, 0 once the balls stop or the step cap is hit.
    /// </summary>
    int balls_moving;
    /// <summary>
    /// count is the number of snapshots recorded for this shot, and drawcount is how many have been
    /// replayed; drawcount never passes count.
    /// </summary>
    int count;
    int drawcount;
    /// <summary>
    /// True from the moment the stick fires until the replay has shown every snapshot; this guard
    /// keeps a second shot from starting mid-replay.
    /// </summary>
    public static bool shoted;
    public static bool shotdeal;
    int drawcycle;
    /// <summary>
    /// phase2 enables physics stepping and is cleared once balls_moving is 0; phase1 is set false
    /// at every shot, so the replay block always runs.
    /// </summary>
    bool phase1, phase2;
    Vector3 intersec1, intersec2;

    /// <summary>
    /// Minimum centre distance, in table coordinates, that checkfreepos accepts between a point and
    /// an in-game object ball.
    /// </summary>
    float diameter = 0.6858f;
    float magnitudemax = 200f;
    public static Vector3 pointnotfound;
    public static Vector3 pointfound;
    public static Vector3 pointdirdes;
    public static Vector3 pointdirref;
    public static Vector3 ballfound;
    public static Vector3 pointsource;

    bool end = false;
    bool isshowstick = false;
    public static bool init;
    public static bool setposforcueball;
    public static bool getballfromhole;
    public static bool isrestart;


    string lines = string.Empty;
    float kiemtravelau;

    /// <summary>
    /// Shot parameters written elsewhere and read only when the stick fires; cuex and cuey give the
    /// cue ball's game-space position, which getCoreCorFromGame converts to core coordinates.
    /// </summary>
    public static float dx, dy, dz, pw, hitx, hity, cuex, cuey;

    /// <summary>
    /// Indexed by ball number 0 to 15, where 0 is the cue ball; a true flag means the ball is
    /// hidden and skipped during replay.
    /// </summary>
    public static GameObject[] Ball = new GameObject[16];
    public static GameObject[] BallShadow = new GameObject[16];
    public static Vector3[] startpos = new Vector3[16];
    public static bool[] flag = new bool[16];



    public GameObject sFrameMessage, stvMessage,sPivotOnMessage,sPivotOffMessage;
    void Start()
    {
        // Kept false while the scene is being wired; reStart sets it true as its final step.
        init = false;
        for (int i = 0; i < 16; i++)
        {
            Ball[i] = GameObject.Find("/PelroDexObjectsForPlay/Balls/Ball" + i);
        }

        for (int i = 0; i < 16; i++)
        {
            BallShadow[i] = GameObject.Find("/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + i);
        }
        // Must run after both lookups, because reStart indexes Ball and BallShadow.
        reStart();
        ismenu=false;
    }
    public static void setrestart()
    {
        isrestart = true;
    }
    /// <summary>
    /// Rebuilds the core simulation and the visual table: the cue ball is placed, object balls are
    /// marked out of play, start positions are cached, visibility is set, and the snapshot buffer
    /// and shot counters are reset.
    /// </summary>
    void reStart()
    {
        getballfromhole = false;
        isshowstick = false;
        arrItemStick = new ArrayList();
        OfflineHelpAssemblyCSharp.myProgram.Init();
        balls_moving = 0;

        for (int i = 0; i < 16; i++)
        {
            flag[i] = false;
        }

        // Core coordinates of the cue ball's start spot; Update puts it back here after a shot in
        // which ball 8 is not pocketed.
        OfflineHelpAssemblyCSharp.myProgram.balls.ball[0].r.x = 0;
        OfflineHelpAssemblyCSharp.myProgram.balls.ball[0].r.y = -0.7f;

        for (int i = 1; i < 16; i++)
        {
            // Both branches set in_game to 0. Ball 8 also gets a fixed spot, which is used later
            // when it is restored.
            if (i != 8)
            {
             
                OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].in_game = 0;
            }
            else
            {
                OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].in_game = 0;
                OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].r.x = -0.52f;
                OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].r.y = 1.055f;
            }
        }

        // Every object ball now has in_game 0, so this loop flags all of balls 1 to 15 and leaves
        // only the cue ball visible.
        for (int i = 1; i < 16; i++)
        {
            if (OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
            {
                flag[i] = true;
            }
        }
      
        for (int i = 0; i < 16; i++)
        {
            // Computed for hidden balls too, so startpos[8] holds ball 8's spot for the restore
            // after a missed shot.
            startpos[i] = vmath.getTableCorFromCore(OfflineHelpAssemblyCSharp.myProgram.balls.ball[i].r);
            if (!flag[i])
            {
                Ball[i].GetComponent<Renderer>().enabled = true;
                // Shadows are switched on only when numhelp is not -1; the ball renderer is
                // enabled either way.
                if (OfflineHelpControl.numhelp != -1)
                {
                    BallShadow[i].SetActive(true);
                }
                Ball[i].transform.position = startpos[i];
                setShadowInitPos(i);
            }
            else
            {
                Ball[i].GetComponent<Renderer>().enabled = false;
                setInvisibleBallShadow(i);
            }
        }

        // Fresh snapshot objects for every reset, so nothing is left over from an earlier shot.
        for (int i = 0; i < ballstate.Length; i++)
        {
            ballstate[i] = new OfflineHelpAssemblyCSharp.BallStatLog();
        }
        setposforcueball = false;


        drawcycle = 0;
        end = false;
        shoted = false;
        shotdeal = false;
        count = 0;
        drawcount = 0;
        isrestart = false;
        init = true;
    }

    /// <summary>
    /// Slides the message frame in over one second, holds it for three seconds, then slides it out.
    /// </summary>
    IEnumerator CallMessage()
    {
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1f);
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1f);
    }

    /// <summary>
    /// Static fields outlive this component, so this clears the shot and restart flags that a new
    /// instance would otherwise inherit.
    /// </summary>
    public static void resetstaticvar()
    {
        shoted=shotdeal= false;
        bool init2 = false;
        isrestart = init2;
        getballfromhole=init2;
        setposforcueball=init2;
        init = init2;
    }

    void Update()
    {
        // Fires once per stick shot: shoted blocks re-entry, and stickshot is cleared further down
        // in this block.
        if (!shoted && OfflineHelpStick.stickshot)
        {

            OfflineHelpClientClickManager.isneedhientextdadanhbong = true;
            kiemtravelau = Time.time;
            shotdeal = true;
            shoted = true;
            OfflineHelpEightBallClientGamePlay.setparabeforeshot();
            OfflineHelpEightBallClientGamePlay.needinvisiblecallhole = true;
            OfflineHelpClientClickManager.cuestick.SetActive(false);
          
            // Ball information is reset before the cue ball is placed at the aimed position, and
            // the cue ball is brought back into play if it was out.
            OfflineHelpAssemblyCSharp.myProgram.resetballinformation();
            OfflineHelpAssemblyCSharp.myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(new Vector3(cuex, cuey, 0));
            if (OfflineHelpAssemblyCSharp.myProgram.balls.ball[0].in_game == 0)
            {
                OfflineHelpAssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
            }
            // balls_moving and phase2 are set in the same frame, so the physics block below takes
            // its first step immediately.
            OfflineHelpAssemblyCSharp.myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
            balls_moving = 1;

            count = 0;
            drawcount = 0;
            phase1 = false;
            phase2 = true;
            drawcycle = 1;
            OfflineHelpControl.isneeddisabletroll = true;
            OfflineHelpStick.stickshot = false;
            OfflineHelpClientClickManager.firstendshot = true;
            OfflineHelpEightBallClientGamePlay.iswaitingaftershot = true;

            
        }
        // Mirrors CallMenu and CallCloseMenu. While the menu is open, the camera collider takes
        // input and the menu button's collider is off.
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

        if (balls_moving == 1 && phase2)
        {

            // Advances the simulation by one fixed step per frame; it returns 1 while any ball is
            // still moving.
            balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, 0.0125f);
            // Step cap: after 999 recorded steps, all velocities are zeroed and recording stops,
            // so writes never reach index 1000.
            if (count == 999)
            {
                stopcore();
                balls_moving = 0;

            }
            if (balls_moving == 1)
            {
                for (int i = 0; i < 16; i++)
                {
                    // Stores position, spin, in_hole and in_game for all 16 balls at this step.
                    ballstate[count].registerPosLog(i, myProgram.balls.ball[i].r);
                    ballstate[count].registerRotateLog(i, myProgram.balls.ball[i].w);
                    ballstate[count].registerInhole(i, myProgram.balls.ball[i].in_hole);
                    ballstate[count].registerIngame(i, myProgram.balls.ball[i].in_game);
                }
                count++;
            }
        }

        // Replays one snapshot per frame. Recording runs earlier in the same Update, so drawcount
        // equals count only after the physics has stopped. For example, if proceed_dt returns 0 on
        // its very first step, count stays 0 and the shot ends at once.
        if (phase1 == false)
        {
            if (shoted)
            {
                if (drawcount < count)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        if (flag[i] == false)
                        {
                            if (ballstate[drawcount].ingame[i] != 0)
                            {
                                Ball[i].transform.position = ballstate[drawcount].ballstatpos[i];
                                setShadowPos(i);
                                // Applies the negated recorded spin as a per-frame rotation, so
                                // the turn accumulates over the replay.
                                Ball[i].transform.Rotate(-ballstate[drawcount].ballstatrotate[i].x * 1, -ballstate[drawcount].ballstatrotate[i].y * 1, -ballstate[drawcount].ballstatrotate[i].z * 1, Space.Self);
                            }
                            else
                            {
                                // A ball leaving play is hidden once and flagged, so later
                                // snapshots no longer move it.
                                flag[i] = true;
                                Ball[i].GetComponent<Renderer>().enabled = false;
                                setInvisibleBallShadow(i);
                            }
                        }
                    }

                    drawcount++;
                }
                else
                {
                    end = true;
                    shoted = false;

                    // Missed shot: the cue ball and ball 8 go back to their reStart spots in both
                    // the core and the scene. Pocketed: the success dialog appears and the cue
                    // ball object is deactivated.
                    if (!myProgram.ball8inhole)
                    {
                        myProgram.balls.ball[8].in_game = 1;
                        myProgram.balls.ball[8].in_hole =0;
                        myProgram.balls.ball[0].in_game = 1;
                        myProgram.balls.ball[0].in_hole = 0;
                        myProgram.balls.ball[8].r.x = -0.52f;
                        myProgram.balls.ball[8].r.y = 1.055f;                   
                        myProgram.balls.ball[0].r.x = 0f;
                        myProgram.balls.ball[0].r.y = -0.7f;
                        flag[0] = flag[8] = false;
                        Ball[0].GetComponent<Renderer>().enabled = true;
                        BallShadow[0].SetActive(true);
                        Ball[0].transform.position = startpos[0];
                        setShadowInitPos(0);
                        Ball[8].GetComponent<Renderer>().enabled = true;
                        BallShadow[8].SetActive(true);
                        Ball[8].transform.position = startpos[8];
                        setShadowInitPos(8);
                        // The stick is raised only if it is down or still moving down.
                        if (OfflineHelpStick.isindown||OfflineHelpStick.ismovedown)
                        {
                            OfflineHelpStick.ismovedown = false;
                            OfflineHelpStick.moveupstick();
                        }
                        OfflineHelpControl.isreset = true;
                        OfflineHelpEightBallClientGamePlay.iswaitingaftershot = false;
                    }
                    else
                    {
                        dialogdanhbongthanhcong.SetActive(true);
                        Ball[0].SetActive(false);
                        BallShadow[0].SetActive(false);
                    }
                }
            }
        }

        // Stops stepping after the balls stop, until the next shot sets phase2 again.
        if (balls_moving == 0 && phase2)
        {
            phase2 = false;
        }
    }

    /// <summary>
    /// Zeroes linear velocity (v) and spin (w) for every ball, so the core treats the table as at
    /// rest.
    /// </summary>
    private void stopcore()
    {
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].v = vmath.vec_xyz(0, 0, 0);
            myProgram.balls.ball[i].w = vmath.vec_xyz(0, 0, 0);
        }
    }

    /// <summary>
    /// Needs posx and posy with at least 16 entries each; resetb runs before the positions are
    /// written.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy)
    {
        myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0);
        }
    }
    /// <summary>
    /// Same as the overload above, but also sets each ball's in_game from ingame, which needs at
    /// least 16 entries.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy,int[] ingame)
    {
        myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0);
            myProgram.balls.ball[i].in_game = ingame[i];
        }
    }

    /// <summary>
    /// Reads the snapshot at drawcount, so it is only meaningful during replay, before drawcount is
    /// incremented.
    /// </summary>
    public void setShadowPos(int i)
    {
        BallShadow[i].transform.position = changeZpos(ballstate[drawcount].ballstatpos[i]);
    }

    public static void setShadowInitPos(int i)
    {
        BallShadow[i].transform.position = changeZpos(Ball[i].transform.position);
    }

    /// <summary>
    /// Keeps x and y and fixes z at -1 for shadow placement.
    /// </summary>
    public static Vector3 changeZpos(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y, -1f);
    }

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
    /// Returns false if any in-game object ball (1 to 15, never the cue ball) lies closer than
    /// diameter to vecin. For example, a ball at distance 0.5 makes the point not free, and one at
    /// 0.7 does not.
    /// </summary>
    public bool checkfreepos(Vector3 vecin)
    {
        bool ischeckmess = true;
        for (int i = 1; i < 16; i++)
        {
            if (myProgram.balls.ball[i].in_game != 0)
            {
                if (vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[i].r), vecin) < diameter)
                {
                    ischeckmess = false;
                    break;
                }
            }
        }
        return ischeckmess;
    }

    public void CallMenu()
    {
        if (!ismenu)
        {
            ismenu = true;
            CameraNgui.GetComponent<BoxCollider>().enabled = true;
            sMenu.GetComponent<BoxCollider>().enabled = false;
            iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
        }
    }

    public void CallCloseMenu()
    {
        if (ismenu)
        {
            ismenu = false;
            sMenu.GetComponent<BoxCollider>().enabled = true;
            CameraNgui.GetComponent<BoxCollider>().enabled = false;
            iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
        }
    }

    /// <summary>
    /// Closes the menu first, then disables both colliders so only the dialog receives input.
    /// </summary>
    public void CallBack()
    {
        CallCloseMenu();
        sMenu.GetComponent<BoxCollider>().enabled = false;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        sDialog.SetActive(true);
    }
    /// <summary>
    /// Does nothing once the game is finished.
    /// </summary>
    public void CallQuit()
    {
        if (OfflineHelpEightBallClientGamePlay.isfinished)
            return;
        CallCloseDiaog();
    }

    public void CallCloseDiaog()
    {
        sMenu.GetComponent<BoxCollider>().enabled = true;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        sDialog.SetActive(false);
        // Records when the dialog was closed.
        OfflineHelpEightBallClientGamePlay.wintime = Time.time;
    }
    /// <summary>
    /// Without a logged-in player it only shows the message; otherwise it toggles the stick frame,
    /// building the list when the frame opens.
    /// </summary>
    public void CallSelectStick()
    {

        if (ShareNetWork.player == null)
        {
            stvMessage.GetComponent<UILabel>().text = "Bạn phải đăng nhập để sử dụng chức năng này.";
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
    /// Destroys every list row, re-enables batmes and hides the frame.
    /// </summary>
    void CallCloseDialogStick()
    {
        isshowstick = false;
        OfflineHelpEightBallClientGamePlay.batmes = true;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        FrameStick.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the list from scratch. shopstick holds entries separated by ':' in the form
    /// id&amp;state. For example, "3&amp;1:5&amp;0" gives stick 3 a row with state true and stick 5
    /// a row with state false. Sticks above the player's level, or absent from shopstick, get no
    /// row.
    /// </summary>
    void CallStickShop()
    {
        OfflineHelpEightBallClientGamePlay.batmes = false;
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
            {
                try
                {
                    
                    // Any parse exception ends the remaining entries for this stick and is
                    // silently ignored.
                    for (int j = 0; j < ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                    {
                        if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0]) == ShareNetWork.arrStick[i].id)
                        {
                            if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1]) == 1)
                            {
                                initbuystick(i, true);
                            }
                            else
                            {
                                initbuystick(i, false);
                            }

                        }
                        
                    }
                }
                
                catch (Exception e)
                {
                }


            }
        }
    }

    /// <summary>
    /// Builds one list row for arrStick[i]. Each row is placed 85 units below the previous one,
    /// based on how many rows already exist.
    /// </summary>
    private void initbuystick(int i, bool sd)
    {
        GameObject go = GameObject.Instantiate(itemstick) as GameObject;
        go.name = "itemstick" + i;
        go.transform.parent = GridStick.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, -arrItemStick.Count * 85, 0);
        arrItemStick.Add(go as GameObject);

        UILabel tv = (UILabel)go.transform.Find("tvname").gameObject.GetComponent<UILabel>();
        tv.text = ShareNetWork.arrStick[i].name;

        // The price shows money when it is positive, otherwise jewels with the kcuong icon,
        // otherwise nothing.
        if (ShareNetWork.arrStick[i].money > 0)
        {
            tv = (UILabel)go.transform.Find("tvmoney").gameObject.GetComponent<UILabel>();
            tv.text = "" + ShareNetWork.arrStick[i].money;
        }
        else if (ShareNetWork.arrStick[i].jewel > 0)
        {
            UISprite sp = (UISprite)go.transform.Find("schip").gameObject.GetComponent<UISprite>();
            sp.spriteName = "kcuong";
            tv = (UILabel)go.transform.Find("tvmoney").gameObject.GetComponent<UILabel>();
            tv.text = "" + ShareNetWork.arrStick[i].jewel;
        }
        else
        {
            go.transform.Find("schip").gameObject.SetActive(false);
            tv = (UILabel)go.transform.Find("tvmoney").gameObject.GetComponent<UILabel>();
            tv.text = "";
        }
        // Turns on the first sucmanh, duongdan and doxoay stat sprites, numbered from 1.
        for (int j = 0; j < ShareNetWork.arrStick[i].sucmanh; j++)
        {
            UISprite sp = (UISprite)go.transform.Find("ssucmanh" + (j + 1)).gameObject.GetComponent<UISprite>();
            sp.spriteName = "on";
        }
        for (int j = 0; j < ShareNetWork.arrStick[i].duongdan; j++)
        {
            UISprite sp = (UISprite)go.transform.Find("sduongdan" + (j + 1)).gameObject.GetComponent<UISprite>();
            sp.spriteName = "on";
        }
        for (int j = 0; j < ShareNetWork.arrStick[i].doxoay; j++)
        {
            UISprite sp = (UISprite)go.transform.Find("sdoxoay" + (j + 1)).gameObject.GetComponent<UISprite>();
            sp.spriteName = "on";
        }
        UISprite st = (UISprite)go.transform.Find("simage").gameObject.GetComponent<UISprite>();
        st.spriteName = ShareNetWork.arrStick[i].image;

        // The button is renamed with the arrStick index i; sd chooses between the dung and sd
        // sprites.
        GameObject btn = (GameObject)go.transform.Find("sbuy").gameObject;
        btn.name = "buy" + i;
        if (sd)
        {
            UISprite sp1 = (UISprite)btn.gameObject.GetComponent<UISprite>();
            sp1.spriteName = "dung";
        }
        else
        {
            UISprite sp1 = (UISprite)btn.gameObject.GetComponent<UISprite>();
            sp1.spriteName = "sd";
        }
    }

    /// <summary>
    /// Purchase succeeded: the cost is deducted and the returned shopstick and selected stick are
    /// stored. donebuystickbyjewel does the same with jewels.
    /// </summary>
    public virtual  void donebuystick(string nick, int idstick, long money, string shopstick, string mess)
    {
        ismuathanhcong = true;
        ShareNetWork.player.moneys -= money;
        ShareNetWork.player.shopstick = shopstick;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.table.you.idstick = idstick;
        messmuathanhcong = mess;
        OfflineHelpEightBallClientGamePlay.isdoistick = true;
    }
    public virtual  void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess)
    {
        ismuathanhcong = true;
        ShareNetWork.player.jewel -= jewel;
        ShareNetWork.player.shopstick = shopstick;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.table.you.idstick = idstick;
        messmuathanhcong = mess;
        OfflineHelpEightBallClientGamePlay.isdoistick = true;
    }
    /// <summary>
    /// Only records the failure message and raises its flag.
    /// </summary>
    public virtual  void exceptionbuystick(string mess)
    {
        ismualoi = true;
        messmualoi = mess;
    }
    /// <summary>
    /// Switches the active stick and its shopstick without changing money or jewels.
    /// </summary>
    public virtual  void doneusingstick(string nick, int idstick, string shopstick)
    {
        issudungthanhcong = true;
        ShareNetWork.player.idstick = idstick;
        ShareNetWork.player.shopstick = shopstick;
        OfflineHelpEightBallClientGamePlay.isdoistick = true;
    }
}
