using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using OfflineLowAIAssemblyCSharp;

/// <summary>
/// Turn state of the table against the computer (GamePlayLowAIComputerScene). Player 1 is the
/// player, who breaks; player 2 is the computer. Each shot's result comes to setparaaftershot and
/// goes through OfflineLowAIEightBallGameRule; a time-out from OfflineLowAIEightBallTimeLine sets the
/// action itself. Update applies the action as the two-player table does (1 play on, 3 the turn
/// passes, 2 and 7 a foul with the cue ball in hand for the other side, 6 the break passes, 0 the
/// shooter loses, 4 the shooter wins) and plays the computer's turns: it aims with the table
/// geometry of OfflineLowAIEightBall and shoots through OfflineLowAIStick.mastershootball.
/// </summary>
public class OfflineLowAIEightBallClientGamePlay : MonoBehaviour {

	public static bool initflag = false;
	public static OfflineLowAIEightBallGameRule gamerule;
	public static bool player1 = false;
	public static bool player2 = false;
	public static bool batmes = true;
	public static bool isnewshot = false;
	public static bool isfinished = false;
	public static bool isrecv = false;
	public static bool penalty = false;
	public static bool isselecthole = false;
	public static bool needinvisiblecallhole = false;
	public static bool isdoistick = false;
	public static int actioncode;
	public static int supactioncode;
	public static int decision;
	public static int oldshottype;
	public static int turnnum;
	public static float quittime;
	public static Vector3 cueballpos;
	public static List<string> arraymes = new List<string> ();

	// Group of the player: 0 not chosen yet, 1 the small balls (1-7), 2 the big balls (9-15).
	private static int groupplayer1;
	private static bool cueballpotted;
	private static bool newgroup;
	private static string foulreason;

	private const float MESSAGE_TIME = 1.5f;
	private const float END_TIME = 2f;
	// The computer looks at the table this long before it shoots.
	private const float THINK_TIME = 1.5f;
	// Cuts thinner than this (radians, about 70 degrees) are tried.
	private const float MAX_CUT = 1.22f;
	private const float BREAK_POWER = 0.8f;
	// Two ball diameters, the gap of a placed cue ball before the contact point.
	private const float PLACE_GAP = 1.3716f;
	private float wintime;
	private bool messageon;
	private int aistage;
	private float aitime;

	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public GameObject FrameLoading;

	void Start () {
		initflag = false;
		arraymes.Clear ();
		messageon = false;
		wintime = -100;
	}

	private void reStart () {
		gamerule = new OfflineLowAIEightBallGameRule (OfflineLowAIEightBallShotType.FIRST_SHOT);
		groupplayer1 = 0;
		player1 = true;
		player2 = false;
		penalty = false;
		isfinished = false;
		isrecv = false;
		batmes = true;
		isselecthole = false;
		isdoistick = false;
		cueballpotted = false;
		quittime = 0;
		turnnum = 1;
		oldshottype = -1;
		cueballpos = OfflineLowAIClientMoveBall.Ball[0].transform.position;
		vmath.initPointInCircle (OfflineLowAIClientClickManager.MAX_ANGLE_DIVIDE, OfflineLowAIClientClickManager.CUR_MAGNITUDE,
		                         cueballpos.x, cueballpos.y, OfflineLowAIClientClickManager.alpha);
		// The break is played with the cue ball in hand behind the head string.
		OfflineLowAIEightBallMoveCueBall.firstmove = 1;
		arraymes.Add (VN.chaomungthamgianguoichoiphabong);
		isnewshot = true;
	}

	public static void resetstaticvar () {
		initflag = false;
		player1 = player2 = false;
		isnewshot = false;
		isrecv = false;
		penalty = false;
		batmes = true;
		quittime = 0;
		arraymes.Clear ();
	}

	/// <summary>
	/// The shot is on its way (or the time is up): no new shot, no ball in hand, and the clock
	/// stops until the next turn.
	/// </summary>
	public static void setparabeforeshot () {
		penalty = false;
		isnewshot = false;
		OfflineLowAIEightBallMoveCueBall.firstmove = 0;
		OfflineLowAIEightBallMoveCueBall.setInvisibleAll ();
		OfflineLowAIEightBallTimeLine.resettimeline = true;
	}

	public static void setPosforCueBall () {
		OfflineLowAIClientMoveBall.setposforcueball = true;
	}

