using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using ServerStandIn;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// Online matches (J16-J19): the game against a second player that this test plays by hand over
// the wire (the game keeps its state in statics, so one game runs per process).
public class MatchTests : IDisposable
{
	// The new players' xp and gold that a test chose end with it (the other classes log in with the defaults).
	public void Dispose ()
	{
		Harness.Server.NewPlayerXp = 0;
		Harness.Server.NewPlayerGold = 10000;
	}

	// A second player: logs in as a guest over TCP and talks UDP as the game's client does.
	sealed class Opponent : IDisposable
	{
		readonly TcpClient tcp;
		readonly UdpClient udp = new UdpClient (new IPEndPoint (IPAddress.Loopback, 0));
		readonly List<Frame> got = new List<Frame> ();
		int nextId;
		public readonly int Userid;
		public readonly string Nick, Device;

		// A guest on this device (a new one when none is given).
		public Opponent (string device = null)
		{
			Device = device ?? Guid.NewGuid ().ToString ();
			tcp = new TcpClient ("127.0.0.1", Harness.Server.GamePort);
			byte[] login = new Writer ().Byte (2).Str ("android:27#1").Str ("test").Str ("VNI").Byte (0)
				.Str (Device).Str ("").Int (-1).Int (-1).Int (1).Int (-1).ToArray ();
			tcp.GetStream ().Write (Wire.Encode (1, -1, login));
			byte[] head = Read (10), body = Read ((head[6] << 24) | (head[7] << 16) | (head[8] << 8) | head[9]);
			Reader r = new Reader (body, 1);
			Nick = r.Str ();
			r.Str ();
			Userid = r.Int ();
			new Thread (() => {
				try {
					while (true) {
						IPEndPoint from = null;
						byte[] d = udp.Receive (ref from);
						int off = 0;
						Frame f;
						bool bad;
						while (Wire.TryCut (d, ref off, d.Length, out f, out bad)) lock (got) got.Add (f);
					}
				} catch (Exception) { }
			}) { IsBackground = true }.Start ();
		}

		byte[] Read (int n)
		{
			byte[] b = new byte[n];
			for (int i = 0; i < n; ) i += tcp.GetStream ().Read (b, i, n - i);
			return b;
		}

		public void Send (byte cmd, Writer body)
		{
			byte[] f = Wire.Encode (cmd, nextId++, new Writer ().Int (Userid).Raw (body.ToArray ()).ToArray ());
			udp.Send (f, f.Length, new IPEndPoint (IPAddress.Loopback, Harness.Server.GamePort));
		}

		// Runs the game until a frame of that command came; its body.
		public Reader Wait (byte cmd)
		{
			Frame f = null;
			Assert.True (Harness.Until (() => { lock (got) f = got.FirstOrDefault (x => x.Cmd == cmd); return f != null; }), "opponent got " + cmd);
			lock (got) got.Remove (f);
			return new Reader (f.Body);
		}

		public void Dispose ()
		{
			tcp.Close ();
			udp.Close ();
		}
	}

