/*
 * Drives the on-screen balls of the offline virtual-user table from a physics core. On enable it
 * finds 16 ball objects and 16 shadow objects by scene path. The first Update after
 * OfflineVirUserControl.initcontrol turns true rebuilds the core state, either from saved
 * PlayerPrefs strings or as a fresh rack, and places the objects. Later frames move the cue ball
 * when a placement is requested, launch a shot once the stick reports one, and then replay the
 * core's per-frame ball log onto positions, shadows and spin. When the core stops and the log is
 * fully drawn, the shot results go back to the gameplay class.
 */
using UnityEngine;

public class OfflineVirUserClientMoveBall : MonoBehaviour
{
    /// <summary>
    /// Passed as the first argument to vmath.initPointInCircle each time the aim circle around the
    /// cue ball is rebuilt.
    /// </summary>
    const int MAX_ANGLE_DIVIDE = 1800;
	public GameObject gameplayscript;

	/// <summary>
	/// Filled in OnEnable by scene path. Index 0 is the cue ball, the one moved by placement and by
	/// resetball0.
	/// </summary>
	public static GameObject[] Ball=new GameObject[16];
	public  static   GameObject[] BallShadow=new GameObject[16];
	
	
	/// <summary>
	/// True means the ball is hidden and skipped by the replay. It is set for balls the log or the
	/// core reports out of play, and cleared for the cue ball by resetball0.
	/// </summary>
	public static bool[] flag=new bool[16];
	private Vector3[] startpos=new Vector3[16];
	
	int balls_moving=0;	
	
	int count=0;
	
	/// <summary>
	/// Index of the next entry in OfflineVirUserPhysicCore.balllog to draw. It is reset to 0 when a
	/// shot starts and when it ends.
	/// </summary>
	int	drawcount=0;

	private int draw=0;
	
	/// <summary>
	/// True from the frame the stick fires until the replay finishes. While it is set, cue ball
	/// placement requests wait.
	/// </summary>
	public static bool shoted=false;
	
	public static bool shotdeal=false;
	
	
	
	private int drawcycle=0;

    private int anglecueballguide = 651; // xac dinh goc lech cue ball
	float diameter = 0.6858f;  // 2 * 0.6858/2 (ban kinh) la vi tri banh so n

	float magnitudemax = 200f; // toc do max cua cue = mag * diameter
	string lines = string.Empty;
	
	private bool phase1=false, phase2=false;

	private Vector3 intersec1, intersec2;

	public static Vector3 pointnotfound=new Vector3();
	public static Vector3 pointfound=new Vector3();
	public static Vector3 pointdirdes=new Vector3();
	public static Vector3 pointdirref=new Vector3();
	
	public static Vector3 ballfound=new Vector3();
	
	public static Vector3 pointsource=new Vector3();
	
	private bool end=false;
	/// <summary>
	/// Stays false until reStart has run, and Update does nothing else until then.
	/// </summary>
	public static bool init=false;
	/// <summary>
	/// A request flag: the next Update with no shot pending copies
	/// OfflineVirUserEightBallClientGamePlay.cueballpos into the core and the scene, then clears
	/// it.
	/// </summary>
	public static bool setposforcueball=false;
	public static bool getballfromhole=false;

	public static bool isrestart=false;
	private float kiemtravelau=0;
	
