/*
 * Turn state and rules of an online match (GamePlayScene). Both players' clients replay every
 * shot from the server's echo with the same physics, and each judges the shot here with the same
 * rules (OfflineEightBallGameRule), so both agree on fouls, turns and the winner without the server
 * knowing the rules. What the server is told and answers (Messenger.cs and the server's
 * Protocol.cs list the bodies):
 *   - the shot (7) is played on both clients from the server's echo, which carries the turn
 *     number (turnnum, the server's count of turns);
 *   - when a shot ends, setparaaftershot judges it and the client reports the result (110: turn,
 *     next shooter, winner or -1); the server opens the next turn to that shooter, or ends the
 *     match (12 to both, with the gold moved);
 *   - when the shot clock runs out with no shot, the client says so (111); the server ends that
 *     turn for both (11, code 6 on the break, 7 later) and both pass the turn (turnnum + 1);
 *   - a concession (98) or the end of a player's total time also ends with 12.
 * Action codes (getActionAfterDecision, plus the server's 6 and 7): 0 the shooter loses (8 ball
 * down illegally), 1 the shooter plays on, 2 foul: the opponent plays with the cue ball in hand,
 * 3 the turn passes, 4 the shooter wins (8 ball down legally), 6 time out on the break: the
 * opponent breaks, 7 time out: the opponent plays with the cue ball in hand.
 * The rooms' rules (as the venue cards tell them): rooms 0 and 1 standard; rooms 2, 3 and 7 (and
 * tournaments 1 to 3) call the pocket of the 8, which must drop there; rooms 4 to 6 (and
 * tournament 4) call a pocket for every shot after the break: only a ball of one's own group in
 * the called pocket keeps the turn, and the 8 must drop in the called pocket. Room 7 (all-in) is
 * the best of 3 games: the result screen shows each game, the stake goes with the series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class EightBallClientGamePlay : MonoBehaviour
{
	// Stick, HitPoint and EightBallMoveCueBall send under this one lock.
	public static readonly object locksend = new object ();
	public static List<string> arraymes = new List<string> ();
	public static bool batmes = true, initflag, inupdaterecv, isdoistick, isfinished, isnewshot, isrecv;
	public static bool isselecthole, isshootable, khongphaicophabong, needinvisiblecallhole, penalty;
	public static int actioncode = -1, supactioncode = -2, decision = -1, oldshottype = -1, hasselecthole = -1;
	public static int hitnum, turnnum, tourid;
	public static Vector3 cueballpos;
	public static double cueballposxindouble, cueballposyindouble, cueballposzindouble;

	public static OfflineEightBallGameRule gamerule;
	/// <summary>Whose shot is being played or judged: true for this client's player.</summary>
	public static bool shooterisme;
	/// <summary>This player's group: 0 open table, 1 small balls (1-7), 2 big balls (9-15).</summary>
	public static int mygroup;
	/// <summary>The match is decided on this client and the screen is about to go to the result.</summary>
	public static bool gameover;
	private static bool timeoutsent;
	private static int turnstarthit;
	private static float overtime = -1f;
	// The series score this game started with; the next game's start may come before this game ends here.
	private static string startratio;

	private const int HAND_NONE = 0, HAND_KITCHEN = 1, HAND_ANYWHERE = 2;

	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public GameObject poker;
	public GameObject callp1, callp2, callp3, callp4, callp5, callp6;
	public GameObject FrameRangoai;
	private bool endruniteew;

	/// <summary>
	/// Pocket number on screen (1..6) to the engine's pocket index; -1 stays -1.
	/// </summary>
	public static int hamchuyendoilo (int lo)
	{
		return lo < 0 ? -1 : lo - 1;
	}

	/// <summary>
	/// True while the break has not been played.
	/// </summary>
	public static bool checkcophabong ()
	{
		return gamerule == null || gamerule.getshottype () == EightBallShotType.FIRST_SHOT;
	}

	public static void setparabeforeshot ()
	{
		penalty = false;
		isnewshot = false;
		EightBallMoveCueBall.firstmove = 0;
		EightBallTimeLine.resettimeline = true;
	}

	/// <summary>
	/// The cue ball was put somewhere by hand (EightBallMoveCueBall set cueballpos*indouble): the
	/// physics takes the same place.
	/// </summary>
	public static void setPosforCueBall ()
	{
		ClientMoveBall.setposforcueball ();
	}

	public static void resetstaticvar ()
	{
		batmes = true;
		initflag = inupdaterecv = isdoistick = isfinished = isnewshot = isrecv = false;
		isselecthole = isshootable = khongphaicophabong = needinvisiblecallhole = penalty = false;
		actioncode = -1;
		supactioncode = -2;
		decision = -1;
		oldshottype = -1;
		hasselecthole = -1;
		hitnum = turnnum = 0;
		tourid = -1;
		arraymes.Clear ();
		gamerule = null;
		mygroup = 0;
		gameover = timeoutsent = false;
		turnstarthit = 0;
		overtime = -1f;
	}

	/// <summary>
	/// The shot has ended on this client (ClientMoveBall, with what myProgram recorded): judge it,
	/// tell the server, and let Update carry out the result.
	/// </summary>
	public static void setparaaftershot (int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole,
		int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall,
		int holeball8in, bool holeselectedhasballin, bool holeselectedhasbigball, bool holeselectedhassmallball,
		int numberballouttable, int[] bot)
	{
		if (gamerule == null || isfinished) {
			return;
		}
		shooterisme = isshootable;
		int shootergroup = shooterisme ? mygroup : (mygroup == 0 ? 0 : 3 - mygroup);
		bool balcol = shootergroup == 1;
		oldshottype = gamerule.getshottype ();
		// The shooter is on the 8 when none of its own group was left before this shot.
		bool endgame = shootergroup != 0 && !(balcol ? gamerule.checksmallballnull () : gamerule.checkbigballnull ());
		gamerule.setAllParas (ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, ball8inhole,
			bih, numberballinwall, smallballinwall, bigballinwall);
		decision = gamerule.getDecision (endgame, balcol);
		actioncode = gamerule.getActionAfterDecision (decision, endgame);
		supactioncode = decision;
		int called = hamchuyendoilo (CallHole.hasselectedhole);
		if (callallpockets () && oldshottype == EightBallShotType.SHOT_BALL_HAS_SPEC && actioncode == 1
			&& !(balcol ? holeselectedhassmallball : holeselectedhasbigball)) {
			// Own ball down, but not in the called pocket: the turn passes.
			actioncode = 3;
		}
		if ((callallpockets () || call8pocket ()) && actioncode == 4 && holeball8in != called) {
			actioncode = 0;
		}
		if (oldshottype == EightBallShotType.FIRST_SHOT) {
			gamerule.changeShotType ();
		} else if (oldshottype == EightBallShotType.SHOT_BALL_NOT_SPEC && actioncode == 1) {
			// Open table: the first ball potted gives the shooter its group.
			for (int i = 0; i < numberballinhole; i++) {
				if (bih[i] > 0 && bih[i] != 8) {
					int g = bih[i] < 8 ? 1 : 2;
					mygroup = shooterisme ? g : 3 - g;
					gamerule.changeShotType ();
					arraymes.Add (mygroup == 1 ? VN.bansedanhbongmau : VN.bansedanhbongkhoang);
					break;
				}
			}
		}
		khongphaicophabong = true;
		if (ball0inhole && actioncode != 0 && actioncode != 4) {
			ClientMoveBall.callgetballfromhole ();
		}
		int me = ShareNetWork.player.userid, other = ShareNetWork.player.table.sale.userid;
		int shooter = shooterisme ? me : other, nonshooter = shooterisme ? other : me;
		int winner = actioncode == 4 ? shooter : actioncode == 0 ? nonshooter : -1;
		int next = actioncode == 1 ? shooter : nonshooter;
		lock (locksend) {
			Message m = new Message (110);
			myIO.writeInt (me, m);
			myIO.writeInt (turnnum, m);
			myIO.writeInt (winner == -1 ? next : -1, m);
			myIO.writeInt (winner, m);
			ShareNetWork.session.sendMessageUDP (m, 1);
		}
		isrecv = true;
	}

	// Rooms 4 to 6 and tournament 4: a pocket is called for every shot.
	private static bool callallpockets ()
	{
		return tourid >= 4 && tourid <= 6 && ShareNetWork.player.tourId < 0 || ShareNetWork.player.tourId > 3;
	}

	// Rooms 2, 3 and 7 and tournaments 1 to 3: the pocket of the 8 is called.
	private static bool call8pocket ()
	{
		int tour = ShareNetWork.player.tourId;
		return tour < 0 ? tourid == 2 || tourid == 3 || tourid == 7 : tour >= 1 && tour <= 3;
	}

	// A pocket is to be called before this player's shot.
	private static bool needcall ()
	{
		if (checkcophabong ()) {
			return false;
		}
		if (callallpockets ()) {
			return true;
		}
		return call8pocket () && mygroup != 0 && !(mygroup == 1 ? gamerule.checksmallballnull () : gamerule.checkbigballnull ());
	}

	void OnEnable ()
	{
		initflag = false;
		endruniteew = false;
	}

	private void reStart ()
	{
		resetstaticvar ();
		gamerule = new OfflineEightBallGameRule (EightBallShotType.FIRST_SHOT);
		tourid = ShareNetWork.player.table.tourid;
		startratio = ShareNetWork.ratio;
		isshootable = playcontrol.isshootable;
		isnewshot = playcontrol.isnewshot;
		shooterisme = isshootable;
		CallHole.hasselectedhole = -1;
		EightBallMoveCueBall.firstmove = isshootable ? 1 : 0;
		Messenger.isrecvforgameover = false;
		cueballpos = ClientMoveBall.Ball[0].transform.position;
		cueballposxindouble = cueballpos.x;
		cueballposyindouble = cueballpos.y;
		cueballposzindouble = cueballpos.z;
		ClientClickManager.corcueball3d = cueballpos;
		AssemblyCSharp.vmath.initPointInCircle (ClientClickManager.MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, ClientClickManager.alpha);
		TotalTimer.totaltime1 = playcontrol.totaltime1;
		TotalTimer.totaltime2 = playcontrol.totaltime2;
		hidecallhole ();
		arraymes.Add (isshootable ? VN.chaomungbanthamgiachoibanphabong : VN.chaomungbanthamgiachoidoithuphabong);
	}

	void Update ()
	{
		if (!initflag) {
			if (!ClientMoveBall.init) {
				return;
			}
			reStart ();
			initflag = true;
		}
		if (arraymes.Count > 0 && !endruniteew) {
			StartCoroutine ("CallMessage");
		}
		if (needinvisiblecallhole) {
			needinvisiblecallhole = false;
			hidecallhole ();
		}
		if (isdoistick) {
			isdoistick = false;
			showstick ();
		}
		if (gameover) {
			// The result stays on the table a moment; the server's 12 (gold, xp) comes first, or
			// the screen goes on without it.
			float wait = Messenger.isrecvforgameover ? 2.5f : 6f;
			if (overtime > 0 && Time.time - overtime > wait) {
				overtime = -1f;
				leave ();
			}
			return;
		}
		if (isrecv) {
			isrecv = false;
			treatactioncode ();
			return;
		}
		// The server ended the match while no shot was under way here: a concession, or the end
		// of a player's total time.
		if (Messenger.isrecvforgameover && Messenger.turnnumgameover <= turnnum && !shotunderway ()) {
			bool iwon = ShareNetWork.player.table.iwin == 0;
			finish (iwon, iwon ? ShareNetWork.player.table.sale.name + VN.cachdabocuoc : VN.banthuacuoc, true);
			return;
		}
		if (EightBallTimeLine.hasendtimeline && !timeoutsent && !isfinished && hitnum == turnstarthit && !shotunderway ()) {
			timeoutsent = true;
			lock (locksend) {
				Message m = new Message (111);
				myIO.writeInt (ShareNetWork.player.userid, m);
				myIO.writeInt (turnnum, m);
				ShareNetWork.session.sendMessageUDP (m, 1);
			}
		}
	}

	private static bool shotunderway ()
	{
		return Stick.sticksend || Stick.stickshot || Stick.isrecv || ClientMoveBall.shoted || ClientMoveBall.shotdeal
			|| ClientClickManager.ismovebeforehit != 0;
	}

	// Carries out the judged shot, or the server's end of a turn that ran out of time.
	private void treatactioncode ()
	{
		bool wasme = shooterisme;
		switch (actioncode) {
		case 0:
			finish (!wasme, wasme ? VN.banthuacuoc : VN.banthangcuoc, false);
			break;
		case 4:
			finish (wasme, wasme ? VN.banthangcuoc : VN.banthuacuoc, false);
			break;
		case 1:
			newturn (wasme, HAND_NONE);
			break;
		case 2:
			arraymes.Add (wasme ? foulreason () : (decision == 2 ? VN.banduocdichuyenbongcai : VN.banduocdichuyenbongcaidodoithudanhloi));
			newturn (!wasme, HAND_ANYWHERE);
			break;
		case 6:
		case 7:
			turnnum++;
			if (wasme) {
				arraymes.Add (VN.banbimatluotdanh);
			}
			newturn (!wasme, actioncode == 6 ? HAND_KITCHEN : HAND_ANYWHERE);
			break;
		default:
			newturn (!wasme, HAND_NONE);
			break;
		}
	}

	// What the shooter is told about its foul, by the rule's decision code (its meaning depends
	// on the shot type: on the break, 3 is fewer than 4 balls at a cushion).
	private static string foulreason ()
	{
		if (decision == 2) {
			return VN.loidobongcaixuonglo;
		}
		if (decision == 3) {
			if (oldshottype == EightBallShotType.FIRST_SHOT) {
				return VN.loisobongchambangnho4;
			}
			return oldshottype == EightBallShotType.SHOT_BALL_NOT_SPEC ? VN.loichambongtam8truoc : VN.loikochambongminh;
		}
		if (decision == 4) {
			return VN.loikhongbongnaovabang;
		}
		return VN.danhbongbiloi;
	}

	private void newturn (bool me, int hand)
	{
		// The last shot has been dealt with: the next one may come, the cue ball may be moved.
		ClientMoveBall.shotdeal = false;
		shooterisme = me;
		isshootable = me;
		isnewshot = true;
		penalty = me && hand == HAND_ANYWHERE;
		EightBallMoveCueBall.firstmove = !me ? 0 : hand == HAND_KITCHEN ? 1 : hand == HAND_ANYWHERE ? 5 : 0;
		CallHole.hasselectedhole = -1;
		hasselecthole = -1;
		isselecthole = false;
		hidecallhole ();
		bool call = me && needcall ();
		if (call) {
			// The pocket is called before aiming.
			isselecthole = true;
			CallHole.cantouch = true;
			poker.SetActive (true);
		}
		if (me) {
			arraymes.Add ((call ? VN.banduocgoilo : string.Empty) + VN.denluotban);
			if (Stick.isindown || Stick.ismovedown) {
				Stick.ismovedown = false;
				Stick.moveupstick ();
			}
		} else if (Stick.isinup || Stick.ismoveup) {
			Stick.ismoveup = false;
			Stick.movedownstick ();
		}
		Stick.sticksend = false;
		showstick ();
		timeoutsent = false;
		turnstarthit = hitnum;
		EightBallTimeLine.resettimeline = true;
		EightBallTimeLine.setclienttimeline = true;
	}

	// The game is decided (forfeit: by a concession, which ends an all-in series too): the result
	// goes to the table the result screens read.
	private void finish (bool iwon, string why, bool forfeit)
	{
		isfinished = true;
		gameover = true;
		overtime = Time.time;
		isnewshot = false;
		isshootable = false;
		isselecthole = false;
		hidecallhole ();
		TotalTimer.endgame = true;
		Table t = ShareNetWork.player.table;
		t.iwin = iwon ? 0 : 1;
		if (t.tourid == 7) {
			// The series so far is in the start's ratio, "nick:wins of that nick:wins of the other".
			string[] ratio = (startratio ?? string.Empty).Split (':');
			int a = 0, b = 0;
			if (ratio.Length == 3 && int.TryParse (ratio[1], out a) && int.TryParse (ratio[2], out b) && !ratio[0].Equals (ShareNetWork.player.nick)) {
				int x = a;
				a = b;
				b = x;
			}
			t.iwintattay1 = a + (iwon ? 1 : 0);
			t.iwintattay2 = b + (iwon ? 0 : 1);
			t.tattay = forfeit || t.iwintattay1 >= 2 || t.iwintattay2 >= 2;
		}
		arraymes.Add (why);
		if (Stick.isinup || Stick.ismoveup) {
			Stick.ismoveup = false;
			Stick.movedownstick ();
		}
	}

	// To the Game scene, where Control shows the result (1, or 10 for the all-in room).
	private void leave ()
	{
		ShareNetWork.iGameOver = ShareNetWork.player.table.tourid == 7 ? 10 : 1;
		MainListAudio.numsound = 100;
		ClientClickManager.resetposforguideline ();
		ClientMoveBall.setVisibleAllBallAndShadow (false);
		ClientClickManager.resetstaticvar ();
		ClientMoveBall.resetstaticvar ();
		EightBallTimeLine.resetstaticvar ();
		Stick.resetstaticvar ();
		EightBallMoveCueBall.resetstaticvar ();
		Messenger.resetstaticvar ();
		resetstaticvar ();
		// Kept until the next match starts, so nothing treats the way out as a lost connection.
		isfinished = true;
		FrameRangoai.SetActive (true);
	}

	private void hidecallhole ()
	{
		poker.SetActive (false);
		callp1.SetActive (false);
		callp2.SetActive (false);
		callp3.SetActive (false);
		callp4.SetActive (false);
		callp5.SetActive (false);
		callp6.SetActive (false);
	}

	// The cue of the player whose turn it is.
	private static void showstick ()
	{
		if (ClientClickManager.cuestick == null) {
			return;
		}
		int id = isshootable ? ShareNetWork.player.table.you.idstick : ShareNetWork.player.table.sale.idstick;
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			if (ShareNetWork.arrStick[i].id == id) {
				ClientClickManager.cuestick.GetComponent<UISprite> ().spriteName = ShareNetWork.arrStick[i].image;
			}
		}
	}

	// Messages are shown one at a time, each for 3 s.
	private IEnumerator CallMessage ()
	{
		endruniteew = true;
		sFrameMessage.SetActive (true);
		stvMessage.SetActive (true);
		stvMessage.GetComponent<UILabel> ().text = arraymes[0];
		arraymes.RemoveAt (0);
		iTween.MoveTo (sFrameMessage, sPivotOnMessage.transform.position, 0.5f);
		yield return new WaitForSeconds (3f);
		iTween.MoveTo (sFrameMessage, sPivotOffMessage.transform.position, 0.5f);
		stvMessage.GetComponent<UILabel> ().text = string.Empty;
		endruniteew = false;
	}
}
