using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using OfflineAssemblyCSharp;

/// <summary>
/// Turn state of the two-player table (GamePlayComputerScene). Player 1 breaks from the kitchen.
/// OfflineClientMoveBall hands each shot's result to setparaaftershot, which asks
/// OfflineEightBallGameRule for the decision and the action; a time-out from
/// OfflineEightBallTimeLine sets the action itself. Update then applies the action: 1 the shooter
/// plays on, 3 the turn passes, 2 and 7 a foul (the other player gets the cue ball in hand),
/// 6 the break passes to the other player, 0 the shooter loses, 4 the shooter wins. The first
/// ball potted on the open table after the break gives the shooter that group.
/// </summary>
public class OfflineEightBallClientGamePlay : MonoBehaviour {

	public static bool initflag = false;
	public static OfflineEightBallGameRule gamerule;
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
	// The cue each player shoots with (OfflineStick and OfflineHitPoint read its power and spin).
	public static int idp1;
	public static int idp2;
	public static float quittime;
	public static Vector3 cueballpos;
	public static List<string> arraymes = new List<string> ();

	// Group of player 1: 0 not chosen yet, 1 the small balls (1-7), 2 the big balls (9-15).
	private static int groupplayer1;
	private static bool cueballpotted;
	private static bool newgroup;
	private static string foulreason;

	private const float MESSAGE_TIME = 1.5f;
	private const float END_TIME = 2f;
	private float wintime;
	private bool messageon;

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
		gamerule = new OfflineEightBallGameRule (OfflineEightBallShotType.FIRST_SHOT);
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
		idp1 = idp2 = ShareNetWork.player != null ? ShareNetWork.player.idstick : 1;
		cueballpos = OfflineClientMoveBall.Ball[0].transform.position;
		vmath.initPointInCircle (OfflineClientClickManager.MAX_ANGLE_DIVIDE, OfflineClientClickManager.CUR_MAGNITUDE,
		                         cueballpos.x, cueballpos.y, OfflineClientClickManager.alpha);
		// The break is played with the cue ball in hand behind the head string.
		OfflineEightBallMoveCueBall.firstmove = 1;
		arraymes.Add (VN.chaomungchoioffile2nguoi);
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
		OfflineEightBallMoveCueBall.firstmove = 0;
		OfflineEightBallMoveCueBall.setInvisibleAll ();
		OfflineEightBallTimeLine.resettimeline = true;
	}

	public static void setPosforCueBall () {
		OfflineClientMoveBall.setposforcueball = true;
	}

	public static void setparaaftershot (int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole,
	                                     int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall,
	                                     bool bigballinwall, int holeball8in, int numberballouttable, int[] bot) {
		oldshottype = gamerule.getshottype ();
		// The shooter's group, and whether it is cleared so that only the 8 is left to play: both
		// as they stood before this shot.
		bool small = player1 ? groupplayer1 == 1 : groupplayer1 == 2;
		bool endgame = oldshottype == OfflineEightBallShotType.SHOT_BALL_HAS_SPEC
			&& !(small ? gamerule.checksmallballnull () : gamerule.checkbigballnull ());
		gamerule.setAllParas (ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole,
		                      ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		decision = gamerule.getDecision (endgame, small);
		actioncode = gamerule.getActionAfterDecision (decision, endgame);
		foulreason = foulmessage (oldshottype, endgame, decision);
		newgroup = false;
		if (actioncode != 0 && actioncode != 4) {
			if (oldshottype == OfflineEightBallShotType.FIRST_SHOT) {
				gamerule.changeShotType ();
			} else if (oldshottype == OfflineEightBallShotType.SHOT_BALL_NOT_SPEC && actioncode == 1) {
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

	private static string foulmessage (int shottype, bool endgame, int dec) {
		if (dec == 0) {
			return VN.loidodanhbongcai;
		}
		if (dec == 2) {
			return VN.loidobongcairoixuonglo;
		}
		if (dec == 3) {
			if (endgame || shottype == OfflineEightBallShotType.SHOT_BALL_HAS_SPEC) {
				return VN.loidokhongdanhbongdachon;
			}
			return shottype == OfflineEightBallShotType.FIRST_SHOT ? VN.loisobongchambangnho4 : VN.loichambongtam8truoc;
		}
		if (dec == 4) {
			return VN.loidokhongcobinaovabang;
		}
		return VN.dodanhbongbiloi;
	}

	void Update () {
		if (!initflag) {
			if (!OfflineClientMoveBall.init) {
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
		if (isrecv && !OfflineClientMoveBall.shoted) {
			isrecv = false;
			if (actioncode == 6 || actioncode == 7) {
				// A time-out: no shot was played.
				cueballpotted = false;
				newgroup = false;
				foulreason = VN.dodanhbongbiloi;
			}
			doaction ();
		}
	}

	private void doaction () {
		if (actioncode == 0 || actioncode == 4) {
			bool win = actioncode == 4;
			if (player1) {
				arraymes.Add (win ? VN.nguoichoi1thangnguoichoi2thua : VN.nguoichoi1thuanguoichoi2thang);
			} else {
				arraymes.Add (win ? VN.nguoichoi2thangnguoichoi1thua : VN.nguoichoi2thuanguoichoi1thang);
			}
			isfinished = true;
			isnewshot = false;
			wintime = Time.time;
			OfflineEightBallTimeLine.resettimeline = true;
			return;
		}
		if (newgroup) {
			arraymes.Add (groupplayer1 == 1 ? VN.nguoichoi1maunguoichoi2khoang : VN.nguoichoi1khoangnguoichoi2mau);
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
			arraymes.Add (player1 ? VN.denluotnguoi1bandichuyencai : VN.denluotnguoichoi2dichuyenbongcai);
		} else if (actioncode != 1) {
			arraymes.Add (player1 ? VN.denluotnguoi1 : VN.denluotnguoi2);
		}
		penalty = foul;
		OfflineEightBallMoveCueBall.firstmove = foul ? 5 : (actioncode == 6 ? 1 : 0);
		if (cueballpotted) {
			OfflineClientMoveBall.getballfromhole = true;
		} else {
			cueballpos = vmath.getTableCorFromCore (myProgram.balls.ball[0].r);
			setPosforCueBall ();
		}
		cueballpotted = false;
		OfflineClientClickManager.firstendshot = true;
		if (OfflineStick.isindown || OfflineStick.ismovedown) {
			OfflineStick.ismovedown = false;
			OfflineStick.moveupstick ();
		}
		turnnum = 1;
		isnewshot = true;
		OfflineEightBallTimeLine.setclienttimeline = true;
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
		OfflineClientMoveBall.resetstaticvar ();
		OfflineEightBallTimeLine.resetstaticvar ();
		OfflineEightBallMoveCueBall.resetstaticvar ();
		resetstaticvar ();
		if (ShareNetWork.player != null) {
			ShareNetWork.iGameOver = 2;
		}
		FrameLoading.SetActive (true);
	}
}