	public static void setparaaftershot (int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole,
	                                     int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall,
	                                     bool bigballinwall, int holeball8in, int numberballouttable, int[] bot) {
		oldshottype = gamerule.getshottype ();
		// The shooter's group, and whether it is cleared so that only the 8 is left to play: both
		// as they stood before this shot.
		bool small = shootersmall ();
		bool endgame = groupcleared (small);
		gamerule.setAllParas (ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole,
		                      ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		decision = gamerule.getDecision (endgame, small);
		actioncode = gamerule.getActionAfterDecision (decision, endgame);
		foulreason = foulmessage (oldshottype, endgame, decision);
		newgroup = false;
		if (actioncode != 0 && actioncode != 4) {
			if (oldshottype == OfflineLowAIEightBallShotType.FIRST_SHOT) {
				gamerule.changeShotType ();
			} else if (oldshottype == OfflineLowAIEightBallShotType.SHOT_BALL_NOT_SPEC && actioncode == 1) {
				int group = 0;
				for (int i = 0; i < numberballinhole && group == 0; i++) {
					if (bih[i] > 0 && bih[i] < 8) {
						group = 1;
					} else if (bih[i] > 8 && bih[i] < 16) {
						group = 2;
					}
				}
				groupplayer1 = player1 ? group : 3 - group;
				gamerule.changeShotType ();
				newgroup = true;
			}
		}
		cueballpotted = ball0inhole;
		isrecv = true;
	}

	private static bool shootersmall () {
		return player1 ? groupplayer1 == 1 : groupplayer1 == 2;
	}

	private static bool groupcleared (bool small) {
		return gamerule.getshottype () == OfflineLowAIEightBallShotType.SHOT_BALL_HAS_SPEC
			&& !(small ? gamerule.checksmallballnull () : gamerule.checkbigballnull ());
	}

	private static string foulmessage (int shottype, bool endgame, int dec) {
		if (dec == 2) {
			return VN.loidobongcaixuonglo;
		}
		if (dec == 3) {
			if (endgame || shottype == OfflineLowAIEightBallShotType.SHOT_BALL_HAS_SPEC) {
				return VN.loikochambongminh;
			}
			return shottype == OfflineLowAIEightBallShotType.FIRST_SHOT ? VN.loisobongchambangnho4 : VN.loichambongtam8truoc;
		}
		if (dec == 4) {
			return VN.loikhongbongnaovabang;
		}
		return VN.loidanhbong;
	}

	void Update () {
		if (!initflag) {
			if (!OfflineLowAIClientMoveBall.init) {
				return;
			}
			reStart ();
			initflag = true;
		}
		if (!messageon && arraymes.Count > 0) {
			StartCoroutine (CallMessage ());
		}
		if (isfinished) {
			// The result is read out before the menu comes back.
			if (wintime > 0 && Time.time - wintime > END_TIME && arraymes.Count == 0 && !messageon) {
				wintime = -100;
				winlosegame ();
			}
			return;
		}
		if (quittime > 0) {
			quittime = 0;
			isfinished = true;
			winlosegame ();
			return;
		}
		if (isrecv && !OfflineLowAIClientMoveBall.shoted) {
			isrecv = false;
			if (actioncode == 6 || actioncode == 7) {
				// A time-out: no shot was played.
				cueballpotted = false;
				newgroup = false;
				foulreason = VN.danhbongbiloi;
			}
			doaction ();
		}
		if (player2 && isnewshot) {
			computerturn ();
		}
	}

	private void doaction () {
		if (actioncode == 0 || actioncode == 4) {
			// The player wins when the player pots the 8 last, or the computer loses on it.
			bool playerwins = (actioncode == 4) == player1;
			arraymes.Add (playerwins ? VN.nguoichoithangmaythua : VN.nguoichoithuamaythang);
			isfinished = true;
			isnewshot = false;
			wintime = Time.time;
			OfflineLowAIEightBallTimeLine.resettimeline = true;
			return;
		}
		if (newgroup) {
			arraymes.Add (groupplayer1 == 1 ? VN.nguoichoimaumaykhoang : VN.nguoikhoangmaymau);
		}
		bool foul = actioncode == 2 || actioncode == 7;
		if (foul) {
			arraymes.Add (foulreason);
		}
		if (actioncode != 1) {
			player1 = !player1;
			player2 = !player2;
		}
		if (foul) {
			arraymes.Add (player1 ? VN.denluotnguoichoidichuyenbongcai : VN.denluotmaydichuyenbongcai);
		} else if (actioncode != 1) {
			arraymes.Add (player1 ? VN.denluotnguoichoi : VN.denluotnguoimay);
		}
		penalty = foul;
		OfflineLowAIEightBallMoveCueBall.firstmove = foul ? 5 : (actioncode == 6 ? 1 : 0);
		if (cueballpotted) {
			OfflineLowAIClientMoveBall.getballfromhole = true;
		} else {
			cueballpos = vmath.getTableCorFromCore (myProgram.balls.ball[0].r);
			setPosforCueBall ();
		}
		cueballpotted = false;
		OfflineLowAIClientClickManager.firstendshot = true;
		// The power strip is the player's: it slides away on the computer's turns.
		if (player1 && (OfflineLowAIStick.isindown || OfflineLowAIStick.ismovedown)) {
			OfflineLowAIStick.ismovedown = false;
			OfflineLowAIStick.moveupstick ();
		} else if (player2 && (OfflineLowAIStick.isinup || OfflineLowAIStick.ismoveup)) {
			OfflineLowAIStick.ismoveup = false;
			OfflineLowAIStick.movedownstick ();
		}
		aistage = 0;
		turnnum = 1;
		isnewshot = true;
		OfflineLowAIEightBallTimeLine.setclienttimeline = true;
	}

	// The computer's turn. With the cue ball in hand it first puts it where a straight pot lies
	// open; after THINK_TIME it plays the open pot with the thinnest cut or, with none open, straight
	// at the nearest ball it may hit.
	private void computerturn () {
		if (OfflineLowAIClientMoveBall.getballfromhole || OfflineLowAIClientMoveBall.setposforcueball) {
			return;
		}
		if (aistage == 0) {
			if (penalty) {
				placecueball ();
			}
			aistage = 1;
			aitime = Time.time;
		} else if (aistage == 1 && Time.time - aitime > THINK_TIME && OfflineLowAIClientClickManager.ismovebeforehit == 0) {
			aistage = 2;
			computershot ();
		}
	}

	private static bool legalball (int i) {
		if (myProgram.balls.ball[i].in_game == 0) {
			return false;
		}
		int st = gamerule.getshottype ();
		if (st == OfflineLowAIEightBallShotType.FIRST_SHOT) {
			return true;
		}
		if (st == OfflineLowAIEightBallShotType.SHOT_BALL_NOT_SPEC) {
			return i != 8;
		}
		bool small = shootersmall ();
		if (groupcleared (small)) {
			return i == 8;
		}
		return small ? i < 8 : i > 8;
	}

	// The open pot from cue with the thinnest cut: the ball's path to the pocket and the cue
	// ball's path to the contact point both clear. Returns the ball, or -1.
	private static int findpot (Vector3 cue, out float angle, out float power) {
		int best = -1;
		float bestcut = MAX_CUT;
		angle = power = 0;
		for (int i = 1; i < 16; i++) {
			if (!legalball (i)) {
				continue;
			}
			Vector3 ball = vmath.getTableCorFromCore (myProgram.balls.ball[i].r);
			for (int k = 0; k < 6; k++) {
				Vector3 hole = OfflineLowAIEightBall.getaipos (k);
				if (OfflineLowAIEightBall.checkAIballcollision (ball, i, hole)) {
					continue;
				}
				float tohole = OfflineLowAIEightBall.getanglefromballtohole (ball, hole);
				Vector3 contact = OfflineLowAIEightBall.getpointfromcueballtodestball (ball, tohole);
				float a = OfflineLowAIEightBall.getAnglefromcueballtodestball (cue, contact);
				float cut = Math.Abs (anglediff (a, tohole));
				if (cut >= bestcut || vmath.magnitude (cue, contact) < OfflineLowAIEightBall.RADIUS) {
					continue;
				}
				if (!OfflineLowAIEightBall.checkcueballtodestballcollision (cue, OfflineLowAIEightBall.getphaptuyencueball (cue, a),
				                                                           contact, OfflineLowAIEightBall.getphaptuyendestball (contact, a), i)) {
					continue;
				}
				best = i;
				bestcut = cut;
				angle = a;
				power = potpower (vmath.magnitude (cue, contact), vmath.magnitude (ball, hole), cut);
			}
		}
		return best;
	}

	// Enough pace for the ball to reach the pocket after the cue ball's run, cut losses included.
	private static float potpower (float cuerun, float ballrun, float cut) {
		float c = (float)Math.Cos (cut);
		float p = 0.25f + 0.02f * cuerun + 0.03f * ballrun / (c * c);
		return Math.Min (p, BREAK_POWER);
	}

	private static float anglediff (float a, float b) {
		double d = a - b;
		while (d > Math.PI) {
			d -= 2 * Math.PI;
		}
		while (d < -Math.PI) {
			d += 2 * Math.PI;
		}
		return (float)d;
	}

	// Ball in hand: the spot PLACE_GAP behind the contact point of a straight pot, on the table and
	// clear of the other balls, with both paths open.
	private void placecueball () {
		float angle, power;
		if (findpot (cueballpos, out angle, out power) >= 0) {
			return;
		}
		for (int i = 1; i < 16; i++) {
			if (!legalball (i)) {
				continue;
			}
			Vector3 ball = vmath.getTableCorFromCore (myProgram.balls.ball[i].r);
			for (int k = 0; k < 6; k++) {
				Vector3 hole = OfflineLowAIEightBall.getaipos (k);
				float tohole = OfflineLowAIEightBall.getanglefromballtohole (ball, hole);
				Vector3 contact = OfflineLowAIEightBall.getpointfromcueballtodestball (ball, tohole);
				Vector3 spot = new Vector3 (contact.x + PLACE_GAP * (float)Math.Sin (tohole), contact.y - PLACE_GAP * (float)Math.Cos (tohole), 0);
				if (!vmath.checkingametable (spot, OfflineLowAIClientMoveBall.Ball)) {
					continue;
				}
				if (findpot (spot, out angle, out power) >= 0) {
					cueballpos = spot;
					setPosforCueBall ();
					return;
				}
			}
		}
	}

	private void computershot () {
		float angle, power;
		if (findpot (cueballpos, out angle, out power) < 0) {
			int nearest = -1;
			for (int i = 1; i < 16; i++) {
				if (legalball (i) && (nearest < 0 || vmath.magnitude (cueballpos, vmath.getTableCorFromCore (myProgram.balls.ball[i].r))
				                      < vmath.magnitude (cueballpos, vmath.getTableCorFromCore (myProgram.balls.ball[nearest].r)))) {
					nearest = i;
				}
			}
			Vector3 ball = nearest < 0 ? new Vector3 (1.25f, 0, 0) : vmath.getTableCorFromCore (myProgram.balls.ball[nearest].r);
			angle = OfflineLowAIEightBall.getAnglefromcueballtodestball (cueballpos, ball);
			power = gamerule.getshottype () == OfflineLowAIEightBallShotType.FIRST_SHOT ? BREAK_POWER : potpower (vmath.magnitude (cueballpos, ball), 5f, 0);
		}
		OfflineLowAIClientClickManager.alpha = angle;
		vmath.initPointInCircle (OfflineLowAIClientClickManager.MAX_ANGLE_DIVIDE, OfflineLowAIClientClickManager.CUR_MAGNITUDE,
		                         cueballpos.x, cueballpos.y, angle);
		Vector3 dir = vmath.dirShot ();
		setparabeforeshot ();
		OfflineLowAIStick.mastershootball (-dir.x, -dir.y, dir.z, 0, 0, power, cueballpos.x, cueballpos.y, angle);
	}

	private IEnumerator CallMessage () {
		messageon = true;
		sFrameMessage.SetActive (true);
		stvMessage.SetActive (true);
		stvMessage.GetComponent<UILabel> ().text = arraymes[0];
		arraymes.RemoveAt (0);
		iTween.MoveTo (sFrameMessage, sPivotOnMessage.transform.position, 0.75f);
		yield return new WaitForSeconds (MESSAGE_TIME);
		iTween.MoveTo (sFrameMessage, sPivotOffMessage.transform.position, 0.5f);
		yield return new WaitForSeconds (0.5f);
		stvMessage.GetComponent<UILabel> ().text = string.Empty;
		messageon = false;
	}

	// The game is over or left: the statics of the table are cleared and the menu comes back.
	private void winlosegame () {
		OfflineLowAIClientMoveBall.resetstaticvar ();
		OfflineLowAIEightBallTimeLine.resetstaticvar ();
		OfflineLowAIEightBallMoveCueBall.resetstaticvar ();
		resetstaticvar ();
		if (ShareNetWork.player != null) {
			ShareNetWork.iGameOver = 2;
		}
		FrameLoading.SetActive (true);
	}
}
