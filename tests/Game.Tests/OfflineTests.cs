using System;
using System.IO;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The offline modes (J13-J15) through the scenes as the start builds them, then the rule paths of
// the two-player game-play core.
[Collection ("ball physics")]
public class OfflineTests
{
	// A touch held over frames from one table point to another, as the start's drag command does.
	static void Drag (float x1, float y1, float x2, float y2)
	{
		Vector3 a = Camera.main.WorldToScreenPoint (new Vector3 (x1, y1, 0));
		Vector3 b = Camera.main.WorldToScreenPoint (new Vector3 (x2, y2, 0));
		Input.SetMouse (a.x, a.y, true); Host.Frame ();
		for (int i = 1; i <= 20; i++) { Input.SetMouse (a.x + (b.x - a.x) * i / 20, a.y + (b.y - a.y) * i / 20, true); Host.Frame (); }
		Input.SetMouse (b.x, b.y, false); Host.Frame ();
	}

	static void Press (Vector3 world) { Drag (world.x, world.y, world.x, world.y); }

	// The cue-power strip beside the table: a pull of 'pull' table units.
	static void Shoot (float pull) { Drag (6.75f, -1.2f, 6.75f, -1.2f - pull); }

	static void ToOffline (string button, string scene)
	{
		Harness.NewDevice ();
		Loaded ("Game");
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallPlayOffline");
		Host.Click (button);
		Loaded (scene);
	}

	// The scene is built and has run a frame: statics left by an earlier test are set anew.
	static void Loaded (string scene)
	{
		Assert.True (Harness.Until (() => Host.CurrentScene == scene));
		Host.Frame ();
	}

