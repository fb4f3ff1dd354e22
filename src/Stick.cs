/*
 * Drives the on-screen power stick for a pool shot and relays shots between players. A drag down
 * inside a fixed screen region pulls the stick, and on release the pull becomes a power value.
 * That power is packed with the hit point, cue ball position and angle into message 7 and sent
 * over UDP. Update also takes a shot received through Messenger, waits for ClientClickManager's
 * move-before-hit step to report done, then hands the shot to ClientMoveBall. xulycamera must run
 * before resetstick or any drawing, since it finds the scene objects and records the start
 * positions that every slide and reset returns to.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;

public class Stick : MonoBehaviour
{
	/// <summary>
	/// Scene objects found once by xulycamera and shared by all static helpers.
	/// </summary>
	public static GameObject bgcamera;
	public static GameObject stickcamera;
	public static GameObject StickMove;
	public static GameObject StickBg;
	public static GameObject StickBgShadow;
	/// <summary>
	/// Counts frames in which the stick followed the finger; with timedowntouch it tells a tap from
	/// a pull on release.
	/// </summary>
	public int biendemtouch;
	public GameObject maincamera;
	public GameObject cuestickcamera;
	/// <summary>
	/// Power caps that loadMaxPower picks from a stick's sucmanh value, rising by 0.05 per level.
	/// </summary>
	const float MAX_POWER_1 = 0.8f;
	const float MAX_POWER_2 = 0.85f;
	const float MAX_POWER_3 = 0.9f;
	const float MAX_POWER_4 = 0.95f;
	const float MAX_POWER_5 = 1f;
	const float MAX_POWER_6 = 1.05f;
	const float MAX_POWER_7 = 1.1f;
	const float MAX_POWER_8 = 1.15f;
	const float MAX_POWER_9 = 1.2f;
	/// <summary>
	/// Press region in world units from vmath.get3Dposfrom2D: y must lie in [-10, -1] and x in
	/// [5.3, 8.3]. MAX_UP_X is also the divisor in the power formula.
	/// </summary>
	const float MAX_LEFT_Y = -10f;
	const float MAX_RIGHT_Y = -1f;
	const float MAX_UP_X = 5.3f;
	const float MAX_DOWN_X = 8.3f;
	/// <summary>
	/// Longest pull, in world y units, that the stick will follow; also the divisor for the shadow
	/// fade.
	/// </summary>
	const float FIX_SIZE = 6;
	/// <summary>
	/// Copy of a received shot, held while the move-before-hit step runs and then pushed into
	/// ClientMoveBall.
	/// </summary>
	public double shootx;
	public double shooty;
	public double shootz;
	public double shoothitx;
	public double shoothity;
	public double shootpower;
	public float alphareceived;
	/// <summary>
	/// Set when a received shot waits to be handed to ClientMoveBall; sticksend marks that this
	/// client sent its shot, and stickshot that a shot was handed over.
	/// </summary>
	public static bool isrecv;
	public static bool sticksend;
	public static bool stickshot;
	public double cuex;
	public double cuey;
	/// <summary>
	/// Slide flags: ismovedown and ismoveup mean a slide is running, and isindown or isinup says
	/// where the stick rests. isindown blocks all touch input.
	/// </summary>
	public static bool ismovedown;
	public static bool ismoveup;
	public static bool isindown;
	public static bool isinup;
	public static float power = 0.7f;
	public static float initstickx;
	public static float initsticky;
	public static float initstickz;
	public static float ychange;
	public static float firstychange;
	public static float newsticky;
	public static float movestickx;
	public static float initstickbgx;
	public static float initstickbgy;
	public static float initstickbgz;
	public static float movestickbgx;
	public static float initstickshadowbgx;
	public static float initstickshadowbgy;
	public static float initstickshadowbgz;
	public static float movestickbgshadowx;
	public static float timedowntouch;
	public static Vector3 fixpos;
	public static Vector3 fixstickpos;
	/// <summary>
	/// True while a press that began inside the press region is being tracked.
	/// </summary>
	public static bool flag = false;
	/// <summary>
	/// Time.time when a shot was sent, and when the slow-connection notice was shown; zero or below
	/// turns the check off.
	/// </summary>
	private float checklownetwork;
	private float checklownetwork2;
	private bool stickactive;
	/// <summary>
	/// Update does nothing until EightBallClientGamePlay.initflag is set, then runs reStart once.
	/// </summary>
	private bool initstick = false;
	private bool isrecvbeforeinit = false;

	private Message hitballmessage = null;
	/// <summary>
	/// Set to 1, with timeneedsendhitballmes holding Time.time, each time message 7 is sent.
	/// </summary>
	private int needsendhitballmes = 0;
	private float timeneedsendhitballmes = -1;
	// Use this for initialization
	void OnEnable ()
	{
		// Clears only the static flags; no sprite is moved here.
		resetstaticvar ();
		stickactive = true;
		hitballmessage = null;
		needsendhitballmes = 0;
		timeneedsendhitballmes = -1;
	}
	
	/// <summary>
	/// Maps the stick anchor from the background camera into the stick camera so the stick shows at
	/// the same screen spot. It then stores the start positions that resetstick and the slides
	/// return to.
	/// </summary>
	public static void xulycamera ()
	{
		bgcamera = GameObject.Find ("/Total/ForStick/BgCamera");
		stickcamera = GameObject.Find ("/Total/OnlyStick/StickCamera");
		StickMove = GameObject.Find ("/Total/OnlyStick/StickMove");
		StickBg = GameObject.Find ("/Total/ForStick/StickBg");
		StickBgShadow = GameObject.Find ("/Total/ForStick/StickBgShadow");
		fixpos = new Vector3 (7.5f, -8.425f, -21f);
		fixstickpos = new Vector3 (7.485f, -9.75f, -2.234619f);

		// The anchor's screen x becomes the left edge of the stick camera's viewport, as a
		// fraction of screen width: screen x 960 on a 1280-wide screen gives 0.75.
		fixpos = bgcamera.GetComponent<Camera> ().WorldToScreenPoint (fixpos);
		stickcamera.GetComponent<Camera> ().rect = new Rect (fixpos.x / Screen.width, 0, 1, 1);
		Vector3 tmp1 = bgcamera.GetComponent<Camera> ().WorldToScreenPoint (fixstickpos);
		Vector3 tmp2 = stickcamera.GetComponent<Camera> ().ScreenToWorldPoint (tmp1);
		StickMove.transform.position = tmp2;

		initstickx = StickMove.transform.position.x;
		initsticky = StickMove.transform.position.y;
		initstickz = StickMove.transform.position.z;
		initstickbgx = StickBg.transform.position.x;
		initstickbgy = StickBg.transform.position.y;
		initstickbgz = StickBg.transform.position.z;
		initstickshadowbgx = StickBgShadow.transform.position.x;
		initstickshadowbgy = StickBgShadow.transform.position.y;
		initstickshadowbgz = StickBgShadow.transform.position.z;
	}

	private void reStart ()
	{
		// -100 turns both network timeouts off, because they fire only while the stored time is
		// above zero.
		checklownetwork = checklownetwork2 = -100f;
		resetstick ();
	}
	
	public static void resetstaticvar ()
	{
		isrecv = false;
		sticksend = stickshot = false;
		ismovedown = false;
		ismoveup = false;
		isinup = true;
		isindown = false;
		flag = false;
	}
	
	/// <summary>
	/// Puts all three sprites back at their start, restores shadow alpha 0.6 and resets the drag
	/// values. Because isinup is set true just before the test, the stick always starts sliding out
	/// whenever the local player cannot shoot.
	/// </summary>
	public static void resetstick ()
	{
		StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
		StickBg.transform.position = new Vector3 (initstickbgx, initstickbgy, initstickbgz);
		StickBgShadow.transform.position = new Vector3 (initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
		StickBgShadow.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, .6f);
		newsticky = initsticky;
		movestickx = initstickx;
		movestickbgx = initstickbgx;
		movestickbgshadowx = initstickshadowbgx;
		isrecv = false;
		sticksend = stickshot = false;
		ismovedown = false;
		ismoveup = false;
		
		isinup = true;
		isindown = false;
		flag = false;
		if (!EightBallClientGamePlay.isshootable) {
			if (isinup || ismoveup) {
				ismoveup = false;
				movedownstick ();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!initstick){
			if(!EightBallClientGamePlay.initflag){
				return;
			}
			reStart();
			initstick = true;
		}
		// xu ly khi mui tu tu lui sat
		if (ismovedown) {
			// The slide-out moves all three sprites 0.5 units right per frame and hides them once
			// x passes 9. From x 7, the positions run 7.5, 8, 8.5, 9, 9.5, so it ends on the fifth
			// frame.
			movestickx += (float)0.5;
			movestickbgx += (float)0.5;
			movestickbgshadowx += (float)0.5;
			if (movestickx > 9) {
				ismovedown = false;
				isindown = true;
				isinup = false;
				if (stickactive) {
					stickactive = false;
					StickBgShadow.SetActive (false);
					StickBg.SetActive (false);
					StickMove.SetActive (false);
				}
			}
			StickMove.transform.position = new Vector3 (movestickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3 (movestickbgx, initstickbgy, initstickbgz);
			StickBgShadow.transform.position = new Vector3 (movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
		}
		// ket thuc
		
		
		// xu ly khi hien len
		if (ismoveup) {
			// The slide-in reverses this. At or past the start x it snaps to the stored positions
			// and returns for that frame, so no input is read on the frame it lands.
			movestickx -= (float)0.5;
			movestickbgx -= (float)0.5;
			movestickbgshadowx -= (float)0.5;
			if (movestickx <= initstickx) {
				StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3 (initstickbgx, initstickbgy, initstickbgz);
				StickBgShadow.transform.position = new Vector3 (initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
				ismoveup = false;
				isindown = false;
				isinup = true;
				return;
			}
			StickMove.transform.position = new Vector3 (movestickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3 (movestickbgx, initstickbgy, initstickbgz);
			StickBgShadow.transform.position = new Vector3 (movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
			if (!stickactive) {
				stickactive = true;
				StickBgShadow.SetActive (true);
				StickBg.SetActive (true);
				StickMove.SetActive (true);
			}
		}
		//ket thuc
		
		
		if (ClientMoveBall.shoted || !EightBallTimeLine.initsafetime || TotalTimer.endgame) {
			// No shot handling while the ball is moving, before EightBallTimeLine's safe time
			// starts, or once the match ends.
			return;
		}
		// A received shot is used only if its hit number is exactly one past the local one, so
		// repeats and gaps are dropped. A turn number mismatch calls setnullUDP, yet the shot is
		// still taken.
		if(Messenger.isrecvforshootball){
			Messenger.isrecvforshootball = false;
			if (EightBallClientGamePlay.hitnum != Messenger.hitnumber - 1) {
				return;
			}
			if (EightBallClientGamePlay.turnnum != Messenger.turnnum - 1) {
				ShareNetWork.session.setnullUDP ();
			} else {
				EightBallClientGamePlay.turnnum = Messenger.turnnum;
			}
			
			// Ignored if a shot is already pending, sent or moving.
			if (stickshot || isrecv || ClientMoveBall.shotdeal || ClientMoveBall.shoted) {
				return;
			}
			
			// Turns the received angle into a direction: x = sin, y = -cos, so angle 0 gives (0,
			// -1).
			shootx = vmath.autoround (Math.Sin (Messenger.alpharecv));
			shooty = -vmath.autoround (Math.Cos (Messenger.alpharecv));
			shootz = 0;
			shoothitx = Messenger.hitx;
			shoothity = Messenger.hity;
			shootpower = Messenger.power;
			cuex = Messenger.cuex;
			cuey = Messenger.cuey;
			alphareceived = (float)Messenger.alpharecv;

			EightBallClientGamePlay.hitnum = Messenger.hitnumber;
			// Tells TotalTimer to stop its countdown at its next Update.
			TotalTimer.canceltime = true;
			
			isrecv = true;
		}
		
		// Two-phase hand-off. While ismovebeforehit is 0, MoveBeforeHit starts the cue animation
		// with the received angle. Once it reports 2, the stored shot goes to ClientMoveBall and
		// stickshot ends the wait.
		if(isrecv){

			EightBallTimeLine.checklownetwork = -100;
			EightBallTimeLine.checklownetwork2 = -100;
			// day la xu ly cho co before moving
			if (ClientClickManager.ismovebeforehit == 0) {
				checklownetwork = -100;
				checklownetwork2 = -100;
				ClientClickManager.MoveBeforeHit (alphareceived);
			} else if (ClientClickManager.ismovebeforehit == 2) {
				if(EightBallClientGamePlay.inupdaterecv){
					ShareNetWork.session.setnullUDP ();
				}
				ClientClickManager.ismovebeforehit = 0;
				ClientMoveBall.dx = shootx;
				ClientMoveBall.dy = shooty;
				ClientMoveBall.dz = shootz;
				ClientMoveBall.pw = shootpower;
				ClientMoveBall.hitx = shoothitx;
				ClientMoveBall.hity = shoothity;
				ClientMoveBall.cuex = cuex;
				ClientMoveBall.cuey = cuey;
				
				stickshot = true;
				sticksend = false;
				isrecv = false;
			}
			
		} else if (isrecvbeforeinit) {
			if (ClientClickManager.ismovebeforehit == 0) {
				checklownetwork = -100;
				checklownetwork2 = -100;
				ClientClickManager.MoveBeforeHit (alphareceived);
			} else if (ClientClickManager.ismovebeforehit == 2) {
				ClientClickManager.ismovebeforehit = 0;
				ClientMoveBall.dx = shootx;
				ClientMoveBall.dy = shooty;
				ClientMoveBall.dz = shootz;
				ClientMoveBall.pw = shootpower;
				ClientMoveBall.hitx = shoothitx;
				ClientMoveBall.hity = shoothity;
				ClientMoveBall.cuex = cuex;
				ClientMoveBall.cuey = cuey;
				
				stickshot = true;
				sticksend = false;
				isrecvbeforeinit = false;
			}
		}



		// The 12-second check comes before the 8-second one so that each stage fires once. For a
		// shot sent at t=10, a notice is queued just after t=18 and checklownetwork2 becomes that
		// time; if no new shot starts by about t=30, setnullUDP is called.
		if (EightBallClientGamePlay.isfinished) {
			checklownetwork2 = checklownetwork = -100;
		}  else 	if (Time.time - checklownetwork2 > 12 && checklownetwork2 > 0 && !EightBallClientGamePlay.isnewshot) {
			checklownetwork2 = -100;
			ShareNetWork.session.setnullUDP ();
		} else if (Time.time - checklownetwork > 8 && checklownetwork > 0 && !EightBallClientGamePlay.isnewshot) {
			checklownetwork = -100;
			checklownetwork2 = Time.time;
			EightBallClientGamePlay.arraymes.Add (VN.ketnoibichamxindoi);
		}
		
		
		
		// Local input is read only during the local player's own new shot, while no hole is being
		// chosen and the stick is not slid out.
		if (!EightBallClientGamePlay.batmes) {
			return;
		}
		if (!EightBallClientGamePlay.isnewshot) {
			return;
		}
		if(!EightBallClientGamePlay.isshootable){
			return;
		}
		if(EightBallClientGamePlay.isselecthole){
			return;
		}
		
		if (isindown) {
			return;
		}
		
		// Presses are ignored while EightBallMoveCueBall.firstmove is 2, 3, 6 or 7.
		if (Input.GetMouseButtonDown (0) && !flag) {
  			if(EightBallMoveCueBall.firstmove!=2 && EightBallMoveCueBall.firstmove!=3 && EightBallMoveCueBall.firstmove!=6 && EightBallMoveCueBall.firstmove !=7){
				Vector3 pos = vmath.get3Dposfrom2D (Input.mousePosition);
				ClientClickManager.downtouchstick = vmath.get3Dposfrom2D (Input.mousePosition);

				timedowntouch = Time.time;
				biendemtouch = 0;
			
				ychange = pos.y;
				var xchange = pos.x;
				
				if (ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && xchange <= MAX_DOWN_X && xchange >= MAX_UP_X) {
					firstychange = ychange;
					flag = true;
				}
			}

		}
		
		
		// tinh toan 
		if (Input.GetMouseButton (0) && flag) {
			// Leaving the x band cancels the pull. The stick follows only while the finger is
			// below its start and at most FIX_SIZE lower, and newsticky sums the per-frame moves.
			Vector3 mpos = vmath.get3Dposfrom2D (Input.mousePosition);
			if (mpos.x < MAX_UP_X || mpos.x > MAX_DOWN_X) {
				resetstick ();
				return;
			}
			if (firstychange - mpos.y <= FIX_SIZE && mpos.y <= firstychange) {
				newsticky = newsticky + mpos.y - ychange;
				StickMove.transform.position = new Vector3 (initstickx, newsticky, mpos.z);
				ychange = mpos.y;
				biendemtouch++;
				// Shadow alpha is 0.6 minus the pull fraction: a pull of 3 gives 0.5 and alpha
				// 0.1. Beyond 3.6 the last alpha stays.
				var per = Math.Abs ((newsticky - initsticky) / FIX_SIZE);
				if (.6f - per >= 0) {
					StickBgShadow.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, .6f - per);
				}

				// Pushes the cue stick back along angle plus pi by three times the fraction plus
				// LoadingControl.dichgay. It goes through screen space from the main camera's
				// world into the cue-stick camera's world.
				float pextra = per * 3 + LoadingControl.dichgay;
				Vector3 newpos1 = new Vector3 (ClientClickManager.fixpointforcuestick.x - pextra * (float)Math.Sin (ClientClickManager.alphaforcuestick + vmath.M_PI),
			                                  ClientClickManager.fixpointforcuestick.y + pextra * (float)Math.Cos (ClientClickManager.alphaforcuestick + vmath.M_PI), -1f);
				Vector3 tmp2 = maincamera.GetComponent<Camera> ().WorldToScreenPoint (newpos1);
				Vector3 tmp3 = cuestickcamera.GetComponent<Camera> ().ScreenToWorldPoint (tmp2);
				ClientClickManager.cuestick.transform.position = tmp3;
			}
			

		}
		
		// khi up khi down
		if (Input.GetMouseButtonUp (0) && flag) {
			// Fewer than 15 follow frames and under 0.2 s counts as a tap; it only asks
			// ClientClickManager for a guideline.
			if(biendemtouch < 15 && Time.time - timedowntouch < 0.2f ){
				biendemtouch = 0;
				ClientClickManager.veguideline = true;
				ClientClickManager.uptouchstick = vmath.get3Dposfrom2D (Input.mousePosition);
				resetstick();
				flag = false;
				return;
			}
			try {
				StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
				StickBgShadow.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, .6f);
				newsticky = initsticky;

				// Pulls of 0.7 or less are discarded.
				if (firstychange - ychange <= .7) {
					resetstick ();
					return;
				}
				
				// The cap comes from the local stick when the local player can shoot, otherwise
				// from the stick of table.sale.
				float realmaxpower = MAX_POWER_1;
				if(EightBallClientGamePlay.isshootable){
					realmaxpower = loadMaxPower(ShareNetWork.player.table.you.idstick);
				} else {
					realmaxpower = loadMaxPower(ShareNetWork.player.table.sale.idstick);
				}
	
				// Power is the pull past 0.7 over 5.3, times the cap. A pull of 3.35 with cap 1.0
				// gives 0.5; the longest pull, 6, gives exactly the cap.
				power = (Math.Abs (ychange - firstychange) - .7f) / MAX_UP_X * realmaxpower;
				if (power <= 0.01f) {

					resetstick ();
					return;
				}
				
				if(power > realmaxpower){
					power = realmaxpower;
				}
				
				// bat dau xu ly cho no di chuyen
				
				
				
				synShootVariables (HitPoint.hitpoint_x, HitPoint.hitpoint_y, power, myProgram.balls.ball [0].r.x, myProgram.balls.ball [0].r.y, ClientClickManager.alpha);
				
				flag = false;
				
				// ket thuc
			} catch (Exception) {
				ShareNetWork.session.setnullUDP ();
			}
		}
	}
	
	
	public static void movedownstick ()
	{
		ismovedown = true;
	}
	
	public static void moveupstick ()
	{
		ismoveup = true;
	}
	
	/// <summary>
	/// Sends the local shot as message 7 with the next hit number. Returns after resetstick if a
	/// shot was already sent, it is not a new shot, no drag is tracked, the game is finished or at
	/// most 1 s remains. The two process lists are cleared first, even when nothing is sent.
	/// </summary>
	private void synShootVariables (double hitx, double hity, double shotpower, double cueballx, double cuebally, double angle)
	{
		int hitnumber = EightBallClientGamePlay.hitnum + 1;
		
		EightBallMoveCueBall.listprocess.Clear ();
		ClientClickManager.listalphaprocess.Clear ();
				
		if (sticksend || !EightBallClientGamePlay.isnewshot || !flag || EightBallClientGamePlay.isfinished || EightBallTimeLine.timeRemaining <= 1) {
			resetstick ();
			return;
		}
		lock (EightBallClientGamePlay.locksend) {
				Message mm7 = new Message (7);

				myIO.writeInt (ShareNetWork.player.userid, mm7);
				myIO.writeInt (hitnumber, mm7);
				
				// Hit point, power and cue ball position are scaled by 10000 into shorts, so each
				// must lie within about ±3.2767 to keep its value.
				short shorthitx = (short)(Math.Round (hitx, 4) * 10000);
				short shorthity = (short)(Math.Round (hity, 4) * 10000);
				short shortpower = (short)(Math.Round (shotpower, 4) * 10000);
				short shortcueballx = (short)(Math.Round (cueballx, 4) * 10000);
				short shortcuebally = (short)(Math.Round (cuebally, 4) * 10000);
			
				// Only angles beyond ±2π change, and each loop runs to the other side of zero. For
				// 7, it becomes 0.717, then about -5.566, and stops.
				if (angle > 2 * vmath.M_PI) {
					while (angle > 0) {
						angle = angle - 2 * vmath.M_PI;
					}
				} else if (angle < -2 * vmath.M_PI) {
					while (angle < 0) {
						angle = angle + 2 * vmath.M_PI;
					}
				}			
				// The angle is kept to six decimals: 1.5707963 becomes 1570796.
				int intangle = (int)(Math.Round (angle, 6) * 1000000);
				
				myIO.writeShort (shorthitx, mm7);
				
				myIO.writeShort (shorthity, mm7);
				
				myIO.writeShort (shortpower, mm7);
				
				myIO.writeShort (shortcueballx, mm7);
				
				myIO.writeShort (shortcuebally, mm7);
				
				myIO.writeInt (intangle, mm7);
				
				myIO.writeShort (CallHole.hasselectedhole, mm7);
				
				// Message 7 ends with the selected hole, totaltime1 as a byte and a zero byte.
				myIO.writeByte (TotalTimer.totaltime1, mm7);
				
				myIO.writeByte (0, mm7);
			
				
				ShareNetWork.session.sendMessageUDP (mm7, 1);
			
			timeneedsendhitballmes = Time.time;
			needsendhitballmes = 1;
		}
		// After sending, the cue stick starts its move-before-hit step, the 8-second timer starts,
		// sticksend blocks a second send and the stick slides out.
		dichuyengiataogay ();
		checklownetwork = Time.time;

		GC.Collect ();
		
		sticksend = true;

		EightBallClientGamePlay.setparabeforeshot ();
		if (isinup || ismoveup) {
			ismoveup = false;
			movedownstick ();
		}
	}
	
	/// <summary>
	/// Puts ClientClickManager's move-before-hit step at phase 100 with position 9.
	/// </summary>
	public static void dichuyengiataogay ()
	{
		ClientClickManager.ismovebeforehit = 100;
		ClientClickManager.posforcuestickmovebeforehit = 9f;
	}
	
	/// <summary>
	/// Searches arrStick for the stick id. An id not found gives 0.8; sucmanh 0 to 7 maps to 0.8
	/// through 1.15, and any other value gives 1.2.
	/// </summary>
	private float loadMaxPower (int idstick)
	{
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			if (ShareNetWork.arrStick [i].id == idstick) {
				OStick tmpstick = ShareNetWork.arrStick [i];
				if (tmpstick.sucmanh == 0) {
					return MAX_POWER_1;
				}
				if (tmpstick.sucmanh == 1) {
					return MAX_POWER_2;
				}
				if (tmpstick.sucmanh == 2) {
					return MAX_POWER_3;
				}
				if (tmpstick.sucmanh == 3) {
					return MAX_POWER_4;
				}
				if (tmpstick.sucmanh == 4) {
					return MAX_POWER_5;
				}
				if (tmpstick.sucmanh == 5) {
					return MAX_POWER_6;
				}
				if (tmpstick.sucmanh == 6) {
					return MAX_POWER_7;
				}
				if (tmpstick.sucmanh == 7) {
					return MAX_POWER_8;
				}
				return MAX_POWER_9;
			}
		}
		
		return MAX_POWER_1;
	}
}
