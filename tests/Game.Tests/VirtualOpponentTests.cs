using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// A match against the virtual opponent (J16 with a virtual opponent, J18, J19).
public class VirtualOpponentTests
{
	// The venue list as the Game scene shows it after a cancelled search, Toronto, then the wait
	// for an opponent until the server seats a virtual one.
	static void EnterMatch ()
	{
		System.Environment.SetEnvironmentVariable ("DEVICE_ID", "virtual-" + System.Guid.NewGuid ().ToString ("N"));
		Harness.NewDevice ();
		PlayerPrefs.SetInt ("chaygamelandau", 1);
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (() => ShareNetWork.isLogin));
		ShareNetWork.iGameOver = 3;
		Host.LoadLevel ("Game");
		Host.Wait (2);
		Host.Click ("SelectSimpleTour.CallToronto");
		Host.Wait (2);
		Host.Click ("SelectSimpleTour.CallToronto");
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayVirUserComputerScene", 60));
	}

	// The touches of the start's drag command.
	static void Drag (float x1, float y1, float x2, float y2)
	{
		Input.SetMouse (x1, y1, true);
		Host.Frame ();
		for (int i = 1; i <= 20; i++) {
			Input.SetMouse (x1 + (x2 - x1) * i / 20, y1 + (y2 - y1) * i / 20, true);
			Host.Frame ();
		}
		Input.SetMouse (x2, y2, false);
		Host.Frame ();
	}

	[Fact]
	public void BreakAgainstTheVirtualOpponentThenQuitAndLeaveTheGameOverScreen ()
	{
		EnterMatch ();
		Assert.True (ShareNetWork.isplaywithvirtual);
		Assert.Equal (9000, ShareNetWork.player.moneys);
		Assert.True (Harness.Until (() => OfflineVirUserEightBallClientGamePlay.initflag && OfflineVirUserEightBallTimeLine.initflag));
		Assert.True (OfflineVirUserEightBallClientGamePlay.player1);
		// Aim up the table at the rack, then pull the cue's slider.
		Drag (480, 475, 480, 475);
		Drag (640, 280, 640, 100);
		Assert.True (Harness.Until (() => OfflineVirUserClientMoveBall.shoted, 2));
		// The break is judged, and the virtual user plays its shot.
		Assert.True (Harness.Until (() => OfflineVirUserEightBallClientGamePlay.turnnum >= 3 || OfflineVirUserEightBallClientGamePlay.isfinished, 90));
		Host.Click ("BuyStickOffline.CallBack");
		Host.Click ("BuyStickOffline.CallQuit");
		// The result screen is up (it listens for the server from then on).
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && ShareNetWork.iApps == 10, 20));
		Assert.Equal (1, ShareNetWork.player.table.iwin);
		Assert.Equal (9000, ShareNetWork.player.moneys);
		// The opponent's profile on the result screen shows the opponent's name, in its dialog.
		Host.Click ("GameOver.CallInfoOther");
		Assert.True (Harness.Until (() => GameObject.Find ("tvname") is GameObject n && n.activeInHierarchy && n.GetComponent<UILabel> ().text == ShareNetWork.player.table.sale.name));
		Host.Click ("GameOver.CallCloseDialogViewPlayer");
		Assert.False (GameObject.Find ("tvname").activeInHierarchy);
		Host.Click ("GameOver.CallBack");
		Assert.True (Harness.Until (() => ShareNetWork.iGameOver == 2, 10));
		Assert.Empty (Host.Errors.FindAll (e => e.Contains ("OfflineVirUser") || e.Contains ("BuyStickOffline")));
	}

	[Fact]
	public void TheComputersChoiceIsABallOfItsGroupThatTheCueBallTouchesFirst ()
	{
		myProgram.Init ();
		OfflineVirUserEightBall.setaimpos ();
		OfflineVirUserEightBall.setwall ();
		for (int i = 1; i < 16; i++) {
			myProgram.balls.ball[i].in_game = 0;
			myProgram.balls.ball[i].r = new OfflineAssemblyCSharp.myVec (0, 0, 0);
		}
		myProgram.balls.ball[0].r = new OfflineAssemblyCSharp.myVec (0, -0.4, 0);
		double[,] put = { { 3, -0.25, 0.55 }, { 11, 0.05, 0.2 }, { 8, 0.3, -0.6 } };
		for (int k = 0; k < 3; k++) {
			BallType b = myProgram.balls.ball[(int)put[k, 0]];
			b.in_game = 1;
			b.r = new OfflineAssemblyCSharp.myVec (put[k, 1], put[k, 2], 0);
		}
		Vector3 cue = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (myProgram.balls.ball[0].r);
		Vector3 contact;
		int pocket, ball;
		float alpha = OfflineVirUserEightBall.findgoodball (0, cue, out contact, out pocket, out ball);
		Assert.Equal (3, ball);
		Assert.InRange (pocket, 0, 5);
		myProgram.resetballinformation ();
		myProgram.PlayShot (System.Math.Sin (alpha), -System.Math.Cos (alpha), 0, 0.5, 0, 0);
		while (myProgram.proceed_dt (myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013) == 1) {
		}
		Assert.Equal (3, myProgram.ballfirsttouch);
	}

	[Fact]
	public void ThePlayersTotalTimeRunningOutLosesTheMatchThroughTheServer ()
	{
		EnterMatch ();
		// A tournament game: both sides play against a total time.
		ShareNetWork.player.tourId = 1;
		OfflineVirUserTotalTimer.totaltime1 = 2;
		Assert.True (Harness.Until (() => OfflineVirUserEightBallClientGamePlay.isfinished, 20));
		Assert.True (ShareNetWork.thuadohetthoigiantong);
		Assert.Equal (1, ShareNetWork.player.table.iwin);
		Assert.Equal (9000, ShareNetWork.player.moneys);
	}

	[Fact]
	public void AFoulByTheVirtualUserGivesThePlayerTheCueBallInHand ()
	{
		EnterMatch ();
		ShareNetWork.virfirstturn = false;
		Assert.True (Harness.Until (() => OfflineVirUserEightBallClientGamePlay.initflag));
		Assert.True (OfflineVirUserEightBallClientGamePlay.player2);
		// Its break touched no ball.
		OfflineVirUserEightBallClientGamePlay.setparaaftershot (-1, false, false, false, 0, false, new int[16], 0, false, false, -1, 0, new int[16]);
		Assert.True (OfflineVirUserEightBallClientGamePlay.player1);
		Assert.True (OfflineVirUserEightBallClientGamePlay.penalty);
		Assert.Equal (5, OfflineVirUserEightBallMoveCueBall.firstmove);
		// The player takes the cue ball from the kitchen (scene 1.25, -8) to the table's middle.
		Host.Wait (1);
		Drag (480, 87, 480, 320);
		Assert.InRange (OfflineVirUserEightBallClientGamePlay.cueballpos.y, -0.5f, 0.5f);
		Host.Wait (0.2f);
		Assert.InRange (myProgram.balls.ball[0].r.y, -0.05, 0.05);
	}
}