	[Fact]
	public void AgainstTheComputerTheGameEndsAndTheMenuComesBack ()
	{
		ToOffline ("LoginControl.CallComPlay", "GamePlayLowAIComputerScene");
		Assert.True (Harness.Until (() => OfflineLowAIEightBallClientGamePlay.initflag && OfflineLowAIEightBallTimeLine.init));
		Assert.Equal (1, ShareNetWork.numplayofflinenotlogin);
		Shoot (5f);
		Assert.True (Harness.Until (() => OfflineLowAIClientMoveBall.shoted));
		// The player leaves every later turn to the clock; the computer plays on to the end.
		Assert.True (Harness.Until (() => OfflineLowAIEightBallClientGamePlay.isfinished, 1500));
		Assert.Contains (OfflineLowAIEightBallClientGamePlay.actioncode, new[] { 0, 4 });
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game"));
		// Ten games without a login: the eleventh is refused.
		ShareNetWork.numplayofflinenotlogin = 10;
		Host.Click ("LoginControl.CallComPlay");
		Harness.Until (() => false, 1);
		Assert.Equal ("Game", Host.CurrentScene);
		Assert.Equal (VN.bancandangnhapdetieptucchoi, PublicControl.tvmessage);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void TwoPlayersTakeTurnsAndFoulsGiveTheCueBallInHand ()
	{
		ToOffline ("LoginControl.Call2Play", "GamePlayComputerScene");
		Assert.True (Harness.Until (() => OfflineEightBallClientGamePlay.initflag && OfflineEightBallTimeLine.init));
		Shoot (4f);	// a soft break: fewer than four balls reach a cushion
		Assert.True (Harness.Until (() => OfflineEightBallClientGamePlay.player2 && OfflineEightBallClientGamePlay.isnewshot, 30));
		Assert.True (OfflineEightBallClientGamePlay.penalty);
		Assert.Equal (5, OfflineEightBallMoveCueBall.firstmove);
		// Player 2 takes the cue ball to the kitchen and rolls it gently along it, hitting nothing.
		Vector3 cue = OfflineEightBallClientGamePlay.cueballpos;
		Drag (cue.x, cue.y, 1.25f, -9f);
		Assert.Equal (-9f, OfflineEightBallClientGamePlay.cueballpos.y, 3);
		Press (new Vector3 (4.5f, -9f, 0));
		Shoot (1f);
		Assert.True (Harness.Until (() => OfflineEightBallClientGamePlay.player1 && OfflineEightBallClientGamePlay.isnewshot, 30));
		Assert.Equal (0, OfflineEightBallClientGamePlay.decision);
		Assert.True (OfflineEightBallClientGamePlay.penalty);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void AGuestsCueButtonSaysToLogIn ()
	{
		ToOffline ("LoginControl.Call2Play", "GamePlayComputerScene");
		Harness.Until (() => false, 4);	// the welcome message has slid off
		OfflineClientMoveBall table = Harness.Script<OfflineClientMoveBall> ();
		Host.Click ("OfflineClientMoveBall.CallSelectStick");
		Assert.True (table.sFrameMessage.activeInHierarchy && table.stvMessage.activeInHierarchy);
		Assert.Equal (VN.banphaidangnhap, table.stvMessage.GetComponent<UILabel> ().text);
	}

	[Fact]
	public void TheTutorialRunsItsStepsAndReturnsToTheMenu ()
	{
		Harness.NewDevice ("GamePlayHelpScene");
		Loaded ("GamePlayHelpScene");
		Assert.True (Harness.Until (() => OfflineHelpControl.numhelp == 2));
		Press (new Vector3 (1.25f, 5f, 0));	// far from the cue ball
		Assert.True (Harness.Until (() => OfflineHelpControl.numhelp == 3));
		Press (OfflineHelpClientMoveBall.Ball[8].transform.position);
		OfflineHelpClientMoveBall table = Harness.Script<OfflineHelpClientMoveBall> ();
		Assert.False (table.dialogdanhbongthanhcong.activeSelf);
		Shoot (4f);
		Assert.True (Harness.Until (() => table.dialogdanhbongthanhcong.activeSelf));
		Host.Click ("OfflineHelpEightBallClientGamePlay.winlosegame");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game"));
		Assert.Empty (Host.Errors);
	}

	// ---- the rules through OfflineEightBallClientGamePlay: a shot's result as the table reports it ----

	static void Table ()
	{
		Harness.NewDevice ("GamePlayComputerScene");
		Loaded ("GamePlayComputerScene");
		Assert.True (Harness.Until (() => OfflineEightBallClientGamePlay.initflag));
	}

	static void Result (int first, int cushions, params int[] pots)
	{
		int[] bih = new int[16];
		pots.CopyTo (bih, 0);
		bool cue = Array.IndexOf (pots, 0) >= 0;
		OfflineEightBallClientGamePlay.setparabeforeshot ();
		OfflineEightBallClientGamePlay.setparaaftershot (first, cushions > 0, pots.Length > (cue ? 1 : 0), cue, pots.Length,
			Array.IndexOf (pots, 8) >= 0, bih, cushions, false, false, -1, 0, new int[16]);
		Assert.True (Harness.Until (() => OfflineEightBallClientGamePlay.isnewshot || OfflineEightBallClientGamePlay.isfinished, 2));
	}

	static string Messages (Action play)
	{
		TextWriter out0 = Host.Out;
		StringWriter log = new StringWriter ();
		Host.Out = log;
		try { play (); Harness.Until (() => false, 12); } finally { Host.Out = out0; }
		return log.ToString ();
	}

	[Fact]
	public void AMissPassesTheTurnAndTheFirstPotAfterTheBreakChoosesTheGroups ()
	{
		Table ();
		Result (1, 5, 3);	// the break pots the 3: player 1 plays on, the table is still open
		Assert.True (OfflineEightBallClientGamePlay.player1);
		Assert.Equal (1, OfflineEightBallClientGamePlay.gamerule.getshottype ());
		Result (2, 1);		// nothing potted: player 2's turn, no ball in hand
		Assert.True (OfflineEightBallClientGamePlay.player2);
		Assert.False (OfflineEightBallClientGamePlay.penalty);
		string said = Messages (() => Result (10, 1, 10));
		Assert.Contains (VN.nguoichoi1maunguoichoi2khoang, said);
		Assert.True (OfflineEightBallClientGamePlay.player2);
		Assert.Equal (2, OfflineEightBallClientGamePlay.gamerule.getshottype ());
	}

	[Fact]
	public void APottedCueBallGivesTheOtherPlayerTheCueBallInHand ()
	{
		Table ();
		Result (1, 5, 3);
		Result (4, 1, 0);	// player 1 pots the cue ball
		Assert.True (OfflineEightBallClientGamePlay.player2);
		Assert.True (OfflineEightBallClientGamePlay.penalty);
		Assert.Equal (5, OfflineEightBallMoveCueBall.firstmove);
		// the cue ball is back on the table, on the first free spot
		Assert.True (Harness.Until (() => myProgram0InGame ()));
	}

	static bool myProgram0InGame ()
	{
		return OfflineAssemblyCSharp.myProgram.balls.ball[0].in_game == 1 && !OfflineClientMoveBall.getballfromhole;
	}

	[Fact]
	public void TheEightBeforeTheGroupIsClearedLoses ()
	{
		Table ();
		Result (1, 5, 3);
		Result (2, 1, 2);	// player 1 takes the small balls
		string said = Messages (() => Result (5, 1, 5, 8));
		Assert.True (OfflineEightBallClientGamePlay.isfinished);
		Assert.Equal (0, OfflineEightBallClientGamePlay.actioncode);
		Assert.Contains (VN.nguoichoi1thuanguoichoi2thang, said);
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game"));
	}

	[Fact]
	public void TheEightAfterTheGroupWins ()
	{
		Table ();
		Result (1, 5, 3);
		Result (2, 1, 2);
		for (int i = 0; i < 7; i++) OfflineEightBallClientGamePlay.gamerule.smallball[i] = false;	// the rest went down
		string said = Messages (() => Result (8, 1, 8));
		Assert.Equal (4, OfflineEightBallClientGamePlay.actioncode);
		Assert.Contains (VN.nguoichoi1thangnguoichoi2thua, said);
	}
}
