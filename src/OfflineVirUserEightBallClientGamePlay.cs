using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Turn state and rules of a match against the virtual opponent (GamePlayVirUserComputerScene),
/// which is played whole on this device: player1 is the player's turn, player2 the virtual user's
/// (played by OfflineVirUserClientClickManager). Each shot's outcome goes through
/// OfflineVirUserEightBallGameRule, a decision and then an action: 0 the shooter loses, 1 shoots
/// again, 2 foul (the other side gets the cue ball in hand), 3 the turn passes, 4 the shooter wins.
/// A turn that runs out of time comes from OfflineVirUserEightBallTimeLine as action 6 (on the
/// break: the other side breaks) or 7 (the other side gets the cue ball in hand). The result is
/// sent to the server (75: 10 won, 0 lost); after a quit or a lost total time the server ends the
/// match itself (its game-over message sets table.iwin).
/// </summary>
public class OfflineVirUserEightBallClientGamePlay : MonoBehaviour
{
	private const float MESSAGE_TIME = 2.5f;
	private const float END_TIME = 3f;

	/// <summary>False while a dialog is open: nobody aims, moves the cue ball or shoots.</summary>
	public static bool batmes = true;
	public static bool initflag;
	public static bool player1, player2;
	/// <summary>The side to play may still shoot this turn.</summary>
	public static bool isnewshot;
	/// <summary>The side to play has the cue ball in hand anywhere on the table.</summary>
	public static bool penalty;
	public static bool isfinished;
	/// <summary>A turn ran out of time; its action waits in actioncode.</summary>
	public static bool isrecv;
	public static int actioncode, supactioncode, decision, oldshottype, turnnum;
	public static float aftershottime;
	public static OfflineVirUserEightBallGameRule gamerule;
	public static Vector3 cueballpos;
	/// <summary>Set for good once a shot is not the break.</summary>
	public static bool khongphaicophabong;
	/// <summary>The side to play must call the 8's pocket first; hasselecthole is the called pocket (1..6) or -1.</summary>
	public static bool isselecthole;
	public static int hasselecthole = -1;
	public static bool needinvisiblecallhole;
	public static bool isdoistick;
	public static List<string> arraymes = new List<string>();
	/// <summary>
	/// The turn's time left and how long each side held the turn, read when a game saved on this
	/// device is resumed. Only the table is saved here (saveshootinfo), so they stay 0 and the turn
	/// starts afresh.
	/// </summary>
	public static float gameplay_timeRemaining, timeplayer1giuturn, timeplayer2giuturn;

	public GameObject stvMessage;
	public GameObject poker;
	public OfflineVirUserBallMenuManager ballmenu;

	/// <summary>The player's group: -1 none yet, 0 the balls 1..7, 1 the balls 9..15.</summary>
	private static int usergroup;
	private static OfflineVirUserEightBallClientGamePlay self;
	private float lastmessage, endtime;

	void OnEnable()
	{
		self = this;
		reStart();
	}