	  /// <summary>
	  /// Read once when the stick fires: cuex and cuey place the core cue ball, and all eight
	  /// values go to saveshootinfo, while dx to hity also go to PlayShot.
	  /// </summary>
	  public static double dx,dy,dz,pw,hitx,hity,cuex,cuey;
        /// <summary>
        /// Time.time at the end of the last Update that ran past the init check. Setting it to -10
        /// on enable makes the first replay frame use the fixed rotation factor.
        /// </summary>
        private float lastupdatetime;
    void OnEnable()
	{
		// Clearing init here means the next Update rebuilds the table through reStart.
		resetstaticvar();
		init=false;
		for (int i=0;i<16;i++)
		{
			Ball[i]=GameObject.Find ("/Total/PelroDexObjectsForPlay/Balls/Ball"+i);
		}
		for (int i=0;i<16;i++)
		{
			BallShadow[i]=GameObject.Find ("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow"+i);
		}
		lastupdatetime = -10;
	}
	/// <summary>
	/// Only raises isrestart, which reStart clears.
	/// </summary>
	public static void setrestart()
	{
		{
			isrestart=true;
		}

	}
	/// <summary>
	/// Builds the core table, syncs the flags and scene objects to it, clears per-shot state, then
	/// enables the gameplay object and marks init.
	/// </summary>
	private void reStart()
	{
		// Saved positions are restored only for a virtual user with loadvirdata at 1 and
		// loadvirdatafirsttime at 0. Any other case builds a fresh rack and sets danhlandau.
		if (UnityPluginForWindowsPhone.ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdata",0)==1 && PlayerPrefs.GetInt("loadvirdatafirsttime",0)==0)// tiep tuc van co du lieu boi vay client van tiep tuc chuyen chua bi restart
		{
			string key,keyy,ingame;
			key=PlayerPrefs.GetString("ballpositionx");
			// Each key must hold 16 space-separated numbers. Otherwise the saved table is not
			// restored and a new rack is started.
			string[] keydata=key.Split(' ');
			double[]bx=new double[16];
			double[]by=new double[16];
			int[]ballingame=new int[16];
			// Once valid turns false, the later parse loops are skipped by their loop condition.
			// For example, an x key holding 15 numbers fails here, so y and in-game are never
			// parsed.
			bool valid=keydata.Length>=16;
			for(int n=0;n<16 && valid;n++)
			{
				valid=double.TryParse(keydata[n].Trim(),out bx[n]);
			}
			keyy=PlayerPrefs.GetString("ballpositiony");
			string[] keyydata=keyy.Split(' ');
			valid=valid && keyydata.Length>=16;
			for(int n=0;n<16 && valid;n++)
			{
				valid=double.TryParse(keyydata[n].Trim(),out by[n]);
			}
			ingame=PlayerPrefs.GetString("ballingame");
			string[] ingamedata=ingame.Split(' ');
			valid=valid && ingamedata.Length>=16;
			for(int n=0;n<16 && valid;n++)
			{
				valid=int.TryParse(ingamedata[n].Trim(),out ballingame[n]);
			}
			// On bad saved data the UDP session is nulled and a fresh rack is built, as in the
			// plain branch.
			if(!valid || bx==null || by==null || ballingame==null)
			{
				//sai tu backup len phai quit ra menu
				UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
				OfflineVirUserAssemblyCSharp.myProgram.Init();
				OfflineVirUserControl.danhlandau=true;
			}
			else
			{
				OfflineVirUserAssemblyCSharp.myProgram.Init(null,null,true,bx,by,ballingame);
			}
			
		}
		else 
		{
			OfflineVirUserAssemblyCSharp.myProgram.Init();	
			OfflineVirUserControl.danhlandau=true;
		}
		OfflineVirUserAssemblyCSharp.myProgram.resetballinformation();	
		balls_moving=0;	
		for(int i=0;i<16;i++)
		{
			flag[i]=false;
		}
		// The loop starts at 1, so the cue ball is shown after a restart even if the core marks it
		// out of play.
		for(int i=1;i<16;i++)
		{
			if(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game==0)
			{
				flag[i]=true;
			}
		}
		for (int i=0;i<16;i++)
		{
			// A position is computed for every ball, but it is applied only to balls that are not
			// flagged.
			startpos[i]=OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r);
			if(!flag[i])
			{
				Ball[i].GetComponent<Renderer>().enabled=true;
				BallShadow[i].SetActive(true);
				Ball[i].transform.position=startpos[i];
				setShadowInitPos(i);
			}
			else 
			{
				Ball[i].GetComponent<Renderer>().enabled=false;
				setInvisibleBallShadow(i);
			}
		}

		setposforcueball=false;
		drawcycle=0;	
		end=false;
		shoted=false;
		shotdeal=false;
		count=0;	
		drawcount=0;
		isrestart=false;
		gameplayscript.SetActive(true);
		init=true;
	}
	public static void resetstaticvar()
	{
		shoted=false;
		shotdeal=false;
		init=false;
		isrestart=false;
		getballfromhole=false;
		setposforcueball=false;
	}
	/// <summary>
	/// Puts the cue ball back in play at the first free spot from a fixed list, zeroes its motion,
	/// and republishes its position to the click manager and the aim circle.
	/// </summary>
	public static void resetball0()
	{
		Ball[0].GetComponent<Renderer>().enabled=true;
		OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].in_game=1;
		OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].in_hole=0;
		// The core position is parked at (10,10,0) before the search. If none of the six spots is
		// free, it stays there while the scene object keeps its old position.
		OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(10,10,0);
		// Candidates are tried in order. Each pair fits scene = core × 10 with x shifted by 1.25;
		// for example, core −0.2667 gives −0.2667 × 10 + 1.25 = −1.417.
		if(checkfreepos(new Vector3(1.25f,0,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
			Ball[0].transform.position=new Vector3(1.25f,0,0);
		}else if(checkfreepos(new Vector3(-1.417f,0,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz((double)(-0.2666999995708465),0,0);
			Ball[0].transform.position=new Vector3(-1.417f,0,0);
		}else if(checkfreepos(new Vector3(-0.528f,0,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz((double)-0.1777999997138977,0,0);
			Ball[0].transform.position=new Vector3(-0.528f,0,0);
		}else if(checkfreepos(new Vector3(1.25f,-2.667f,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,(double)-0.2666999995708465,0);
			Ball[0].transform.position=new Vector3(1.25f,-2.667f,0);
		}else if(checkfreepos(new Vector3(1.25f,-3.556f,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,(double)-0.3555999994277954,0);
			Ball[0].transform.position=new Vector3(1.25f,-3.556f,0);
		}else if(checkfreepos(new Vector3(1.25f,-5.334f,0)))
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,(double)-0.5333999991416931,0);
			Ball[0].transform.position=new Vector3(1.25f,-5.334f,0);
		}
		OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].v=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
		OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].w=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
		BallShadow[0].SetActive(true);
		BallShadow[0].transform.position=changeZpos(Ball[0].transform.position);
		flag[0]=false;
		OfflineVirUserEightBallClientGamePlay.cueballpos=Ball[0].transform.position;
		OfflineVirUserClientClickManager.corcueball3d=OfflineVirUserEightBallClientGamePlay.cueballpos;
		OfflineVirUserAssemblyCSharp.vmath.initPointInCircle (MAX_ANGLE_DIVIDE, OfflineVirUserClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x,Ball[0].transform.position.y,OfflineVirUserClientClickManager.alpha);
		getballfromhole=false;
		OfflineVirUserClientClickManager.firstendshot=true;
	}
	/// <summary>
	/// The steps run in a fixed order each frame: one-time restart, cue ball placement, shot
	/// launch, then log replay.
	/// </summary>
	void Update() 
	{	
		if (!init)
		{		
			if (!OfflineVirUserControl.initcontrol)
			{
				return;
			}
			reStart();
			init=true;
		}
		// Placement waits while a shot is being fired, sent or replayed.
		if (setposforcueball&&!shoted&&!OfflineVirUserStick.stickshot&&!OfflineVirUserStick.sticksend)
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=OfflineVirUserAssemblyCSharp.vmath.getCoreCorFromGame(OfflineVirUserEightBallClientGamePlay.cueballpos);
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].v=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].w=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
			Ball[0].transform.position=OfflineVirUserEightBallClientGamePlay.cueballpos;
			BallShadow[0].transform.position=changeZpos(Ball[0].transform.position);
			setposforcueball=false;
			OfflineVirUserAssemblyCSharp.vmath.initPointInCircle (MAX_ANGLE_DIVIDE, OfflineVirUserClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x,Ball[0].transform.position.y,OfflineVirUserClientClickManager.alpha);
		}
		// Runs once per shot: stickshot is cleared at the end of this block, and shoted blocks
		// re-entry until the replay ends.
		if (!shoted&&OfflineVirUserStick.stickshot)
		{
			kiemtravelau=Time.time;
			shotdeal=true;
			shoted=true;
			OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
			OfflineVirUserEightBallClientGamePlay.needinvisiblecallhole=true;
			OfflineVirUserClientClickManager.setInvisibleAll();
			OfflineVirUserAssemblyCSharp.myProgram.resetballinformation();
			// After resetballinformation, the core cue ball is put at cuex, cuey so the simulation
			// starts from the aimed spot.
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r=new OfflineVirUserAssemblyCSharp.myVec(cuex,cuey,0);
			if(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].in_game==0)
			{
				OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].in_game=1;
			}
			// Once khongphaicophabong is true it stays true; otherwise it is recomputed from
			// checkcophabong before each shot.
			if(!OfflineVirUserEightBallClientGamePlay.khongphaicophabong)
			{
				OfflineVirUserEightBallClientGamePlay.khongphaicophabong=!OfflineVirUserEightBallClientGamePlay.checkcophabong();
			}
			OfflineVirUserEightBallClientGamePlay.saveshootinfo(dx,dy,dz,pw,hitx,hity,cuex,cuey);
			OfflineVirUserGoiYChat.GoiDongChat();
			OfflineVirUserAssemblyCSharp.myProgram.PlayShot(dx,dy,dz,pw,hitx,hity);
			// Resetting t to 0 makes the replay below wait until the core has logged at least one
			// frame.
			OfflineVirUserPhysicCore.count=0;
			OfflineVirUserPhysicCore.t=0;
			OfflineVirUserPhysicCore.runflag=true;
			OfflineVirUserPhysicCore.balls_moving=1;
			drawcount=0;
			OfflineVirUserStick.stickshot=false;
			OfflineVirUserHitPoint.needreset=true;
		}

		if (shoted&&OfflineVirUserPhysicCore.t>0){
			
			if(drawcount<OfflineVirUserPhysicCore.t){
				
				for (int i=0; i<16; i++){
					
					if(!flag[i])
					{//ball chua bi bo tui
						// A zero ingame entry in the log hides the ball for the rest of the shot,
						// since flag then skips it.
						if(OfflineVirUserPhysicCore.balllog[drawcount].ingame[i]!=0)//banh van con nam ban
						{
							Ball[i].transform.position=OfflineVirUserPhysicCore.balllog[drawcount].ballstatpos[i];
							setShadowPos(i,OfflineVirUserPhysicCore.balllog[drawcount].ballstatpos[i]);
                            // The first frame uses a fixed 1.35 factor. Later frames scale spin by
                            // elapsed time: 0.0337 s since the last update gives 1.3 × 0.0337 /
                            // 0.01685 = 2.6.
                            if (lastupdatetime<= 0.001f)
                            {
                                // xoay ball
                                  Ball[i].transform.Rotate(-OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].x*1.35f,
                                                          -OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].y*1.35f,
                                                          -OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].z*1.35f,
                                                          Space.World);
                            }
                            else
                            { // xoay ball
                                Ball[i].transform.Rotate(-OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].x * (1.3f * (Time.time - lastupdatetime)/ 0.01685f),
                                                         -OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].y * (1.3f * (Time.time - lastupdatetime) / 0.01685f),
                                                         -OfflineVirUserPhysicCore.balllog[drawcount].ballstatrotate[i].z * (1.3f * (Time.time - lastupdatetime) / 0.01685f),
                                                         Space.World);
                            }
						}else{// banh da tui
							flag[i]=true;
							Ball[i].GetComponent<Renderer>().enabled=false;
							setInvisibleBallShadow(i);
						}
					}
				}
				// The replay jumps to the newest logged frame instead of stepping through each
				// one. With t = 5, frame 0 is drawn and drawcount becomes 4; next, frame 4 is
				// drawn and drawcount becomes 5, which waits until t grows.
				if(drawcount==OfflineVirUserPhysicCore.t-1){
					drawcount=OfflineVirUserPhysicCore.t;	
				}else{
                    drawcount = OfflineVirUserPhysicCore.t - 1;
				}
			}else if(!OfflineVirUserPhysicCore.runflag) {
				end=true;
				setposforcueball=false;
				shoted=false;
				OfflineVirUserPhysicCore.count=-1;
				drawcount=0;
				OfflineVirUserEightBallClientGamePlay.setparaaftershot(OfflineVirUserAssemblyCSharp.myProgram.ballfirsttouch,OfflineVirUserAssemblyCSharp.myProgram.ballfirstcontactinwall,OfflineVirUserAssemblyCSharp.myProgram.newballinhole,OfflineVirUserAssemblyCSharp.myProgram.ball0inhole,OfflineVirUserAssemblyCSharp.myProgram.numberballinhole,OfflineVirUserAssemblyCSharp.myProgram.ball8inhole,OfflineVirUserAssemblyCSharp.myProgram.bih,OfflineVirUserAssemblyCSharp.myProgram.numberballinwall,OfflineVirUserAssemblyCSharp.myProgram.smallballinwall,OfflineVirUserAssemblyCSharp.myProgram.bigballinwall,OfflineVirUserAssemblyCSharp.myProgram.holeball8in,OfflineVirUserAssemblyCSharp.myProgram.numberballouttable,OfflineVirUserAssemblyCSharp.myProgram.bot);
			}
		}
        lastupdatetime = Time.time;
	}

	/// <summary>
	/// Zeroes v and w of all 16 core balls and leaves position and in_game untouched.
	/// </summary>
	private void stopcore()
	{
		for(int i=0;i<16;i++)
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].v=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].w=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(0,0,0);
		}
	}
	/// <summary>
	/// posx and posy need at least 16 entries. resetb runs first, and the positions are then
	/// written over its state.
	/// </summary>
	public static void setposforallball(float[]posx,float[] posy)// cai nay dung chung da
	{
		OfflineVirUserAssemblyCSharp.myProgram.resetb();
		for(int i=0;i<16;i++){
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(posx[i],posy[i],0);
		}
	}
	
	/// <summary>
	/// Same as the two-array overload, but it also writes in_game for each ball.
	/// </summary>
	public static void setposforallball(float[]posx,float[] posy,int[] ingame)
	{
		OfflineVirUserAssemblyCSharp.myProgram.resetb();
		for (int i=0;i<16;i++)
		{
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r=OfflineVirUserAssemblyCSharp.vmath.vec_xyz(posx[i],posy[i],0);
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game=ingame[i];
		}
	}
	public void setShadowPos(int i, Vector3 ballstatpos)
	{
		BallShadow[i].transform.position=changeZpos(ballstatpos);
	}
	/// <summary>
	/// Uses the ball's current position and always sets the shadow depth to -1, unlike changeZpos.
	/// </summary>
	public static void setShadowInitPos(int i)
	{
		BallShadow[i].transform.position=new Vector3(Ball[i].transform.position.x,Ball[i].transform.position.y, -1);
	}
	/// <summary>
	/// Only a z of exactly 10 maps to -100. For example, (2, 3, 10) becomes (2, 3, -100) and (2, 3,
	/// 0) becomes (2, 3, -1).
	/// </summary>
	public static Vector3 changeZpos(Vector3 vecin)
	{
		if(vecin.z==10)
			return new Vector3(vecin.x, vecin.y, -100);
		else
			return new Vector3(vecin.x, vecin.y, -1);
	}
	public static void setVisibleAllBallAndShadow(bool bl)
	{
		for (int i=0;i<16;i++)
		{
			BallShadow[i].SetActive(bl);
			Ball[i].GetComponent<Renderer>().enabled=bl;
		}
	}
	/// <summary>
	/// Hides only the shadow; callers disable the ball's renderer separately.
	/// </summary>
	public  void setInvisibleBallShadow(int i)
	{
		BallShadow[i].SetActive(false);
		
	}
	/// <summary>
	/// A spot is free when every in-game ball from 1 to 15 lies at least 0.6858 away from it in
	/// table coordinates. The cue ball is not checked, and a distance of exactly 0.6858 counts as
	/// free.
	/// </summary>
	public static bool checkfreepos(Vector3 vecin)
	{
		bool flag=true;
		for(int i=1;i<16;i++)
		{
			if(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game!=0)
			{
				if(OfflineVirUserAssemblyCSharp.vmath.magnitude(OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r),vecin)<0.6858f)
				{
					flag=false;
					break;
				}
			}
		}
		return flag;
	}
}