	// A new guest, logged in, at the venue list (where the game returns with iGameOver 3); the
	// players who come after it start with the same xp and gold.
	static void LoggedInAtTheVenues (long xp = 0, long gold = 10000)
	{
		Harness.Server.NewPlayerXp = xp;
		Harness.Server.NewPlayerGold = gold;
		Environment.SetEnvironmentVariable ("DEVICE_ID", Guid.NewGuid ().ToString ());
		Harness.NewDevice ();
		// Two players' heartbeats and resends run in real time: a slower game clock keeps them
		// within the game's time-outs.
		Host.Speed = 10f;
		PlayerPrefs.SetInt ("chaygamelandau", 1);
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (() => ShareNetWork.isLogin));
		Harness.Until (() => false, 1f);
		ShareNetWork.iGameOver = 3;
		Host.LoadLevel ("Game");
		Harness.Until (() => false, 1f);
	}

	// This player waits at Toronto (room 0) first, so it breaks; the opponent joins.
	static Opponent MatchAtToronto (long xp = 0)
	{
		LoggedInAtTheVenues (xp);
		Host.Click ("SelectSimpleTour.CallToronto");
		return Joined (0);
	}

	static Opponent Joined (int room)
	{
		Assert.True (Harness.Until (() => Host.CurrentScene == "FindPlayer"));
		Assert.True (Harness.Until (() => Harness.Script<FindPlayer> () != null && Harness.Script<FindPlayer> ().stvMessage.GetComponent<UILabel> ().text.Length > 0), "waiting");
		Opponent o = new Opponent ();
		o.Send (52, new Writer ().Int (room));
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayScene" && EightBallTimeLine.initsafetime));
		Assert.True (EightBallClientGamePlay.isshootable);
		return o;
	}

	// The power stick pulled back and let go (the start's "drag 640 280 640 40"), aiming at alpha.
	static void Shoot (float alpha)
	{
		Assert.True (Harness.Until (() => Stick.isinup && !Stick.ismoveup), "the power stick is up");
		ClientClickManager.alpha = alpha;
		for (int i = 0; i <= 21; i++) {
			Input.SetMouse (640, 280 - 240 * Math.Min (i, 20) / 20f, i < 21);
			Host.Frame ();
		}
	}

	static void Place (int ball, double x, double y)
	{
		myProgram.balls.ball[ball].r = new OfflineAssemblyCSharp.myVec (x, y, 0);
		myProgram.balls.ball[ball].in_game = 1;
	}

	static bool ResultScreen ()
	{
		bool shown = Harness.Until (() => Host.CurrentScene == "Game" && Harness.Script<GameOver> ().gameObject.activeInHierarchy);
		Harness.Until (() => false, 0.5f);
		return shown;
	}

	static bool NextTurn (int hit)
	{
		// The shot was played and judged: a new turn, nothing of the shot left.
		return Harness.Until (() => EightBallClientGamePlay.hitnum == hit && EightBallClientGamePlay.isnewshot && !Stick.isrecv
			&& !Stick.stickshot && ClientClickManager.ismovebeforehit == 0 && !ClientMoveBall.shoted && !ClientMoveBall.shotdeal);
	}

	[Fact]
	public void QuickMatchPairsTwoPlayersPlaysTheBreakOnBothAndPaysTheWinnerWhenTheOtherConcedes ()
	{
		using (Opponent o = MatchAtToronto ()) {
			long gold = ShareNetWork.player.moneys;
			Shoot (0f);
			Reader shot = o.Wait (7);
			Assert.Equal (ShareNetWork.player.userid, shot.Int ());
			Assert.True (NextTurn (1), "the break played and judged");
			o.Send (98, new Writer ().Str (o.Nick));
			Assert.True (ResultScreen (), "result screen");
			Assert.Equal (0, ShareNetWork.player.table.iwin);
			Assert.Equal (gold + 1900, ShareNetWork.player.moneys);
			Assert.Equal (ShareNetWork.player.userid, o.Wait (12).Int ());
		}
		// The pot won counts on the day's winnings page.
		Host.LoadLevel ("Rank");
		Assert.True (Harness.Until (() => ShareNetWork.player.vrankday != null && !ShareNetWork.iscallrank));
		Assert.Contains (ShareNetWork.player.vrankday, r => r.getNick () == ShareNetWork.player.nick);
	}

	[Fact]
	public void APlayerWhoDroppedOutOfAMatchLosesItAndCanSearchAgainAfterLoggingIn ()
	{
		string device;
		using (Opponent o = MatchAtToronto ()) device = o.Device;
		Assert.True (ResultScreen (), "result screen");
		Assert.Equal (0, ShareNetWork.player.table.iwin);
		using (Opponent again = new Opponent (device)) {
			again.Send (52, new Writer ().Int (0));
			Assert.Equal (0, again.Wait (52).Byte ());
		}
	}

	[Fact]
	public void APlayerAtAVirtualOpponentsTableIsNotPairedWithTheNextSearch ()
	{
		LoggedInAtTheVenues ();
		Host.Click ("SelectSimpleTour.CallToronto");
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayVirUserComputerScene", 60));
		using (Opponent o = new Opponent ()) {
			o.Send (52, new Writer ().Int (0));
			Assert.Equal (0, o.Wait (52).Byte ());
		}
	}

	[Fact]
	public void APottedBallKeepsTheTurnAndAFoulHandsItOverWhoeverCommitsIt ()
	{
		using (Opponent o = MatchAtToronto ()) {
			// Ball 1 straight in front of the cue ball, the side pocket (-x, 0) behind it.
			Place (0, -0.1, 0);
			Place (1, -0.2, 0);
			Shoot ((float)(Math.PI / 2));
			Assert.True (NextTurn (1));
			Assert.True (EightBallClientGamePlay.isshootable);
			// The cue ball alone into the same pocket: a foul, the opponent has the ball in hand.
			Place (0, -0.45, 0);
			Shoot ((float)(Math.PI / 2));
			Assert.True (NextTurn (2));
			Assert.False (EightBallClientGamePlay.isshootable);
			// The opponent does the same; the turn comes back here, with the ball in hand.
			o.Send (7, new Writer ().Int (3).Short (0).Short (0).Short (3000).Short (-4500).Short (0).Int (1570796).Short (-1).Byte (180).Byte (0));
			Assert.True (NextTurn (3));
			Assert.True (EightBallClientGamePlay.isshootable);
			Assert.Equal (5, EightBallMoveCueBall.firstmove);
		}
	}

	[Fact]
	public void TheEightPottedLastWinsTheMatchForTheSamePlayerOnBothSidesAndTheLevelUpDialogGoesBackToTheResult ()
	{
		using (Opponent o = MatchAtToronto (990)) {
			long gold = ShareNetWork.player.moneys;
			PotTheEightLast (o);
			// The win's 100 xp make level 2: the dialog stands in for the result screen until closed.
			Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && GameObject.Find ("sDialogLevelup").activeInHierarchy), "level-up dialog");
			Assert.False (Harness.Script<GameOver> ().gameObject.activeInHierarchy);
			Assert.Equal (0, ShareNetWork.player.table.iwin);
			Assert.Equal (gold + 1900, ShareNetWork.player.moneys);
			Assert.True (Host.Click ("sDialogLevelup/btnok"));
			Assert.True (ResultScreen (), "result screen again");
			Host.Click ("GameOver.CallBack");
			Assert.True (Harness.Until (() => ShareNetWork.iGameOver == 2 && Harness.Script<PublicControl> ().FrameMenu.activeSelf), "menu");
		}
	}

	// Our group (1-7) is cleared and the 8 goes in (in the called side pocket, 2, where a pocket
	// is called): we win, and the opponent is told so.
	static void PotTheEightLast (Opponent o, bool call = false)
	{
		EightBallClientGamePlay.gamerule.setshottype (EightBallShotType.SHOT_BALL_HAS_SPEC);
		EightBallClientGamePlay.mygroup = 1;
		EightBallClientGamePlay.gamerule.setsmallbigball (new[] { 1, 2, 3, 4, 5, 6, 7 }, 7);
		for (int i = 1; i < 8; i++) myProgram.balls.ball[i].in_game = 0;
		if (call) {
			// The pocket selector, as it opens for a player on the 8.
			EightBallClientGamePlay.isselecthole = CallHole.cantouch = true;
			Host.Click ("CallHole.CallPocker02");
			Reader called = o.Wait (21);
			called.Int ();
			Assert.Equal (2, called.Int ());
		}
		Place (0, -0.1, 0);
		Place (8, -0.2, 0);
		Shoot ((float)(Math.PI / 2));
		Assert.Equal (ShareNetWork.player.userid, o.Wait (12).Int ());
	}

	// Rooms 4 to 6 call a pocket for every shot: our ball down in another pocket than the one
	// called passes the turn.
	[Fact]
	public void InTheRoomsThatCallEveryPocketABallInAnotherPocketPassesTheTurn ()
	{
		LoggedInAtTheVenues (25000, 60000);
		Host.Click ("SelectSimpleTour.CallTokyo");
		using (Opponent o = Joined (4)) {
			EightBallClientGamePlay.gamerule.setshottype (EightBallShotType.SHOT_BALL_HAS_SPEC);
			EightBallClientGamePlay.mygroup = 1;
			EightBallClientGamePlay.isselecthole = CallHole.cantouch = true;
			Host.Click ("CallHole.CallPocker01");
			// Ball 1 goes into the side pocket, 2.
			Place (0, -0.1, 0);
			Place (1, -0.2, 0);
			Shoot ((float)(Math.PI / 2));
			Assert.True (NextTurn (1));
			Assert.False (EightBallClientGamePlay.isshootable);
		}
	}

	[Fact]
	public void AllInIsTheBestOfThreeAndThePotGoesWithTheSecondWin ()
	{
		LoggedInAtTheVenues ();
		Host.Click ("PublicControl.CallYesInviteTatTay");
		using (Opponent o = Joined (7)) {
			long gold = ShareNetWork.player.moneys;
			PotTheEightLast (o, true);
			Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Harness.Script<GameOverTatTay> ().gameObject.activeInHierarchy));
			Assert.False (ShareNetWork.player.table.tattay);
			Assert.Equal (1, ShareNetWork.player.table.iwintattay1);
			// The next game starts by itself; the opponent breaks it, scratching.
			Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayScene" && EightBallTimeLine.initsafetime), "next game");
			Assert.False (EightBallClientGamePlay.isshootable);
			o.Send (7, new Writer ().Int (1).Short (0).Short (0).Short (3000).Short (-4500).Short (0).Int (1570796).Short (-1).Byte (180).Byte (0));
			Assert.True (NextTurn (1));
			PotTheEightLast (o, true);
			Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Harness.Script<GameOverTatTay> ().gameObject.activeInHierarchy));
			Assert.True (ShareNetWork.player.table.tattay);
			Assert.Equal (2, ShareNetWork.player.table.iwintattay1);
			Harness.Until (() => false, 0.5f);
			Assert.Equal (gold + 19000, ShareNetWork.player.moneys);
		}
	}

	// The opponent's report of our winning shot reaches the server first: the next game's start
	// (ratio 1:0) comes while the shot still rolls here, and the win is counted once.
	[Fact]
	public void AnAllInWinCountsOnceWhenTheNextStartComesBeforeTheShotEndsHere ()
	{
		LoggedInAtTheVenues ();
		Host.Click ("PublicControl.CallYesInviteTatTay");
		using (Opponent o = Joined (7)) {
			EightBallClientGamePlay.gamerule.setshottype (EightBallShotType.SHOT_BALL_HAS_SPEC);
			EightBallClientGamePlay.mygroup = 1;
			EightBallClientGamePlay.gamerule.setsmallbigball (new[] { 1, 2, 3, 4, 5, 6, 7 }, 7);
			for (int i = 1; i < 8; i++) myProgram.balls.ball[i].in_game = 0;
			EightBallClientGamePlay.isselecthole = CallHole.cantouch = true;
			Host.Click ("CallHole.CallPocker02");
			Place (0, -0.1, 0);
			Place (8, -0.2, 0);
			Shoot ((float)(Math.PI / 2));
			Thread.Sleep (300);
			o.Send (110, new Writer ().Int (1).Int (-1).Int (ShareNetWork.player.userid));
			Thread.Sleep (300);
			Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Harness.Script<GameOverTatTay> ().gameObject.activeInHierarchy));
			Assert.False (ShareNetWork.player.table.tattay);
			Assert.Equal (1, ShareNetWork.player.table.iwintattay1);
		}
	}

	[Fact]
	public void ACancelledSearchGoesBackToTheVenueList ()
	{
		LoggedInAtTheVenues ();
		Host.Click ("SelectSimpleTour.CallToronto");
		Assert.True (Harness.Until (() => Host.CurrentScene == "FindPlayer"));
		Assert.True (Harness.Until (() => Harness.Script<FindPlayer> () != null && Harness.Script<FindPlayer> ().stvMessage.GetComponent<UILabel> ().text.Length > 0), "waiting");
		Host.Click ("FindPlayer.CallBack");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Harness.Script<SelectSimpleTour> () is MonoBehaviour s && s.gameObject.activeInHierarchy));
		Assert.Equal (10000, ShareNetWork.player.moneys);
	}
}