	private void reStart()
	{
		gamerule = new OfflineVirUserEightBallGameRule(OfflineVirUserEightBallShotType.FIRST_SHOT);
		usergroup = -1;
		batmes = true;
		isfinished = isrecv = penalty = khongphaicophabong = false;
		isselecthole = isdoistick = false;
		// No pocket is called yet: its markers and the call prompt go.
		needinvisiblecallhole = true;
		hasselecthole = -1;
		actioncode = supactioncode = decision = oldshottype = -1;
		turnnum = 1;
		arraymes.Clear();
		stvMessage.SetActive(true);
		lastmessage = -100f;
		endtime = -1f;
		ShareNetWork.player.table.iwin = -1;
		ChatInGameControl.choithathayao = 1;
		// A table restored from this device's save is past its break; its pocketed balls are out
		// of their groups.
		if (!OfflineVirUserControl.danhlandau) {
			gamerule.setshottype(OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC);
			for (int i = 1; i < 16; i++) {
				if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game == 0) {
					gamerule.setsmallbigball(new int[] { i }, 1);
				}
			}
		}
		// The player breaks the first game of a series, then the breaks alternate (GameOver).
		player1 = ShareNetWork.virfirstturn;
		player2 = !player1;
		OfflineVirUserClientClickManager.useraovuasangturn = player2;
		OfflineVirUserClientClickManager.alpha = 0;
		setcueball();
		if (player1) {
			OfflineVirUserEightBallMoveCueBall.firstmove = 1;
			arraymes.Add(VN.chaomungbanthamgiachoibanphabong);
		} else {
			arraymes.Add(VN.chaomungbanthamgiachoidoithuphabong);
			OfflineVirUserStick.movedownstick();
		}
		isnewshot = true;
		OfflineVirUserListAudio.numsound = 2;
		initflag = true;
	}

	/// <summary>
	/// Takes the cue ball's place from the engine and centres the aiming circle on it.
	/// </summary>
	private static void setcueball()
	{
		cueballpos = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r);
		cueballpos.z = 0;
		OfflineVirUserClientClickManager.corcueball3d = cueballpos;
		OfflineVirUserAssemblyCSharp.vmath.initPointInCircle(1800, OfflineVirUserClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, OfflineVirUserClientClickManager.alpha);
	}

	void Update()
	{
		if (arraymes.Count > 0 && Time.time - lastmessage > MESSAGE_TIME) {
			stvMessage.GetComponent<UILabel>().text = arraymes[0];
			arraymes.RemoveAt(0);
			lastmessage = Time.time;
		}
		if (!initflag) {
			return;
		}
		if (needinvisiblecallhole) {
			needinvisiblecallhole = false;
			for (int i = 1; i <= 6; i++) {
				GameObject.Find("callp" + i).SetActive(false);
			}
			poker.SetActive(false);
		}
		if (endtime > 0) {
			if (Time.time - endtime > END_TIME) {
				winlosegame();
			}
			return;
		}
		// The server ended the match: a quit or a total time that ran out.
		if (!isfinished && ShareNetWork.player.table.iwin != -1) {
			endmatch(ShareNetWork.player.table.iwin == 0, false);
			return;
		}
		if (isfinished) {
			return;
		}
		if (isrecv) {
			isrecv = false;
			afterturn(actioncode);
		}
	}

	public static bool checkcophabong()
	{
		return gamerule.getshottype() == OfflineVirUserEightBallShotType.FIRST_SHOT;
	}

	/// <summary>
	/// The group of the side to play: -1 none yet (any ball but the 8), 0 the balls 1..7, 1 the
	/// balls 9..15, 2 only the 8 left.
	/// </summary>
	public static int getballcollection()
	{
		int g = shootergroup();
		if (g != -1 && groupcleared(g)) {
			return 2;
		}
		return g;
	}

	private static int shootergroup()
	{
		if (usergroup == -1) {
			return -1;
		}
		return player1 ? usergroup : 1 - usergroup;
	}

	private static bool groupcleared(int g)
	{
		return g == 0 ? !gamerule.checksmallballnull() : !gamerule.checkbigballnull();
	}

	public static void setparabeforeshot()
	{
		isnewshot = false;
		penalty = false;
		OfflineVirUserEightBallMoveCueBall.firstmove = 0;
		OfflineVirUserEightBallTimeLine.resettimeline = true;
		OfflineVirUserTotalTimer.canceltime = true;
	}

	public static void setPosforCueBall()
	{
		OfflineVirUserClientMoveBall.setposforcueball = true;
	}

	/// <summary>
	/// Saves the table the shot is played from, for a game resumed on this device
	/// (OfflineVirUserClientMoveBall reads it back).
	/// </summary>
	public static void saveshootinfo(double dx, double dy, double dz, double pw, double hitx, double hity, double cuex, double cuey)
	{
		string x = string.Empty, y = string.Empty, ingame = string.Empty;
		for (int i = 0; i < 16; i++) {
			AssemblyCSharp.BallType b = OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i];
			double bx = i == 0 ? cuex : b.r.x, by = i == 0 ? cuey : b.r.y;
			x += (i > 0 ? " " : string.Empty) + bx.ToString(CultureInfo.InvariantCulture);
			y += (i > 0 ? " " : string.Empty) + by.ToString(CultureInfo.InvariantCulture);
			ingame += (i > 0 ? " " : string.Empty) + b.in_game;
		}
		PlayerPrefs.SetString("ballpositionx", x);
		PlayerPrefs.SetString("ballpositiony", y);
		PlayerPrefs.SetString("ballingame", ingame);
		PlayerPrefs.SetInt("loadvirdata", 1);
	}

	/// <summary>
	/// The outcome of a shot, as the engine left it, judged by the rules.
	/// </summary>
	public static void setparaaftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole,
		bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, int numberballouttable, int[] bot)
	{
		// The match may have ended while the balls ran (a quit).
		if (isfinished) {
			return;
		}
		int group = shootergroup();
		bool endgame = group != -1 && groupcleared(group);
		oldshottype = gamerule.getshottype();
		gamerule.setAllParas(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		decision = gamerule.getDecision(endgame, group == 0);
		int action = gamerule.getActionAfterDecision(decision, endgame);
		// The 8 has to drop in the pocket that was called (pocket k + 1 is the engine's hole k).
		if (action == 4 && holeball8in + 1 != hasselecthole) {
			action = 0;
		}
		// The first legal pot on an open table gives the shooter the group of the first ball down.
		if (action == 1 && usergroup == -1) {
			for (int i = 0; i < numberballinhole; i++) {
				if (bih[i] > 0 && bih[i] != 8) {
					int g = bih[i] < 8 ? 0 : 1;
					usergroup = player1 ? g : 1 - g;
					gamerule.setshottype(OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC);
					arraymes.Add(usergroup == 0 ? VN.bansedanhbongmau : VN.bansedanhbongkhoang);
					if (self != null && self.ballmenu != null) {
						self.ballmenu.setVisiblaAll();
						self.ballmenu.setrightpos(usergroup == 0, 1);
						self.ballmenu.setrightpos(usergroup == 1, 2);
					}
					break;
				}
			}
		}
		if (oldshottype == OfflineVirUserEightBallShotType.FIRST_SHOT && gamerule.getshottype() == OfflineVirUserEightBallShotType.FIRST_SHOT) {
			gamerule.changeShotType();
		}
		if (usergroup != -1 && self != null && self.ballmenu != null) {
			self.ballmenu.setballpos(gamerule.getsmallballcol(), usergroup == 0 ? 2 : 1);
			self.ballmenu.setballpos(gamerule.getbigballcol(), usergroup == 0 ? 1 : 2);
		}
		if (ball0inhole || OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].in_game == 0) {
			OfflineVirUserClientMoveBall.resetball0();
		}
		if (newballinhole) {
			OfflineVirUserListAudio.numsound = 4;
		}
		// Now and then the virtual user says something after a good shot of its own.
		if (action == 1 && player2 && UnityEngine.Random.Range(0, 4) == 0) {
			ChatInGameControl.isrndchat = UnityEngine.Random.Range(1, 9);
		}
		actioncode = action;
		aftershottime = Time.time;
		afterturn(action);
	}

	private static void afterturn(int action)
	{
		switch (action) {
		case 0:
			endmatch(!player1, true);
			break;
		case 4:
			endmatch(player1, true);
			break;
		case 1:
			nextturn(player1, false, 0);
			break;
		case 2:
			arraymes.Add(VN.danhbongbiloi);
			nextturn(!player1, true, 5);
			break;
		case 6:
			arraymes.Add(VN.banbimatluotdanh);
			nextturn(!player1, false, player1 ? 0 : 1);
			break;
		case 7:
			arraymes.Add(VN.banbimatluotdanh);
			nextturn(!player1, true, 5);
			break;
		default:
			nextturn(!player1, false, 0);
			break;
		}
	}

	/// <summary>
	/// Hands the table to the player (user true) or the virtual user, with the cue ball in hand or
	/// not; firstmove 1 lets the player place it for the break, 5 anywhere.
	/// </summary>
	private static void nextturn(bool user, bool inhand, int firstmove)
	{
		bool changed = user != player1;
		player1 = user;
		player2 = !user;
		penalty = inhand;
		OfflineVirUserEightBallMoveCueBall.firstmove = firstmove;
		setcueball();
		int group = shootergroup();
		bool endgame = group != -1 && groupcleared(group);
		isselecthole = endgame;
		hasselecthole = OfflineVirUserCallHole.hasselectedhole = -1;
		OfflineVirUserClientClickManager.useraovuasangturn = player2;
		if (changed) {
			arraymes.Add(player1 ? (inhand ? VN.banduocdichuyenbongcaidodoithudanhloi : VN.denluotban) : (inhand ? VN.denluotmaydichuyenbongcai : VN.denluotnguoimay));
			OfflineVirUserListAudio.numsound = 5;
		}
		if (endgame) {
			arraymes.Add(player1 ? VN.banduocgoilo : VN.doithudcgoilo);
			if (player1) {
				self.poker.SetActive(true);
				OfflineVirUserCallHole.cantouch = true;
			}
		}
		// The slider comes back for the player once nothing has to be called first, and goes
		// away for the virtual user.
		if (player1 && !endgame) {
			if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
				OfflineVirUserStick.moveupstick();
			}
		} else if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup) {
			OfflineVirUserStick.movedownstick();
		}
		turnnum++;
		isnewshot = true;
		OfflineVirUserEightBallTimeLine.resettimeline = true;
		OfflineVirUserEightBallTimeLine.setclienttimeline = true;
	}

	/// <summary>
	/// The match is over: the player won or lost. report sends the result to the server, unless it
	/// was the server that ended the match.
	/// </summary>
	private static void endmatch(bool userwins, bool report)
	{
		isfinished = true;
		isnewshot = false;
		ShareNetWork.player.table.iwin = userwins ? 0 : 1;
		arraymes.Add(userwins ? VN.banthangcuoc : VN.banthuacuoc);
		if (report) {
			Message m = new Message((byte)75);
			myIO.writeInt(ShareNetWork.player.userid, m);
			myIO.writeByte(userwins ? 10 : 0, m);
			ShareNetWork.session.sendMessageUDP(m, 1);
		}
		OfflineVirUserEightBallTimeLine.resettimeline = true;
		OfflineVirUserTotalTimer.canceltime = true;
		if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup) {
			OfflineVirUserStick.movedownstick();
		}
		PlayerPrefs.SetInt("loadvirdata", 0);
		self.endtime = Time.time;
	}

	/// <summary>
	/// Leaves the table: a single match for the game-over screen of the Game scene, a tournament
	/// game for the tournament's bracket.
	/// </summary>
	private void winlosegame()
	{
		endtime = -1f;
		initflag = false;
		OfflineVirUserClientMoveBall.setVisibleAllBallAndShadow(false);
		OfflineVirUserListAudio.numsound = 100;
		if (ShareNetWork.player.tourId < 0) {
			ShareNetWork.iGameOver = 1;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
		} else {
			ShareNetWork.steptournament = 1;
			AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
		}
	}
}
