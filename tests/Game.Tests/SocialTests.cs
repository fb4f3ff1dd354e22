/*
 * End-to-end xUnit tests for the game's social features. Each test drives the client through
 * Harness and Host against Harness.Server: it logs in a fresh guest with LogIn, often enters a
 * tournament lobby with Lobby, then clicks script methods by name and polls game state with
 * Harness.Until. Tournament games are not played out; PlayTourGame reports the result straight to
 * the server and returns to the bracket. Where a second human is needed, Peer opens its own TCP
 * and UDP connections on loopback and speaks the wire format, so both sides of invitations, chat
 * and finals can be checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ServerStandIn;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The menu, tournaments, invitations, friends, chat, ranks, profiles, inbox and notices (J20-J27,
// J30), then the branches they rest on.
public class SocialTests
{
	// A new guest (own device id) on the menu, with these jewels.
	static void LogIn (long jewel = 0, double fill = 0.02)
	{
		// The server timings are set before Harness.NewDevice, so the new session runs with them.
		// Tests that seat a Peer in the bracket pass fill 0.4 instead of the default 0.02.
		Harness.Server.NewPlayerJewel = jewel;
		Harness.Server.TourFillSeconds = fill;
		Harness.Server.TourMatchSeconds = 0.05;
		Harness.Server.InviteSeconds = 0.1;
		Harness.Server.SyncSeconds = 0.3;
		// A new 32-hex-digit GUID for DEVICE_ID makes each call a new guest, so no money, friends
		// or rank carry over between tests.
		Environment.SetEnvironmentVariable ("DEVICE_ID", Guid.NewGuid ().ToString ("N"));
		Harness.NewDevice ();
		PlayerPrefs.SetInt ("chaygamelandau", 1);
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (() => ShareNetWork.isLogin && ShareNetWork.player != null));
	}

	// From the menu into the lobby of tour 1 (China).
	static void Lobby ()
	{
		// The short waits let the tour choice appear before SelectTour is clicked. The final 0.5 s
		// gives the Tournament scene's scripts time to start before tests click PublicTour
		// methods.
		Host.Click ("MenuControl.CallTour");
		Host.Wait (0.2f);
		Host.Click ("SelectTour.CallChiNa");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Tournament"));
		Host.Wait (0.5f);
	}

	// What the virtual-opponent scene does at the end of a tournament game: the result (75), then,
	// once the bracket has it, back to the bracket.
	static void PlayTourGame (bool won)
	{
		// The 120 s limit allows for the bracket's lead-in before a game scene loads.
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayVirUserComputerScene", 120));
		int decided = Decided ();
		Message m = new Message (75);
		myIO.writeInt (ShareNetWork.player.userid, m);
		// The result byte is 10 for a win and 0 for a loss, following the userid.
		myIO.writeByte (won ? (byte)10 : (byte)0, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		Assert.True (Harness.Until (() => Decided () > decided));
		// steptournament is set before the load, so it is already in place when the Tournament
		// scene comes up again.
		ShareNetWork.steptournament = 1;
		Host.LoadLevel ("Tournament");
		Host.Wait (0.2f);
	}

	/// <summary>
	/// Counts the seven bracket slots (four quarterfinals, two semifinals, the final) that exist
	/// and have iwin above zero. Null slots count as undecided, so a fresh bracket gives 0 and a
	/// won quarterfinal gives 1.
	/// </summary>
	static int Decided ()
	{
		Tournament t = ShareNetWork.player.tournament;
		return new[] { t.quarterfinal01, t.quarterfinal02, t.quarterfinal03, t.quarterfinal04, t.semifinal01, t.semifinal02, t.finalmatch }
			.Count (x => x != null && x.iwin > 0);
	}


	/// <summary>
	/// Uses the UILabel text if the object has one, else its TextMesh text. GameObject.Find returns
	/// null for an unknown or inactive name, so this throws rather than returning "".
	/// </summary>
	static string Text (string label)
	{
		GameObject go = GameObject.Find (label);
		return go.GetComponent<UILabel> () != null ? go.GetComponent<UILabel> ().text : go.GetComponent<TextMesh> ().text;
	}

	/// <summary>
	/// True only when an object of exactly that name is active in the hierarchy, so a panel that
	/// exists but is switched off counts as not shown.
	/// </summary>
	static bool Shown (string name)
	{
		return Host.FindAll<Transform> ().Any (t => t.gameObject.name == name && t.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ATournamentIsWonToThePrizeWithChatNoticeAndRank ()
	{
		LogIn ();
		Lobby ();
		Host.Click ("PublicTour.CallVongLoai");
		// The qualifying entry takes the fee at once, leaving 5000.
		Assert.Equal (5000, ShareNetWork.player.moneys);
		PlayTourGame (true);
		PlayTourGame (true);
		// The bracket shows the final with this player in it.
		Assert.True (Harness.Until (() => Host.FindAll<UILabel> ().Any (l => l.gameObject.name.StartsWith ("nameP") && l.gameObject.name.EndsWith ("Final") && l.gameObject.activeInHierarchy && l.text == ShareNetWork.thugonten (ShareNetWork.player.name))), "the final in the bracket");
		PlayTourGame (true);
		Assert.True (Harness.Until (() => Shown ("PanelGameOver")));
		// Three wins (quarterfinal, semifinal, final) raise money from 5000 after the fee to
		// 10000.
		Assert.True (Harness.Until (() => ShareNetWork.player.moneys == 10000), "prize paid");
		Assert.True (Harness.Until (() => ShareNetWork.player.isdcchoichungkettour[1]));
		Host.Click ("GameOverTour.CallChucMayMan");
		Assert.True (Harness.Until (() => Text ("tvMessYou") == VN.seemyturn));
		Func<bool> notice = () => ShareNetWork.player.vNotificationOnGame.Any (n => n.content.Contains (ShareNetWork.player.name + " vừa vô địch"));
		Assert.True (notice ());
		Host.Click ("PublicTour.CallBack");
		Host.Click ("PublicTour.CallBack");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && !notice ()));
		Host.Click ("PublicControl.CallRank");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Rank" && !ShareNetWork.iscallrank));
		Host.Click ("RankControl.CallRankWeek");
		Assert.True (Harness.Until (() => ShareNetWork.player.vrankweek != null && !ShareNetWork.iscallrank));
		Host.Wait (0.1f);
		Assert.Equal (VN.xephangcuaban, Text ("tvnamemyrank"));
		// FindIndex is zero-based and myrankweek one-based, so index 0 means rank 1. A missing
		// nick gives -1 and an expected rank of 0.
		int me = ShareNetWork.player.vrankweek.FindIndex (r => r.getNick () == ShareNetWork.player.nick);
		Assert.Equal (me + 1, ShareNetWork.player.myrankweek);
		Assert.Equal ("1. 100000", Text ("tvbonusrank1"));
	}

	[Fact]
	public void AFriendIsAddedInTheBracketChattedWithInvitedAndRemoved ()
	{
		LogIn (0, 0.4);
		// Slower frames: the bracket's 6 s before the first game leave time for the server's answers.
		Host.Speed = 4;
		using (Peer peer = new Peer ()) {
			peer.Udp (87, new Writer ().Byte (0).Byte (0).Int (1));
			Lobby ();
			Host.Click ("PublicTour.CallVongLoai");
			Assert.True (Harness.Until (() => Host.FindScript ("ViewTour") != null && Text ("nameP1Quarterfinals01") == peer.Nick));
			Host.Click ("ViewTour.CallViewplayer1Tuket1");
			Assert.True (Harness.Until (() => Text ("tvname") == peer.Nick));
			Host.Click ("ViewTour.Calladdfriend");
			Assert.True (Harness.Until (() => ShareNetWork.player.vFriends.Any (f => f.userid == peer.Userid)));
			Host.Click ("ViewTour.CallCloseDialogViewPlayer");
			Host.Click ("ViewTour.CallChat");
			Host.Wait (0.1f);
			Host.Click ("itemchat2/clickchat.OnClick");
			// Waits for a frame of command 87 whose body starts with 13, which shows the chat line
			// reached the peer.
			Assert.NotNull (peer.Wait (87, 13));
			Host.LoadLevel ("Friends");
			Assert.True (Harness.Until (() => Host.FindScript ("sinviteplay0/clickinvitefriend") != null));
			Host.Click ("sinviteplay0/clickinvitefriend.OnClick");
			Host.Wait (0.1f);
			Host.Click ("FriendsControl.CallInviteHaNoi");
			Assert.NotNull (peer.Wait (89));
			Assert.True (Harness.Until (() => MessagePublic.tvmessage == VN.invitesuccessandwaitforyourfriendaccept));
		}
		// By now the peer's sockets are closed. After the pause, the second invitation must reach
		// it through the push token "push-peer" that Peer sent in its login.
		Thread.Sleep (300);
		Host.Click ("FriendsControl.CallInviteHaNoi");
		Assert.True (Harness.Until (() => Harness.Server.Pushes.Any (p => p.Item1 == "push-peer")));
		Host.Click ("itembanbe0/clicviewthongtinfriend.OnClick");
		Host.Wait (0.3f);
		Host.Click ("FriendsControl.CallUnFriend");
		// Unfriending must both empty vFriends and show the empty-list label.
		Assert.True (Harness.Until (() => ShareNetWork.player.vFriends.Count == 0 && Shown ("tvemptyfriend")));
	}

	[Fact]
	public void TwoPlayersOfOneTournamentMeetInTheFinalAtTheOnlineTable ()
	{
		LogIn (0, 0.4);
		using (Peer peer = new Peer ()) {
			peer.Udp (87, new Writer ().Byte (0).Byte (0).Int (1));
			Lobby ();
			Host.Click ("PublicTour.CallVongLoai");
			// In each round the player wins through PlayTourGame. The peer waits for command 87
			// with first byte 4, then reports its own win with 75 and byte 10, so both reach the
			// final.
			for (int round = 0; round < 2; round++) {
				PlayTourGame (true);
				Assert.NotNull (peer.Wait (87, 4));
				peer.Udp (75, new Writer ().Byte (10));
			}
			// Unlike the earlier rounds, the final is played at the online table (GamePlayScene),
			// so both sides must be human.
			Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayScene" && EightBallTimeLine.initsafetime, 60), "the final at the table");
			peer.Udp (98, new Writer ().Str (peer.Nick));
			Assert.True (Harness.Until (() => Shown ("PanelGameOver"), 60));
			Assert.True (Harness.Until (() => ShareNetWork.player.moneys == 10000), "prize paid");
		}
	}

	[Fact]
	public void AMatchInvitationIsAcceptedOnTheMenu ()
	{
		LogIn ();
		// An invite that names no venue (-1) is dropped, and the next one shows after the gap.
		Harness.Script<PublicControl> ().donemoidau ("x", "X", -1);
		// The wait is game time, so the gap after the dropped invitation passes before the peer's
		// invitation arrives.
		Host.Wait (31f);
		using (Peer peer = new Peer ()) {
			peer.Udp (52, new Writer ().Int (0));
			// The server's offer waits for its own clock, not the game's.
			Assert.True (Harness.Until (() => Text ("tvnamemoidau") == peer.Nick, 120));
			Host.Click ("PublicControl.CallYesInvite");
			Assert.True (Harness.Until (() => Shown ("PanelInvite")));
			Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayScene" && EightBallTimeLine.initsafetime), "the game starts");
		}
	}

	[Fact]
	public void TheInboxClaimsARewardAndDeletesAMessage ()
	{
		LogIn ();
		Lobby ();
		Host.Click ("PublicTour.CallVongLoai");
		// Entering the qualifier puts exactly one reward in vThuong.
		Assert.True (Harness.Until (() => ShareNetWork.player.vThuong.Count == 1));
		MenuControl.numinbox = 3;
		Host.LoadLevel ("Inbox");
		Host.Wait (0.2f);
		Host.Click ("btnnhan0/clickthuong.OnClick");
		// Claiming adds 100 to the 5000 left after the entry fee, which shows as "5100".
		Assert.True (Harness.Until (() => MessagePublic.tvmessage == VN.nhanthuongthanhcong && Text ("tvMoney") == "5100"));
		Host.Click ("Inbox.CallThongTin");
		Assert.False (Shown ("tvemptythongtin"));
		Host.Click ("sdelete0/deletethongtin.OnClick");
		Host.Wait (0.1f);
		Assert.True (Shown ("tvemptythongtin"));
		// Deleting a message records ":" plus its id under "deletethongtinsss", the key checked
		// here.
		Assert.Equal (":" + ShareNetWork.player.vThongtin[0].id, PlayerPrefs.GetString ("deletethongtinsss"));
	}

	[Fact]
	public void AnEliminatedPlayerLeavesTheBracketWithoutPrize ()
	{
		LogIn ();
		Lobby ();
		Host.Click ("PublicTour.CallVongLoai");
		PlayTourGame (false);
		// A lost game sets quarterfinal01.iwin to 2 and gameovertour.
		Assert.True (Harness.Until (() => ShareNetWork.player.tournament.quarterfinal01.iwin == 2 && ShareNetWork.gameovertour));
		Assert.False (ShareNetWork.player.isdcchoichungkettour[1]);
		Host.Click ("PublicTour.CallBack");
		Host.Click ("PublicTour.CallThoat");
		Assert.True (Harness.Until (() => Shown ("PanelStartTour")));
		// Leaving after elimination refunds nothing: money stays at 5000, after the fee.
		Assert.Equal (5000, ShareNetWork.player.moneys);
	}

	[Fact]
	public void TheFeeIsTakenFromGoldOrJewelsAndAShortPlayerIsStopped ()
	{
		LogIn (15, 0.5);
		Lobby ();
		Host.Click ("PublicTour.CallChungKet");
		// With 15 jewels, the final of tour 1 takes 10 jewels (15 to 5) and leaves gold at 10000.
		Assert.Equal (5, ShareNetWork.player.jewel);
		Assert.Equal (10000, ShareNetWork.player.moneys);
		Host.Click ("PublicTour.CallBack");
		// Backing out of the search returns the jewels to 15.
		Assert.True (Harness.Until (() => ShareNetWork.player.jewel == 15 && !Shown ("PanelFindTour")));
		Host.Click ("PublicTour.CallBack");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Shown ("FrameTour")));
		Host.Wait (0.2f);
		Host.Click ("SelectTour.CallAmerical");
		Host.Wait (0.2f);
		Assert.True (Shown ("sFrameReqTour"));
		// Tour Americal needs 25000 gold, more than the player has, so the requirement frame shows
		// instead of the lobby.
		Assert.Equal ("25000", Text ("tvReqMoneyTour"));
		// Tour 0's final costs no jewels, and leaving its search gives back no gold either.
		Host.Click ("SelectTour.CallNo");
		Host.Click ("SelectTour.CallWorld");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Tournament"));
		Host.Wait (0.5f);
		Host.Click ("PublicTour.CallChungKet");
		Assert.True (Shown ("PanelFindTour"));
		Host.Click ("PublicTour.CallBack");
		Assert.True (Harness.Until (() => !Shown ("PanelFindTour")));
		Assert.Equal (10000, ShareNetWork.player.moneys);
		Assert.Equal (15, ShareNetWork.player.jewel);
	}

	[Fact]
	public void AFriendInvitationTimesOutOrIsRefused ()
	{
		LogIn ();
		using (Peer peer = new Peer ()) {
			peer.Udp (90, new Writer ().Byte (1).Str (ShareNetWork.player.nick).Int (ShareNetWork.player.userid));
			peer.Udp (88, new Writer ().Byte (0).Int (ShareNetWork.player.userid));
			Assert.NotNull (peer.Wait (88));
			Assert.True (Harness.Until (() => Text ("tvmoidaufriend") == peer.Nick));
			Host.Click ("PublicControl.CallYesInviteFriend");
			Assert.True (Harness.Until (() => Shown ("FrameInviteFriend")));
			// With no further answer from the peer, the server sends 91 and the client shows
			// VN.doithukhongtraloi.
			Assert.NotNull (peer.Wait (91));
			Assert.True (Harness.Until (() => Text ("tvdongbodulieu") == VN.doithukhongtraloi));
			Host.Click ("MatchInviteFriend.CallBack");
			Assert.True (Harness.Until (() => !Shown ("FrameInviteFriend") && Shown ("FrameMenu")));
			peer.Udp (88, new Writer ().Byte (0).Int (ShareNetWork.player.userid));
			Assert.NotNull (peer.Wait (88));
		}
		Thread.Sleep (300);
		Host.Click ("PublicControl.CallYesInviteFriend");
		// Accepting after the peer is gone shows the text "Người mời đang bận".
		Assert.True (Harness.Until (() => Text ("stvMessage") == "Người mời đang bận"));
	}

	[Fact]
	public void ARankPageReadsItsHeaderWithNoRankOfOwn ()
	{
		LogIn ();
		Host.Click ("PublicControl.CallRank");
		// A new player has no rank. The header must still show the bonus line "1. 20000" and the
		// no-rank caption.
		Assert.True (Harness.Until (() => Host.CurrentScene == "Rank" && Text ("tvbonusrank1") == "1. 20000"));
		Assert.Equal (VN.banchuadcxephang, Text ("tvnamemyrank"));
		Assert.False (ShareNetWork.iscallrank);
	}

	[Fact]
	public void TheOwnProfileShowsOpensFriendsAndLeavesToTheMenu ()
	{
		LogIn ();
		Host.Click ("PublicControl.CallInfo");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Info"));
		Host.Wait (0.1f);
		Assert.True (Shown ("tvname") && Text ("tvname") == ShareNetWork.player.name);
		Host.Click ("InfoControl.CallFriends");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Friends"));
		Assert.True (Harness.Until (() => Shown ("tvemptyfriend")));	// a new player has no friends
		Host.Click ("FriendsControl.CallBack");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Info"));
		// Escape from the Info scene leads back to the menu in the Game scene.
		Input.PressKey (KeyCode.Escape);
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Shown ("FrameMenu")));
	}

	[Fact]
	public void ABracketPlayersProfileShows ()
	{
		LogIn ();
		Lobby ();
		Host.Click ("PublicTour.CallVongLoai");
		// The opponent slot is filled once its label is no longer empty.
		Assert.True (Harness.Until (() => Text ("nameP2Quarterfinals01") != ""));
		Host.Click ("ViewTour.CallViewplayer2Tuket1");
		Assert.True (Shown ("FrameInfo") && Shown ("tvname") && Shown ("saddfriend"));
		// Its labels and button close with it.
		Host.Click ("ViewTour.CallCloseDialogViewPlayer");
		Assert.False (Shown ("tvname") || Shown ("saddfriend"));
	}

	// The other player of a two-player job: a device of its own speaking the game's wire format.
	sealed class Peer : IDisposable
	{
		readonly TcpClient tcp = new TcpClient ();
		/// <summary>
		/// Binding to port 0 lets the system pick a free loopback port, so several peers never
		/// clash.
		/// </summary>
		readonly UdpClient udp = new UdpClient (new IPEndPoint (IPAddress.Loopback, 0));
		readonly List<Frame> got = new List<Frame> ();
		public readonly int Userid;
		public readonly string Nick;

		public Peer ()
		{
			tcp.Connect (IPAddress.Loopback, Harness.Server.GamePort);
			// The reader thread starts before the login is sent, so the login answer is already
			// collected when Wait(1) looks for it. As a background thread, it does not keep the
			// test process alive.
			new Thread (Read) { IsBackground = true }.Start ();
			byte[] login = new Writer ().Byte (2).Str ("android:27#1").Str ("androidvni:peer:peer:1").Str ("VNI").Byte (0)
				.Str (Guid.NewGuid ().ToString ()).Str ("push-peer").Int (-1).Int (-1).Int (1).Int (-1).ToArray ();
			byte[] f = Wire.Encode (1, -1, login);
			tcp.GetStream ().Write (f, 0, f.Length);
			// The login answer is read in order: a byte, the nick, a skipped string, then the
			// userid.
			Reader r = Wait (1);
			r.Byte ();
			Nick = r.Str ();
			r.Str ();
			Userid = r.Int ();
			// Sent only after Userid is known, because Udp prefixes every body with it.
			Udp (105, new Writer ().Byte (1));
		}

		void Read ()
		{
			// end marks how many bytes of buf hold data. Each read appends at end, Wire.TryCut
			// cuts whole frames from off onward, and any partial frame left over is moved to the
			// front for the next read. A closed socket after Dispose ends the loop through the
			// empty catch.
			byte[] buf = new byte[1 << 16];
			int end = 0;
			try {
				for (int n; (n = tcp.GetStream ().Read (buf, end, buf.Length - end)) > 0; ) {
					end += n;
					int off = 0;
					Frame f;
					bool bad;
					while (Wire.TryCut (buf, ref off, end, out f, out bad)) lock (got) got.Add (f);
					Buffer.BlockCopy (buf, off, buf, 0, end - off);
					end -= off;
				}
			} catch (Exception) { }
		}

		public void Udp (byte cmd, Writer w)
		{
			// Every UDP body starts with the peer's userid, followed by the command's own fields.
			byte[] body = new Writer ().Int (Userid).ToArray ().Concat (w.ToArray ()).ToArray ();
			byte[] f = Wire.Encode (cmd, -1, body);
			udp.Send (f, f.Length, new IPEndPoint (IPAddress.Loopback, Harness.Server.GamePort));
		}

		// The next frame of that command (and first byte) the server sent, game frames running.
		public Reader Wait (byte cmd, int first = -1)
		{
			// Polls for up to 10 s, matching any body when first is negative. The found frame is
			// removed, so the next Wait for the same command sees the next frame. A timeout
			// returns null, which callers check with Assert.NotNull.
			Frame found = null;
			Harness.Until (() => {
				lock (got) found = got.FirstOrDefault (f => f.Cmd == cmd && (first < 0 || f.Body[0] == first));
				return found != null;
			}, 10);
			if (found == null) return null;
			lock (got) got.Remove (found);
			return new Reader (found.Body);
		}

		public void Dispose ()
		{
			// Closing the TCP client makes the pending read fail, which ends the reader thread.
			tcp.Close ();
			udp.Close ();
		}
	}
}
