/*
 * Drives an offline eight-ball table scene: it binds the 16 ball and shadow objects, lays them out
 * from the physics core state (myProgram), starts a shot when OfflineStick raises stickshot, and
 * replays the frames logged by OfflinePhysicCore onto the scene until the simulation stops.
 * Control passes through flags set by other classes (setposforcueball, getballfromhole, the
 * stick-dialog flags), which Update reads and clears once per frame. When a shot ends, the core
 * results go to OfflineEightBallClientGamePlay.setparaaftershot. The rest of the class handles UI:
 * the slide-in menu, the sound toggle, the quit dialog, and a two-slot stick picker that pages
 * through sticks the player owns and whose level the player meets.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

using OfflineAssemblyCSharp;

public class OfflineClientMoveBall : MonoBehaviour {
	/// <summary>
	/// Passed to vmath.initPointInCircle as its first argument each time the cue ball is placed.
	/// </summary>
	private const int MAX_ANGLE_DIVIDE=1800;

	/// <summary>
	/// Static, so the other offline classes share the scene objects that Start finds; index 0 is
	/// the cue ball.
	/// </summary>
	public static GameObject[] Ball = new GameObject[16];
	public static GameObject[] BallShadow = new GameObject[16];

	public GameObject sMenu;
	public GameObject sFrameMenu;
	public GameObject pivotmenuon;
	public GameObject pivotmenuoff;

	public GameObject CameraNgui;

	public GameObject sDialog;

	public GameObject FrameStick;
	public GameObject ButtonMusic;
	
	private bool ismuathanhcong = false;
	private bool ismualoi = false;
	private bool issudungthanhcong = false;
	private string messmuathanhcong;
	private string messmualoi;
	public static int numstick;
	public static bool isdasudung;
	public static bool issudung;
	public static bool ismua;
	private bool ismenu;
	/// <summary>
	/// Holds the stick-item clones made by initbuystick, so each refresh or close can destroy them
	/// before building new ones.
	/// </summary>
	ArrayList arrItemStick;
	public GameObject itemstick1;
	public GameObject itemstick2;
	public GameObject StickGrid;
	
	public GameObject maincamera;
	public GameObject nguicamera;
	
	/// <summary>
	/// Table coordinates of each ball after reStart, converted from the core's r vectors.
	/// </summary>
	private Vector3[] startpos = new Vector3[16];
	
	
	/// <summary>
	/// Tracks how far the replay has got through OfflinePhysicCore's log; compared with
	/// OfflinePhysicCore.count in Update.
	/// </summary>
	private int drawcount = 0;
	
	public static bool shoted = false;
	public static bool shotdeal = false;
	
	private Vector3 intersec1;
	private Vector3 intersec2;
	
	
	private int anglecueballguide = 651;
	private float diameter=(float)0.6858;//Diameter of the ball = 0.6858m.
	private float magnitudemax=(float)200.0;
	
	public static Vector3 pointnotfound;
	public static Vector3 pointfound;
	public static Vector3 pointdirdes;
	public static Vector3 pointdirref;
	public static Vector3 ballfound;
	public static Vector3 pointsource;
	
	
	/// <summary>
	/// true means the ball is out of play: it is not drawn and the replay loop skips it.
	/// </summary>
	private bool[] flag = new bool[16];
	private bool end = false;
	private bool isshowstick=false;
	
	public static bool init = false;
	public static bool setposforcueball = false;
	public static bool getballfromhole = false;
	public static bool isrestart=false;
	private float kiemtravelau=0;
	//dinh nghia bien tid
	public static float dx;
	public static float dy;
	public static float dz;
	public static float pw;
	public static float hitx;
	public static float hity;
	public static float cuex;
	public static float cuey;
	private string lines = string.Empty;
	
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public GameObject Line1;
	public GameObject Line2;
	public GameObject Line3;
	public GameObject Line4;
	public GameObject Line5;
	public GameObject Line6;
	
	
	public static bool ve;
	
	/// <summary>
	/// Time of the previous Update. Start sets it to -10 so the first replayed frame takes the
	/// fixed rotation factor.
	/// </summary>
	float lastupdatetime;
	
	public GameObject sStreem;
	public GameObject sVolume;
	public GameObject spivotvolumeon;
	public GameObject spivotvolumeoff;
	
	// Use this for initialization
	void Start () {
		// init stays false until reStart has rebuilt the core and placed every ball.
		init = false;
		numstickshop = 0;
		for (int i = 0; i < 16; i++) {
			Ball[i] = GameObject.Find ("/Total/PelroDexObjectsForPlay/Balls/Ball" + i);
		}
		for (int i = 0; i < 16; i++) {
			BallShadow[i] = GameObject.Find ("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + i);
		}
		// Must run after both Find loops, because reStart writes to every Ball and BallShadow
		// entry.
		reStart ();
		ismenu = false;
		ve=false;
		lastupdatetime=-1*10;
		
	}
	public static void setrestart(){
		isrestart = true;
	}
	/// <summary>
	/// Rebuilds the core with myProgram.Init, then mirrors it to the scene: each object ball with
	/// in_game 0 is flagged and hidden, and every other ball is shown at its converted position.
	/// Ball 0 is never flagged here.
	/// </summary>
	private void reStart(){
		// The stick bounds used by the picker's next/prev buttons are only recomputed when a
		// player exists.
		if(ShareNetWork.player!=null){
			getminmaxstick();
		}
		
		getballfromhole = false;
		isshowstick = false;
		arrItemStick = new ArrayList ();
		
		myProgram.Init ();
		for (int i = 0; i < 16; i++) {
			flag [i] = false;
		}
		for (int i = 1; i < 16; i++) {
			if (myProgram.balls.ball [i].in_game == 0) {
				flag [i] = true;
			}
		}
		for (int i = 0; i < 16; i++) {
			startpos [i] = vmath.getTableCorFromCore (myProgram.balls.ball [i].r);
			if (!flag [i]) {
				Ball [i].GetComponent<Renderer> ().enabled = true;
				BallShadow [i].SetActive (true);
				Ball [i].transform.position = startpos [i];
				setShadowInitPos (i);
			}
			else {
				Ball [i].GetComponent<Renderer> ().enabled = false;
				setInvisibleBallShadow(i);
			}
		}
		setposforcueball = false;
		
		end = false;
		shoted = false;
		shotdeal = false;
		drawcount = 0;
		
		isrestart=false;
		
		
		
		
		init = true;
		
		// Brings the sound button, volume sprite and slider knob in line with the stored music
		// setting.
		if(!ShareNetWork.isMusic){
			
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			
			sStreem.transform.position = spivotvolumeoff.transform.position;
		}else{
			
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			
			sStreem.transform.position = spivotvolumeon.transform.position;
		}
	}
	/// <summary>
	/// Coroutine that slides the message frame in over 1 s, holds it for 3 s, then slides it back
	/// out.
	/// </summary>
	IEnumerator CallMessage(){
		
		iTween.MoveTo(sFrameMessage,new Vector3(sPivotOnMessage.transform.position.x,sPivotOnMessage.transform.position.y,sPivotOnMessage.transform.position.z),1f);
		
		yield return new WaitForSeconds(3);
		iTween.MoveTo(sFrameMessage,new Vector3(sPivotOffMessage.transform.position.x,sPivotOffMessage.transform.position.y,sPivotOffMessage.transform.position.z),1f);
		
	}
	
	/// <summary>
	/// Clears the static flags, so a freshly loaded scene does not act on flags left by an earlier
	/// one.
	/// </summary>
	public static void resetstaticvar() {
		shoted = shotdeal = false;
		
		isrestart=getballfromhole = setposforcueball=init=false;
		
	}
	
	// Update is called once per frame
	
	void Update () {
		
		// Puts a pocketed cue ball back on the table. r is first parked at (10,10,0), and the
		// candidate spots are then tried in order. The first spot where checkfreepos finds no
		// object ball within 0.6858 is used. The game/core pairs follow game = core×10 + (1.25,
		// 0), for example core -0.2667 gives -2.667 + 1.25 = -1.417. If no spot is free, r stays
		// at (10,10,0) and the transform is not moved.
		if(getballfromhole){
			
			Ball[0].GetComponent<Renderer>().enabled=true;
			myProgram.balls.ball[0].in_game=1;
			myProgram.balls.ball[0].in_hole=0;
			myProgram.balls.ball[0].r=vmath.vec_xyz(10,10,0);
			if(checkfreepos(new Vector3(1.25f,0,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,0,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}else if(checkfreepos(new Vector3(-1.417f,0,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(-0.2667f,0,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}else if(checkfreepos(new Vector3(-0.528f,0,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(-0.1778f,0,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}else if(checkfreepos(new Vector3(1.25f, -2.667f, 0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.2667f,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}else if(checkfreepos(new Vector3(1.25f, -3.556f, 0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.3556f,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}else if(checkfreepos(new Vector3(1.25f, -5.334f, 0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.5334f,0);
				Ball[0].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
				
			}
			
			
			
			// Velocity and spin are zeroed, so the placed ball starts at rest.
			myProgram.balls.ball[0].v = vmath.vec_xyz(0,0,0);
			myProgram.balls.ball[0].w = vmath.vec_xyz(0,0,0);
			BallShadow[0].SetActive(true);
			BallShadow[0].transform.position=changeZpos(Ball[0].transform.position);
			flag[0]=false;
			
			OfflineEightBallClientGamePlay.cueballpos = Ball[0].transform.position;
			OfflineClientClickManager.corcueball3d = OfflineEightBallClientGamePlay.cueballpos;
			// Recomputes the aiming circle around the new cue-ball position with the current
			// magnitude and angle.
			vmath.initPointInCircle (MAX_ANGLE_DIVIDE, OfflineClientClickManager.CUR_MAGNITUDE,
			                         Ball[0].transform.position.x,
			                         Ball[0].transform.position.y,
			                         OfflineClientClickManager.alpha);
			
			getballfromhole = false;
			OfflineClientClickManager.firstendshot=true;
			
		}
		
		// At most one stick-dialog flag is handled per frame, and each one returns early. That
		// skips cue placement, shot start, the Escape menu and the replay for that frame,
		// including the lastupdatetime update at the end.
		if (ismua) {
			ismua=false;
			return;
		}else if (isdasudung) {
			isdasudung=false;
			CallCloseDialogStick();
			return;
		}else if (issudung) {
			
			issudung=false;
			if (OfflineEightBallClientGamePlay.player1) {
				OfflineEightBallClientGamePlay.idp1 = ShareNetWork.arrStick[numstick].id;
			} else {
				OfflineEightBallClientGamePlay.idp2 = ShareNetWork.arrStick[numstick].id;
			}
			OfflineEightBallClientGamePlay.isdoistick = true;
			CallCloseDialogStick();
			return;
		}else if (issudungthanhcong) {
			issudungthanhcong=false;
			CallStickShop();
			return;
		}
		
		
		// Copies the cue ball position that the gameplay class set into the core, converting from
		// game to core coordinates. It also stops the ball, then rebuilds the aim circle.
		if(setposforcueball){
			
			myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(OfflineEightBallClientGamePlay.cueballpos);
			myProgram.balls.ball[0].v = vmath.vec_xyz(0,0,0);
			myProgram.balls.ball[0].w = vmath.vec_xyz(0,0,0);
			Ball[0].transform.position=OfflineEightBallClientGamePlay.cueballpos;
			BallShadow[0].transform.position=changeZpos(Ball[0].transform.position);
			
			
			
			setposforcueball=false;
			vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineClientClickManager.CUR_MAGNITUDE, 
			                        Ball[0].transform.position.x,
			                        Ball[0].transform.position.y, OfflineClientClickManager.alpha);
			
		}
		
		
		// Shot start. The core ball info is reset, the cue ball is put at (cuex, cuey) and forced
		// in game, and PlayShot runs with the static shot parameters. Then OfflinePhysicCore's
		// counters are reset and runflag is raised, so the replay below starts from an empty log.
		if (!shoted && OfflineStick.stickshot) {
			kiemtravelau=((float)Time.time);
			shotdeal = true;
			shoted = true;
			OfflineEightBallClientGamePlay.setparabeforeshot();
			OfflineEightBallClientGamePlay.needinvisiblecallhole = true;
			OfflineClientClickManager.cuestick.SetActive(false);
			myProgram.resetballinformation();
			myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(new Vector3(cuex,cuey,0));
			if (myProgram.balls.ball[0].in_game == 0) {
				myProgram.balls.ball[0].in_game=1;	//bi xuat phat tu trong game
			} 
			
			myProgram.PlayShot(dx, dy, dz,  pw,  hitx, hity);
			
			
			OfflinePhysicCore.max=0;
			OfflinePhysicCore.runflag=true;
			OfflinePhysicCore.balls_moving=1;
			OfflinePhysicCore.count=0;
			drawcount = 0;				//xuat phat tu ban dau
			OfflineStick.stickshot = false;
			OfflineHitPoint.needreset=true;
			
			
		}
		
		
		// Escape toggles the menu directly, without CallMenu's clean-up of the stick dialog.
		if(Input.GetKeyDown(KeyCode.Escape)){
			
			if(!ismenu){
				ismenu = true;
				CameraNgui.GetComponent<BoxCollider>().enabled=true;
				sMenu.GetComponent<BoxCollider>().enabled=false;
				iTween.MoveTo(sFrameMenu,pivotmenuon.transform.position,1.2f);
			}
			else{
				ismenu = false;
				sMenu.GetComponent<BoxCollider>().enabled=true;
				CameraNgui.GetComponent<BoxCollider>().enabled=false;
				iTween.MoveTo(sFrameMenu,pivotmenuoff.transform.position,0.6f);
			}
		}
		
		// Replay. Each frame draws only the latest logged frame (count-1), not every frame in
		// between. A ball whose logged ingame is 0 is flagged and hidden for the rest of the shot.
		if(shoted && OfflinePhysicCore.count>0 ){	//neu shoted hoac drawcount thieu 1 frame so voi count de hien thi hieu ung
			if(drawcount<OfflinePhysicCore.count){
				for(int i=0;i<16;i++){
					if(!flag[i]){
						if(OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ingame[i]!=0){
							Ball[i].transform.position = OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatpos[i];
							setShadowPos(i,OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatpos[i]);
							// Rotation is scaled by elapsed time against 0.01685 s. For example, a
							// 0.0337 s gap gives 1.3×0.0337/0.01685 = 2.6 times the logged
							// rotation. When there is no usable previous time, a fixed 1.35 is
							// used.
							if(lastupdatetime<=(float)0.001){
								Ball[i].transform.Rotate(-OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].x*1.35f,-OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].y*1.35f, -OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].z*1.35f);
							}else{
								Ball[i].transform.Rotate(-OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].x*(1.3f*(Time.time-lastupdatetime)/((float)0.01685)),-OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].y*(1.3f*(Time.time-lastupdatetime)/((float)0.01685)), -OfflinePhysicCore.balllog[OfflinePhysicCore.count-1].ballstatrotate[i].z*(1.3f*(Time.time-lastupdatetime)/((float)0.01685)));
							}
							
						}else{
							flag[i] = true;
							
							Ball[i].GetComponent<Renderer>().enabled=false;
							setInvisibleBallShadow(i);
							
						}
					}
				}
				// drawcount steps to count-1 and then to count, so each latest frame is drawn up
				// to twice. For example, with count=5 and drawcount=0, it goes 0→4 and then 4→5.
				// Once the physics adds frames, drawcount falls behind again.
				if(drawcount == OfflinePhysicCore.count-1){
					drawcount = OfflinePhysicCore.count;
				}
				else{
					drawcount = OfflinePhysicCore.count-1;
				}
				
			}else if(!OfflinePhysicCore.runflag){
				end = true;
				setposforcueball=false;
				shoted = false;
				OfflinePhysicCore.count = -1;
				
				drawcount = 0;
				
				OfflineEightBallClientGamePlay.setparaaftershot(myProgram.ballfirsttouch,myProgram.ballfirstcontactinwall,myProgram.newballinhole
				                                                ,myProgram.ball0inhole,myProgram.numberballinhole,myProgram.ball8inhole,myProgram.bih,myProgram.numberballinwall,
				                                                myProgram.smallballinwall,myProgram.bigballinwall,myProgram.holeball8in,myProgram.numberballouttable,myProgram.bot);
			}
		}
		// Recorded on every frame that reaches this point, so the next rotation step can measure
		// elapsed time.
		lastupdatetime=Time.time;
	}
	
	/// <summary>
	/// Stops all 16 core balls by zeroing their velocity and spin; their positions are unchanged.
	/// </summary>
	void stopcore(){
		for(int i = 0 ; i<16; i++){
			myProgram.balls.ball[i].v = vmath.vec_xyz(0,0,0);
			myProgram.balls.ball[i].w = vmath.vec_xyz(0,0,0);
		}
	}
	
	/// <summary>
	/// Resets the core with resetb and then overwrites all 16 core positions. Both arrays need at
	/// least 16 entries.
	/// </summary>
	public static void setposforallball(float[] posx, float[] posy){
		myProgram.resetb();
		for(int i = 0 ; i<16; i++){
			myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i],posy[i],0);
		}
	}
	
	//ham dat pos va in_game cho tất cả cac bong
	public static void setposforallball(float[] posx, float[] posy, int[] ingame){
		myProgram.resetb();
		for(int i = 0 ; i<16; i++){
			myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i],posy[i],0);
			myProgram.balls.ball[i].in_game=ingame[i];
		}
	}
	
	public void setShadowPos(int i,Vector3 ballstatpos){
		BallShadow[i].transform.position=changeZpos(ballstatpos);
	}
	
	public static void setShadowInitPos(int i){
		BallShadow[i].transform.position=new Vector3(Ball[i].transform.position.x,Ball[i].transform.position.y,-1);
	}
	
	/// <summary>
	/// A z of exactly 10 sends the shadow to z -100. Any other z gives the usual shadow depth of
	/// -1.
	/// </summary>
	public static Vector3 changeZpos(Vector3 vecin){
		if(vecin.z==10f){
			return new Vector3(vecin.x,vecin.y,-100);
			
		}
		return new Vector3(vecin.x,vecin.y,-1);
	}
	
	public static void setVisibleAllBallAndShadow(bool bl){
		for(int i=0;i<16;i++){
			BallShadow[i].SetActive(bl);
			Ball[i].GetComponent<Renderer> ().enabled=bl;
		}
	}
	public void setInvisibleBallShadow(int i){
		BallShadow[i].SetActive(false);
	}
	
	/// <summary>
	/// Object balls (1–15) that are in game block a spot when their table-coordinate distance to
	/// vecin is below 0.6858, the same value as the diameter field. Ball 0 is never checked, so the
	/// cue ball cannot block its own spot.
	/// </summary>
	public bool checkfreepos(Vector3 vecin){
		bool result=true;
		for(int i=1;i<16;i++){
			if(myProgram.balls.ball[i].in_game!=0){
				if(vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[i].r), vecin) < 0.6858f) {
					result=false;
					break;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Maps a point from the main camera's world space to the NGUI camera's world space through
	/// shared screen coordinates.
	/// </summary>
	private Vector3 changecameracor(Vector3 vecin){
		Vector3 result;
		Vector3 screenpoint= maincamera.GetComponent<Camera>().WorldToScreenPoint(vecin);
		result = nguicamera.GetComponent<Camera>().ScreenToWorldPoint(screenpoint);
		
		return result;
	}
	/// <summary>
	/// Opening the menu first tears down any open stick picker (its clones, frame and flag), so the
	/// two panels are never shown together.
	/// </summary>
	public void CallMenu(){
		
		if(!ismenu){
			ismenu = true;
			
			OfflineEightBallClientGamePlay.batmes = false;
			for(int i=0;i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();
			FrameStick.SetActive(false);
			isshowstick = false;
			
			CameraNgui.GetComponent<BoxCollider>().enabled=true;
			iTween.MoveTo(sFrameMenu,pivotmenuon.transform.position,1.2f);
		}
		else{
			CallCloseMenu();
		}
	}
	public void CallCloseMenu(){
		if(ismenu){
			ismenu = false;
			OfflineEightBallClientGamePlay.batmes = true;
			CameraNgui.GetComponent<BoxCollider>().enabled=false;
			iTween.MoveTo(sFrameMenu,pivotmenuoff.transform.position,0.6f);
		}
	}
	/// <summary>
	/// Opens the quit dialog. Both colliders are disabled and batmes is cleared until
	/// CallCloseDiaog restores them.
	/// </summary>
	public void CallBack(){
		CallCloseMenu();
		
		sMenu.GetComponent<BoxCollider>().enabled = false;
		CameraNgui.GetComponent<BoxCollider>().enabled=false;
		OfflineEightBallClientGamePlay.batmes = false;
		sDialog.SetActive(true);
	}
	/// <summary>
	/// Flips the music setting, updates its sprites and knob, and stores "0" or "1" under
	/// settingmusic in PlayerPrefs.
	/// </summary>
	public void CallSound(){
		if(ShareNetWork.isMusic){
			
			
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			
			sStreem.transform.position = spivotvolumeoff.transform.position;
			
			PlayerPrefs.SetString("settingmusic","0");
			ShareNetWork.isMusic=false;
			
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			
			sStreem.transform.position = spivotvolumeon.transform.position;
			PlayerPrefs.SetString("settingmusic","1");
			ShareNetWork.isMusic=true;
		}
	}
	/// <summary>
	/// Does nothing once the game is finished. Otherwise it closes the dialog and stamps quittime,
	/// which the gameplay class reads.
	/// </summary>
	public void CallQuit(){
		
		if(OfflineEightBallClientGamePlay.isfinished){
			return;
		}else{
			CallCloseDiaog();
			OfflineEightBallClientGamePlay.quittime=Time.time;
			
		}
	}
	public void CallCloseDiaog(){
		sMenu.GetComponent<BoxCollider>().enabled = true;
		CameraNgui.GetComponent<BoxCollider>().enabled=false;
		OfflineEightBallClientGamePlay.batmes = true;
		sDialog.SetActive(false);
	}
	
	/// <summary>
	/// With no player, it shows the login message instead. Otherwise it toggles the stick picker,
	/// and opening it closes the menu and fills the two slots from the start of the list.
	/// </summary>
	public void CallSelectStick(){
		
		if (ShareNetWork.player == null) {
			stvMessage.GetComponent<UILabel>().text = VN.banphaidangnhap;
			StartCoroutine (CallMessage ());
		} else if (isshowstick) {
			CallCloseDialogStick();
		} else {
			isshowstick = true;
			FrameStick.SetActive(true);
			CallCloseMenu();
			CallStickShop();
		}
	}
	
	/// <summary>
	/// When two items are shown, numstickshop holds the lower slot's index after CallStickShop, and
	/// the upper (small) slot's index is numminstick.
	/// </summary>
	public void CallBuyStickSmall(){
		int index= numstickshop;
		if (t > 1) {
			index = numminstick;
		}
		
		callbuystick(index);
	}
	/// <summary>
	/// The high button always acts on numstickshop, the index last placed by the most recent page
	/// load.
	/// </summary>
	public void CallBuyStickHigh(){
		int index= numstickshop;
		callbuystick(index);
	}
	
	/// <summary>
	/// Acts only if the player's level is high enough. shopstick is read as ':'-separated entries,
	/// and the part of each entry before '&amp;' is parsed as a stick id. For example,
	/// "3&amp;a:7&amp;b" yields ids 3 and 7. An owned stick sets isdasudung if it is already
	/// equipped for the current player, or issudung otherwise. A stick that is not owned sets
	/// ismua. Update then reacts on the next frame.
	/// </summary>
	private void callbuystick(int i){
		if (ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level) {
			bool con=false;
			numstick=i;
			// If an entry fails to parse, the exception ends the scan at that entry, and con keeps
			// whatever it was.
			try{
				for(int j=0;j<ShareNetWork.player.shopstick.Split(':').Length;j++){
					if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0]) == ShareNetWork.arrStick[i].id){
						con=true;
						
						if (OfflineEightBallClientGamePlay.player1) {
							if(OfflineEightBallClientGamePlay.idp1 == ShareNetWork.arrStick[i].id){
								isdasudung=true;
							}else{
								issudung=true;
							}
							
						}else{
							if(OfflineEightBallClientGamePlay.idp2 == ShareNetWork.arrStick[i].id){
								isdasudung=true;
							}else{
								issudung=true;
							}
							
						}
					}
				}
			}catch(Exception e){
				
			}
			
			if (!con) {
				ismua=true;
			}
		}
		
	}

	/// <summary>
	/// maxstick and minstick come from getminmaxstick, so paging stops at the last and first
	/// eligible sticks.
	/// </summary>
	public void CallNextStickShop() {
		if (numstickshop < maxstick) {
			callNext();
		}
	}
	
	public void CallPrevStickShop() {
		if (numstickshop > minstick) {
			callPrev();
		}
	}
	
	/// <summary>
	/// Hides the picker and destroys its clones; batmes is set back to true.
	/// </summary>
	private void CallCloseDialogStick(){
		isshowstick = false;
		OfflineEightBallClientGamePlay.batmes = true;
		for(int i=0;i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		FrameStick.SetActive(false);
	}
	
	/// <summary>
	/// Loads the next page by scanning forward from nummaxstick+1 and filling at most two slots
	/// with owned, level-qualified sticks. The first match fills the upper slot (numminstick) and
	/// the second fills the lower slot (nummaxstick). numstickshop ends on the last match. With one
	/// match, nummaxstick keeps its old value.
	/// </summary>
	private void callNext() {
		OfflineEightBallClientGamePlay.batmes = false;
		for(int i=0;i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		t=0;
		// t counts the slots filled. Because it goes up inside the shopstick loop, an id listed
		// twice in shopstick fills both slots with the same stick.
		for (int j = nummaxstick + 1; j < ShareNetWork.arrStick.Count; j++) {
			if(t<2){
				if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[j].level) {
					try{
						for(int i=0;i<ShareNetWork.player.shopstick.Split(':').Length;i++){
							if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[i].Split('&')[0]) == ShareNetWork.arrStick[j].id){
								
								if (OfflineEightBallClientGamePlay.player1) {
									if(OfflineEightBallClientGamePlay.idp1 == ShareNetWork.arrStick[j].id){
										if (t == 0) {
											initbuystick(j, true, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, true, itemstick2,t);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}else{
										if (t == 0) {
											initbuystick(j, false, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, false, itemstick2,t);
											numstickshop=j;
											nummaxstick=j;
											t++;
										}
									}
									
									
								}else{
									if(OfflineEightBallClientGamePlay.idp2 == ShareNetWork.arrStick[j].id){
										if (t == 0) {
											initbuystick(j, true, itemstick1,t);
											numstickshop=j;
											numminstick=j;
											t++;
										} else {
											initbuystick(j, true, itemstick2,t);
											numstickshop=j;
											nummaxstick=j;
											t++;
										}
									}else{
										if (t == 0) {
											initbuystick(j, false, itemstick1,t);
											numstickshop=j;
											numminstick=j;
											t++;
										} else {
											initbuystick(j, false, itemstick2,t);
											numstickshop=j;
											nummaxstick=j;
											t++;
										}
									}
									
								}
							}
						}
					}catch(Exception e){
					}
				}
			}else{
				break;
			}
		}
	}
	
	/// <summary>
	/// Loads the previous page by scanning backward from numminstick-1. The first match fills the
	/// lower slot (index 1, becoming nummaxstick) and the second fills the upper slot
	/// (numminstick). numstickshop ends on the lower slot's index. With one match, numminstick is
	/// not changed.
	/// </summary>
	private void callPrev() {
		OfflineEightBallClientGamePlay.batmes = false;
		for(int i=0;i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		t=0;
		for (int j = numminstick -1 ; j >= 0; j--) {
			if(t < 2){
				if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[j].level){
					try{
						for(int i=0;i<ShareNetWork.player.shopstick.Split(':').Length;i++){
							if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[i].Split('&')[0]) == ShareNetWork.arrStick[j].id){
								
								if (OfflineEightBallClientGamePlay.player1) {
									if(OfflineEightBallClientGamePlay.idp1 == ShareNetWork.arrStick[j].id){
										if (t == 1) {
											initbuystick(j, true, itemstick1,0);
											numminstick=j;
											numstickshop=nummaxstick;
											t++;
										} else {
											initbuystick(j, true, itemstick2,1);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}else{
										if (t == 1) {
											initbuystick(j, false, itemstick1,0);
											numminstick=j;
											numstickshop=nummaxstick;
											t++;
										} else {
											initbuystick(j, false, itemstick2,1);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}
									
									
								}else{
									if(OfflineEightBallClientGamePlay.idp2 == ShareNetWork.arrStick[j].id){
										if (t == 1) {
											initbuystick(j, true, itemstick1,0);
											numminstick=j;
											numstickshop=nummaxstick;
											t++;
										} else {
											initbuystick(j, true, itemstick2,1);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}else{
										if (t == 1) {
											initbuystick(j, false, itemstick1,0);
											numminstick=j;
											numstickshop=nummaxstick;
											t++;
										} else {
											initbuystick(j, false, itemstick2,1);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}
									
								}
							}
						}
					}catch(Exception e){
					}
				}
			}else{
				break;
			}
		}
	}
	
	private int numstickshop;
	private int nummaxstick;
	private int numminstick;
	private int minstick;
	private int maxstick;
	/// <summary>
	/// Finds the first (minstick) and last (maxstick) indices in arrStick that the player both owns
	/// and meets the level for. If arrStick is null or nothing matches, the previous values remain.
	/// </summary>
	private void getminmaxstick() {
		if (ShareNetWork.arrStick == null) {
			
			return;
		}
		bool found = false;
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level) {
				try{
					for(int j=0;j<ShareNetWork.player.shopstick.Split(':').Length;j++){
						if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0]) == ShareNetWork.arrStick[i].id){
							if (!found) {
								minstick = i;
								found = true;
							}
							maxstick = i;
						}
					}
				}catch(Exception e){
				}
			}
		}
    }
    
    /// <summary>
    /// Number of picker slots filled by the last page load (0–2); CallBuyStickSmall reads it to
    /// choose the index.
    /// </summary>
    private int t;
    /// <summary>
    /// Builds the first page: numstickshop is cleared, then arrStick is scanned from index 0 with
    /// the same slot rules as callNext.
    /// </summary>
    private void CallStickShop() {
		OfflineEightBallClientGamePlay.batmes = false;
		
		for(int i=0;i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		t=0;
		numstickshop=0;
		for (int j = 0; j < ShareNetWork.arrStick.Count; j++) {
			if(t < 2){
				if(ShareNetWork.player.getLevel()  >= ShareNetWork.arrStick[j].level){
					try{
						for(int i=0;i<ShareNetWork.player.shopstick.Split(':').Length;i++){
							if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[i].Split('&')[0]) == ShareNetWork.arrStick[j].id){
								
								if (OfflineEightBallClientGamePlay.player1) {
									if(OfflineEightBallClientGamePlay.idp1 == ShareNetWork.arrStick[j].id){
										if (t == 0) {
											initbuystick(j, true, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, true, itemstick2,t);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}else{
										if (t == 0) {
											initbuystick(j, false, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, false, itemstick2,t);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}
									
									
								}else{
									if(OfflineEightBallClientGamePlay.idp2 == ShareNetWork.arrStick[j].id){
										if (t == 0) {
											initbuystick(j, true, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, true, itemstick2,t);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}else{
										if (t == 0) {
											initbuystick(j, false, itemstick1,t);
											numminstick=j;
											numstickshop=j;
											t++;
										} else {
											initbuystick(j, false, itemstick2,t);
											nummaxstick=j;
											numstickshop=j;
											t++;
										}
									}
									
								}
							}
						}
					}catch(Exception e){
					}
				}
			}else{
				break;
			}
		}
	}
	
	/// <summary>
	/// Clones a stick-item template under StickGrid. Slot t=0 goes to local y -123 and slot 1 to y
	/// -215. The clone is added to arrItemStick so later refreshes can destroy it. The parameter t
	/// hides the field of the same name.
	/// </summary>
	private void initbuystick(int i,bool sd, GameObject itemstick, int t) {
		GameObject clone = Instantiate (itemstick) as GameObject;
		clone.transform.parent = StickGrid.transform;
		clone.transform.localScale = new Vector3 (1f, 1f, 1f);
		if(t==0){
			clone.transform.localPosition = new Vector3 (0, -123f, 0);
		}else{
			clone.transform.localPosition = new Vector3(0,-215f,0);
		}
		
		arrItemStick.Add (clone);
		clone.transform.Find ("tvname").gameObject.GetComponent<UILabel> ().text = ShareNetWork.arrStick [i].name;
		// Money takes priority over jewels. A stick with neither hides the currency icon and
		// leaves the price blank.
		if(ShareNetWork.arrStick[i].money>0){
			clone.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text=""+ShareNetWork.arrStick[i].money;
		}else if(ShareNetWork.arrStick[i].jewel>0){
			clone.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName="kcuong";
			clone.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text=""+ShareNetWork.arrStick[i].jewel;
		}else{
			clone.transform.Find("schip").gameObject.SetActive(false);
			clone.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text="";
		}
		// Turns on one indicator sprite per stat point, named with a suffix from 1 up to the stat
		// value. The template must contain that many children.
		for(int j=0;j<ShareNetWork.arrStick[i].sucmanh;j++){
			(clone.transform.Find("ssucmanh"+(j+1))).gameObject.GetComponent<UISprite>().spriteName="on";
		}
		for(int j=0;j<ShareNetWork.arrStick[i].duongdan;j++){
			(clone.transform.Find("sduongdan"+(j+1))).gameObject.GetComponent<UISprite>().spriteName="on";
		}
		for(int j=0;j<ShareNetWork.arrStick[i].doxoay;j++){
			(clone.transform.Find("sdoxoay"+(j+1))).gameObject.GetComponent<UISprite>().spriteName="on";
		}
		(clone.transform.Find("simage")).gameObject.GetComponent<UISprite>().spriteName=ShareNetWork.arrStick[i].image;
		GameObject button=(clone.transform.Find("sbuy")).gameObject;
		// The buy button is renamed with the stick's index. The sprite marks whether this stick is
		// already the current player's equipped one.
		button.name="buy"+i;
		if (sd) {
			button.GetComponent<UISprite>().spriteName="dung";
		} else {
			button.GetComponent<UISprite>().spriteName="sd";
		}
	}
}
