// Stand-in game server (not the game's server, which is not rebuilt): tournaments, invitations,
// friends, profiles, chat, the inbox lists and scrolling notices, and the marks the ranking pages
// count (web paths in Web.cs). Bodies: the table at the top of Protocol.cs. Everything the server
// sends from here goes on TCP (the client reads either; TCP needs no known UDP address).
//
// Tournaments: a bracket of 8 for one tour (0..4) and one round (qualifier, paid in gold, or
// final, paid in jewels or free after a won qualifier). The players that ask are seated at 0 and 4
// (two at most, so they meet in the final only); virtual players fill the other seats, one every
// TourFillSeconds. Matches: quarter-finals 0..3 (seats 2k, 2k+1), semi-finals 4 (winners of 0, 1)
// and 5 (of 2, 3), final 6. A player's match is played by the client against the virtual player
// (GamePlayVirUserComputerScene) and its result is the client's 75 (u8 10 won, else lost); two
// players meet at the online table (TourMatchStart); two virtual players' match ends after TourMatchSeconds with a random winner.
//
// Invitations: a player who searches a room (52) alone for InviteSeconds is offered to the idle
// players (120 k=2, all-in room 7: k=3), and so is a bracket still filling (120 k=4). Accepting
// (120) seats the guest as if it had searched that room, at its second UDP keep-alive (105) since
// the accept, when its invitation panel is up (52 goes through the room search). A
// friend invited to a room (88) gets it at once (89) when online, else through the push notice of
// their device and a message in their inbox; accepting (91) opens the sync screen on both sides,
// and when both are ready (92) both search the room; a sync not ready after SyncSeconds, or
// cancelled (93), is called off on both sides (93).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace ServerStandIn
{
	// What the server keeps of a player for these jobs.
	public sealed class SocialData
	{
		public readonly HashSet<int> Friends = new HashSet<int> ();
		public readonly List<Tuple<int, string, string>> Messages = new List<Tuple<int, string, string>> ();
		public readonly HashSet<string> Achieved = new HashSet<string> ();
		public readonly List<Tuple<DateTime, int, int, long>> Marks = new List<Tuple<DateTime, int, int, long>> ();
		public string Push = string.Empty;
		public int SearchRoom = -1;
		public DateTime SearchSince, GoneSince;
		public bool SearchOffered, Welcomed;
		public int InviteFrom = -1, InviteRoom, SeatRoom = -1, SeatKeepAlives;
		public DateTime InviteAt;
		public Tourney Tour;
		public int Lobby = -1;
		public long SeenEarn, SeenWins;
		public readonly HashSet<int> Offered = new HashSet<int> ();
	}

	public sealed class TourSeat
	{
		public PlayerData P;
		public int Userid, Login, Stick;
		public string Nick, Name;
		public long Xp, Vip;
		public bool Hero, Left, PaidJewel, PaidFree;
	}

	public sealed class Tourney
	{
		public int Id, TourId;
		public bool Final, Started, Over;
		public readonly TourSeat[] Seats = new TourSeat[8];
		public readonly int[] Win = new int[7];
		public readonly bool[] Begun = new bool[7], Told = new bool[7];
		public readonly DateTime[] DecideAt = new DateTime[7];
		public DateTime NextFill;
	}

	public sealed class FriendSync
	{
		public PlayerData A, B;
		public int Id, Room;
		public bool ReadyA, ReadyB;
		public DateTime Since;
	}

	public sealed partial class GameServer
	{
		public static readonly int[] JewelTour = { 0, 10, 20, 40, 50 };
		static readonly string[] TourNames = { "Việt Nam", "Trung Quốc", "Ấn Độ", "Đức", "Mỹ" };
		static readonly string[] HeroNames = { "Hoàng Long", "Minh Tú", "Văn Hải", "Thanh Sơn", "Quang Vinh", "Bảo Ngọc", "Đức Thắng", "Hữu Phước" };
		// Ranking boards: 0 gold won (day), 1 tournament prizes (week), 2 wins (month).
		public const int BoardDay = 0, BoardWeek = 1, BoardMonth = 2;

		public double TourFillSeconds { get; set; } = 1.5;
		public double TourMatchSeconds { get; set; } = 8;
		public double InviteSeconds { get; set; } = 5;
		public double SyncSeconds { get; set; } = 20;
		// The devices the push notices went to (device id, text).
		public readonly List<Tuple<string, string>> Pushes = new List<Tuple<string, string>> ();

		readonly Dictionary<int, SocialData> social = new Dictionary<int, SocialData> ();
		readonly List<Tourney> tourneys = new List<Tourney> ();
		readonly Dictionary<int, TourSeat> heroes = new Dictionary<int, TourSeat> ();
		readonly List<FriendSync> syncs = new List<FriendSync> ();
		readonly List<Tuple<DateTime, string>> notices = new List<Tuple<DateTime, string>> ();
		readonly Random socialRandom = new Random ();
		int nextTourney = 1, nextHero = 2000000, nextMessage = 1, nextSync = 1;

		SocialData S (PlayerData p)
		{
			SocialData s;
			if (!social.TryGetValue (p.Userid, out s)) {
				social[p.Userid] = s = new SocialData { SeenEarn = p.MoneyEarn, SeenWins = p.Record[0] };
			}
			return s;
		}

		void Push (PlayerData p, byte cmd, Writer w)
		{
			if (p != null && p.Conn != null) SendTcp (p.Conn, cmd, w);
		}

		PlayerData ById (int userid)
		{
			PlayerData p;
			return byId.TryGetValue (userid, out p) ? p : null;
		}

		// The level the client shows for an xp (Player.getLevelOther).
		public static int Level (long xp)
		{
			int i = 1;
			long max = 1000;
			while (xp > max) {
				i++;
				max = (i * 5 + (i * (i + 1) / 2 - 1)) * 200L;
			}
			return i;
		}

		// The cue in use: the "id&1" entry of shopstick.
		static int StickOf (string shopstick)
		{
			foreach (string e in (shopstick ?? string.Empty).Split (':')) {
				string[] f = e.Split ('&');
				int id;
				if (f.Length == 2 && f[1] == "1" && int.TryParse (f[0], out id)) return id;
			}
			return 1;
		}

		// ---- login: the inbox lists ----

		void SocialLogin (Conn c, PlayerData p)
		{
			SocialData s = S (p);
			// A new session does not go back into a tournament: its matches are lost.
			if (s.Tour != null) Quit (p);
			if (!s.Welcomed) {
				s.Welcomed = true;
				AddMessage (p, "Chào mừng", "Chào mừng " + p.Name + " đến với bàn bi-a. Chúc bạn chơi vui!");
			}
			SendMessages (p);
			SendRewards (p);
			// The notices of the last hour scroll once.
			Writer w = new Writer ().Byte (3);
			List<string> recent = notices.Where (n => (DateTime.Now - n.Item1).TotalHours < 1).Select (n => n.Item2).ToList ();
			w.Short (recent.Count);
			foreach (string n in recent) w.Str (n).Int (1);
			Push (p, 67, w);
		}

		void AddMessage (PlayerData p, string title, string content)
		{
			S (p).Messages.Add (Tuple.Create (nextMessage++, title, content));
			SendMessages (p);
		}

		void SendMessages (PlayerData p)
		{
			List<Tuple<int, string, string>> list = S (p).Messages;
			Writer w = new Writer ().Byte (0).Short (list.Count);
			foreach (Tuple<int, string, string> m in list) w.Int (m.Item1).Int (0).Str (m.Item2).Str (m.Item3);
			Push (p, 67, w);
		}

		void SendRewards (PlayerData p)
		{
			List<Reward> list;
			if (!rewards.TryGetValue (p.Userid, out list)) list = new List<Reward> ();
			Writer w = new Writer ().Byte (1).Short (list.Count);
			foreach (Reward r in list) w.Int (r.Id).Long (r.Money).Long (r.Jewel).Str (r.Title).Str ("gift");
			Push (p, 67, w);
		}

		// A scrolling notice for every player online.
		void Notice (string text)
		{
			notices.Add (Tuple.Create (DateTime.Now, text));
			foreach (PlayerData p in byId.Values.Where (q => q.Conn != null).ToList ())
				Push (p, 67, new Writer ().Byte (3).Short (1).Str (text).Int (2));
			Say ("notice: " + text);
		}

		// Achievements of the readAchivement table reached: a reward to claim.
		void CheckAchievements (PlayerData p)
		{
			SocialData s = S (p);
			foreach (Tuple<string, string, int[]> k in AchievementKinds) {
				long count = k.Item1 == "thamgiagiaidau" ? p.Record[9] : k.Item1 == "vodichgiaidau" ? p.Record[8]
					: k.Item1 == "win" ? p.Record[0] : k.Item1 == "winconsec" ? p.Record[3] : p.Record[5];
				foreach (int n in k.Item3) {
					if (count < n || !s.Achieved.Add (k.Item1 + n)) continue;
					GiveReward (p.Userid, n * 100, 0, string.Format (k.Item2, n));
					SendRewards (p);
					Say (p.Nick + " reached " + k.Item1 + " " + n + " -> reward");
				}
			}
		}

		// ---- UDP requests ----

		void SocialUdp (Conn c, int cmd, Reader r)
		{
			PlayerData p = c.Player;
			if (p == null) return;
			switch (cmd) {
			case 87: Tour87 (p, r); break;
			case 88: InviteFriend (p, r); break;
			case 90: Friend (p, r); break;
			case 91: AcceptFriendInvite (p); break;
			case 92: SyncReady (p); break;
			case 93: SyncCancel (p, "huỷ"); break;
			case 80: case 94: Profile (p, cmd, r.Int ()); break;
			case 101: ChatTo (p, r); break;
			case 120: AcceptInvite (p, r); break;
			}
		}

		// Requests of other jobs this part follows without answering: a room search (52), its end
		// (56, 72), the end of a game against a virtual player (75).
		void SocialSees (Conn c, int cmd, byte[] body)
		{
			PlayerData p = c.Player;
			if (p == null || body.Length < 5) return;
			Reader r = new Reader (body, 4);
			SocialData s = S (p);
			int room;
			if (cmd == 52) {
				room = r.Int ();
				s.SearchRoom = room;
				s.SearchSince = DateTime.Now;
				s.SearchOffered = false;
				// Two searching one room are matched by the room search.
				foreach (PlayerData q in byId.Values)
					if (q.Conn != null && S (q) != s && S (q).SearchRoom == room) { S (q).SearchRoom = -1; s.SearchRoom = -1; }
			} else if (cmd == 105 && s.SeatRoom >= 0 && ++s.SeatKeepAlives == 2) {
				// The second keep-alive since the accept is sent 2 s after the first, when the
				// guest's invitation panel is up.
				room = s.SeatRoom;
				s.SeatRoom = -1;
				Search (p, room);
			} else if (cmd == 56 || cmd == 72) {
				s.SearchRoom = -1;
			} else if (cmd == 75) {
				TourReport (p, r.Byte () == 10);
			}
		}

		// A room search of this player, through the room search's own handler.
		void Search (PlayerData p, int room)
		{
			if (p.Conn == null || p.Conn.Udp == null) { Say (p.Nick + " has no UDP address, no search"); return; }
			HandleUdp (new Frame { Cmd = 52, Id = -1, Body = new Writer ().Int (p.Userid).Int (room).ToArray () }, p.Conn.Udp);
		}

		// ---- friends (90), profiles (80, 94), chat (101) ----

		// 90: u8 add; str nick; [i32 target] (the friends list leaves the id out).
		void Friend (PlayerData p, Reader r)
		{
			bool add = r.Byte () == 1;
			string nick = r.Str ();
			PlayerData t = r.Left >= 4 ? ById (r.Int ()) : null;
			if (t == null) t = byId.Values.FirstOrDefault (q => q.Nick == nick);
			if (t == null || t == p) {
				Push (p, 90, new Writer ().Byte (0).Int (-1).Str (nick).Str ("Không tìm thấy người chơi " + nick));
				return;
			}
			SocialData s = S (p);
			if (add) {
				s.Friends.Add (t.Userid);
				AddMessage (t, "Bạn bè", p.Name + " đã kết bạn với bạn");
			} else {
				s.Friends.Remove (t.Userid);
			}
			Push (p, 90, new Writer ().Byte (add ? 1 : 0).Int (t.Userid).Str (t.Nick)
				.Str (add ? "Đã kết bạn với " + t.Name : "Đã huỷ kết bạn với " + t.Name));
			Say (p.Nick + (add ? " adds " : " removes ") + t.Nick + " -> 90");
		}

		// The players in the friend list of nick (GetListFriendsOldVer).
		public List<PlayerData> FriendsOf (string nick)
		{
			PlayerData p = byId.Values.FirstOrDefault (q => q.Nick == nick);
			if (p == null) return new List<PlayerData> ();
			return S (p).Friends.Select (ById).Where (q => q != null).OrderBy (q => q.Userid).ToList ();
		}

		// 80 / 94: i32 target. The client shows total - 1 games; the cue is 0 when offline.
		void Profile (PlayerData p, int cmd, int target)
		{
			PlayerData t = ById (target);
			Writer w = new Writer ().Int (target);
			if (t == null) {
				TourSeat h;
				heroes.TryGetValue (target, out h);
				w.Long (0).Long (0).Long (0).Long (0).Long (0).Int (0).Int (1).Int (0).Int (0).Int (0).Long (h == null ? 0 : h.Vip);
				w.Int (0).Int (0).Int (0).Int (0).Int (0).Int (h == null ? 0 : h.Stick).Int (0);
			} else {
				w.Long (t.MoneyMax).Long (t.MoneyEarn).Long (t.Record[6]).Long (t.Record[5]).Long (t.Record[7])
					.Int ((int)t.Record[0]).Int ((int)t.Record[1] + 1).Int ((int)t.Record[3]).Int ((int)t.Record[8]).Int ((int)t.Record[9]).Long (t.Vip);
				foreach (int n in t.NumWin) w.Int (n);
				w.Int (t.Conn != null ? StickOf (t.Shopstick) : 0).Int (t.Login == 0 ? 1 : 0);
			}
			Push (p, (byte)cmd, w);
		}

		// 101: str nick; i32 target; i32 phrase: to the opponent, and back to the sender.
		void ChatTo (PlayerData p, Reader r)
		{
			string nick = r.Str ();
			PlayerData t = ById (r.Int ());
			int code = r.Int ();
			Writer w = new Writer ().Str (p.Nick).Int (code);
			Push (p, 100, w);
			if (t != null && t != p) Push (t, 100, w);
		}

		// ---- invitations ----

		// 120: i32 room; str inviterNick; str inviterName.
		void AcceptInvite (PlayerData p, Reader r)
		{
			int room = r.Int ();
			string nick = r.Str ();
			PlayerData inviter = byId.Values.FirstOrDefault (q => q.Nick == nick);
			string err = null;
			if (inviter == null || inviter.Conn == null || S (inviter).SearchRoom != room) err = "Người chơi đã vào bàn khác";
			else if (room < 0 || room > 7 || p.Moneys < (room == 7 ? 10000 : RoomStakes[room] * 1000L)) err = "Bạn không đủ Gold để chơi";
			if (err != null) {
				Push (p, 120, new Writer ().Byte (0).Str (err));
				Say (p.Nick + " accepts " + nick + "'s invitation -> 120 k=0 " + err);
				return;
			}
			Push (p, 120, new Writer ().Byte (1).Int (room));
			Say (p.Nick + " accepts " + nick + "'s invitation to room " + room + " -> 120 k=1, both search the room");
			// The guest searches once its invitation panel is up (it takes the game's start from then on).
			S (p).SeatRoom = room;
			S (p).SeatKeepAlives = 0;
		}

		// 88: u8 room; i32 friend.
		void InviteFriend (PlayerData p, Reader r)
		{
			int room = r.Byte ();
			PlayerData t = ById (r.Int ());
			if (t == null || !S (p).Friends.Contains (t.Userid)) {
				Push (p, 88, new Writer ().Byte (2).Str ("Người này không có trong danh sách bạn bè").Int (room));
				return;
			}
			SocialData s = S (t);
			s.InviteFrom = p.Userid;
			s.InviteRoom = room;
			s.InviteAt = DateTime.Now;
			if (t.Conn == null) {
				AddMessage (t, "Lời mời", p.Name + " đã mời bạn chơi ở phòng " + (room == 7 ? "Tất tay" : "" + RoomStakes[room] * 1000 + " Gold"));
				Push (p, 88, new Writer ().Byte (1).Str (s.Push).Int (room));
				Say (p.Nick + " invites " + t.Nick + " (offline) to room " + room + " -> 88 k=1 push to device '" + s.Push + "'");
				return;
			}
			Push (t, 89, new Writer ().Int (p.Userid).Str (p.Name).Int (room));
			Push (p, 88, new Writer ().Byte (0).Str (string.Empty).Int (room));
			Say (p.Nick + " invites " + t.Nick + " to room " + room + " -> 89 to " + t.Nick + ", 88 k=0");
		}

		// The push notice the client posts for an offline friend (PushNotification).
		public void PushNotice (string sender, string device, string room)
		{
			Pushes.Add (Tuple.Create (device, sender + " mời bạn chơi ở " + room));
			Say ("push to device '" + device + "': " + sender + " mời bạn chơi ở " + room);
		}

		static long Stake (int room)
		{
			return room == 7 ? 10000 : RoomStakes[room] * 1000L;
		}

		// 91: the invited friend accepts the last invitation (60 s at most).
		void AcceptFriendInvite (PlayerData p)
		{
			SocialData s = S (p);
			PlayerData a = s.InviteFrom >= 0 ? ById (s.InviteFrom) : null;
			string err = null;
			if (a == null || (DateTime.Now - s.InviteAt).TotalSeconds > 60) err = "Lời mời đã hết hạn";
			else if (a.Conn == null || S (a).Tour != null || syncs.Any (y => y.A == a || y.B == a)) err = "Người mời đang bận";
			else if (p.Moneys < Stake (s.InviteRoom) || a.Moneys < Stake (s.InviteRoom)) err = "Không đủ Gold để chơi phòng này";
			s.InviteFrom = -1;
			if (err != null) {
				Push (p, 91, new Writer ().Byte (0).Str (err));
				Say (p.Nick + " accepts an invitation -> 91 refused: " + err);
				return;
			}
			FriendSync y = new FriendSync { A = a, B = p, Id = nextSync++, Room = s.InviteRoom, Since = DateTime.Now };
			syncs.Add (y);
			Push (a, 91, SyncBody (1, y, p));
			Push (p, 91, SyncBody (0, y, a));
			Say (p.Nick + " accepts " + a.Nick + "'s invitation to room " + y.Room + " -> 91 to both");
		}

		// idmoi 1 goes to the inviter, 0 to the friend who accepted.
		static Writer SyncBody (int idmoi, FriendSync y, PlayerData other)
		{
			return new Writer ().Byte (1).Byte (idmoi).Int (y.Id).Int (y.Room).Long (Stake (y.Room)).Str (other.Name)
				.Long (Level (other.Record[PlayerData.Xp])).Long (other.Vip);
		}

		void SyncReady (PlayerData p)
		{
			FriendSync y = syncs.FirstOrDefault (q => q.A == p || q.B == p);
			if (y == null) return;
			if (y.A == p) y.ReadyA = true; else y.ReadyB = true;
			if (!y.ReadyA || !y.ReadyB) return;
			syncs.Remove (y);
			Writer w = new Writer ().Str ("Đối thủ đã sẵn sàng");
			Push (y.A, 92, w);
			Push (y.B, 92, w);
			Say (y.A.Nick + " and " + y.B.Nick + " are ready -> 92, both search room " + y.Room);
			Search (y.A, y.Room);
			Search (y.B, y.Room);
		}

		void SyncCancel (PlayerData p, string why)
		{
			FriendSync y = syncs.FirstOrDefault (q => q.A == p || q.B == p);
			if (y == null) {
				Push (p, 93, new Writer ());
				return;
			}
			syncs.Remove (y);
			Push (y.A, 93, new Writer ());
			Push (y.B, 93, new Writer ());
			Say ("invitation of " + y.A.Nick + " and " + y.B.Nick + " called off (" + why + ") -> 93 to both");
		}

		// ---- tournaments (87) ----

		void Tour87 (PlayerData p, Reader r)
		{
			int type = r.Byte ();
			SocialData s = S (p);
			switch (type) {
			case 0: TourFind (p, r.Byte () == 1, r.Int ()); break;
			case 1: TourCancel (p); break;
			case 2: r.Int (); TourLeave (p); break;
			case 3:
				bool inside = r.Byte () == 1;
				int tour = r.Int ();
				s.Lobby = inside ? tour : -1;
				p.Tour = s.Lobby;
				break;
			case 4:
				int id = r.Int ();
				r.Str ();
				int code = r.Int ();
				Tourney t = tourneys.FirstOrDefault (q => q.Id == id);
				if (t == null) return;
				foreach (TourSeat h in Humans (t)) Push (h.P, 87, new Writer ().Byte (13).Str (p.Nick).Int (code));
				break;
			}
		}

		static IEnumerable<TourSeat> Humans (Tourney t)
		{
			return t.Seats.Where (h => h != null && !h.Hero && !h.Left);
		}

		// 87/0: u8 final (1: free after a qualifier, or jewels); i32 tour.
		void TourFind (PlayerData p, bool final, int tour)
		{
			SocialData s = S (p);
			string err = null;
			bool free = final && p.FinalAccess[Math.Max (0, Math.Min (4, tour))] == 1;
			if (tour < 0 || tour > 4) err = "Giải đấu không tồn tại";
			else if (s.Tour != null) err = "Bạn đang ở trong một giải đấu";
			else if (!final && p.Moneys < TourFees[tour] * 1000L) err = "Bạn không đủ Gold để tham gia giải đấu";
			else if (final && !free && p.Jewel < JewelTour[tour]) err = "Bạn không đủ kim cương để tham gia vòng chung kết";
			if (err != null) {
				Push (p, 87, new Writer ().Byte (1).Str (err));
				Say (p.Nick + " finds tour " + tour + " -> 87/1 " + err);
				return;
			}
			TourSeat me = new TourSeat { P = p, Userid = p.Userid, Nick = p.Nick, Name = p.Name, Xp = p.Record[PlayerData.Xp],
				Login = p.Login, Stick = StickOf (p.Shopstick), Vip = p.Vip, PaidJewel = final && !free, PaidFree = free };
			if (free) p.FinalAccess[tour] = 0;
			else if (final) p.Jewel -= JewelTour[tour];
			else p.Moneys -= TourFees[tour] * 1000L;
			Tourney t = tourneys.FirstOrDefault (q => !q.Started && q.TourId == tour && q.Final == final
				&& (q.Seats[0] == null || q.Seats[4] == null || q.Seats[4].Hero && q.Seats[0].Hero));
			if (t == null) {
				t = new Tourney { Id = nextTourney++, TourId = tour, Final = final, NextFill = DateTime.Now.AddSeconds (TourFillSeconds) };
				tourneys.Add (t);
			}
			int seat = t.Seats[0] == null ? 0 : t.Seats[4] == null || t.Seats[4].Hero ? 4 : 0;
			t.Seats[seat] = me;
			s.Tour = t;
			s.SearchRoom = -1;
			int size = t.Seats.Count (h => h != null);
			Push (p, 87, new Writer ().Byte (0).Int (size).Str ("Đang chờ đủ 8 người chơi..."));
			foreach (TourSeat h in Humans (t)) if (h != me) Push (h.P, 87, new Writer ().Byte (5).Int (size));
			Lobby (tour, (byte)(final ? 1 : 0), p.Name);
			Say (p.Nick + " finds tour " + tour + (final ? " final" : " qualifier") + (free ? " (free)" : "") + " -> seat " + seat + " of tournament " + t.Id);
			if (size == 8) TourStart (t);
		}

		void Lobby (int tour, byte style, string name)
		{
			foreach (PlayerData q in byId.Values.Where (q => q.Conn != null && S (q).Lobby == tour).ToList ())
				Push (q, 87, new Writer ().Byte (12).Byte (style).Str (name));
		}

		void Refund (TourSeat h, int tour)
		{
			if (h.PaidFree) h.P.FinalAccess[tour] = 1;
			else if (h.PaidJewel) h.P.Jewel += JewelTour[tour];
			else h.P.Moneys += TourFees[tour] * 1000L;
		}

		void TourCancel (PlayerData p)
		{
			SocialData s = S (p);
			Tourney t = s.Tour;
			if (t == null || t.Started) {
				Push (p, 87, new Writer ().Byte (1).Str ("Giải đấu đã bắt đầu"));
				return;
			}
			int seat = Array.FindIndex (t.Seats, h => h != null && h.P == p);
			Refund (t.Seats[seat], t.TourId);
			t.Seats[seat] = null;
			s.Tour = null;
			if (!Humans (t).Any ()) tourneys.Remove (t);
			Push (p, 87, new Writer ().Byte (10));
			Say (p.Nick + " cancels the search of tournament " + t.Id + " -> 87/10, fee back");
		}

		void TourLeave (PlayerData p)
		{
			Quit (p);
			Push (p, 87, new Writer ().Byte (11));
		}

		// Out of the tournament: the fee back while it fills, else the matches lost.
		void Quit (PlayerData p)
		{
			SocialData s = S (p);
			Tourney t = s.Tour;
			s.Tour = null;
			if (t != null && !t.Started) {
				int seat = Array.FindIndex (t.Seats, h => h != null && h.P == p);
				Refund (t.Seats[seat], t.TourId);
				t.Seats[seat] = null;
				if (!Humans (t).Any ()) tourneys.Remove (t);
				Say (p.Nick + " leaves the search of tournament " + t.Id + ", fee back");
			} else if (t != null) {
				TourSeat me = t.Seats.First (h => h != null && h.P == p);
				me.Left = true;
				int m = CurrentMatch (t, me);
				if (m >= 0) Decide (t, m, Side (t, m, 0) == me ? 2 : 1);
				Say (p.Nick + " leaves tournament " + t.Id);
			}
		}

		TourSeat NewHero (TourSeat near)
		{
			int k = socialRandom.Next (HeroNames.Length);
			TourSeat h = new TourSeat { Hero = true, Userid = nextHero++, Name = HeroNames[k], Login = 1, Stick = 1 + socialRandom.Next (3),
				Xp = Math.Max (0, (near == null ? 0 : near.Xp) + socialRandom.Next (-300, 301)) };
			h.Nick = "vip" + h.Userid % 100000;
			heroes[h.Userid] = h;
			return h;
		}

		static readonly int[] FillOrder = { 1, 3, 5, 7, 2, 6, 4, 0 };

		void TourFill (Tourney t)
		{
			if (t.Started || DateTime.Now < t.NextFill) return;
			t.NextFill = DateTime.Now.AddSeconds (TourFillSeconds);
			int seat = FillOrder.First (i => t.Seats[i] == null);
			t.Seats[seat] = NewHero (Humans (t).FirstOrDefault ());
			int size = t.Seats.Count (h => h != null);
			foreach (TourSeat h in Humans (t)) Push (h.P, 87, new Writer ().Byte (5).Int (size));
			if (size == 8) TourStart (t);
		}

		long Prize (Tourney t)
		{
			return (t.Final || t.TourId == 0 ? FinalPrizes[t.TourId] : TourFees[t.TourId]) * 1000L;
		}

		void TourStart (Tourney t)
		{
			t.Started = true;
			Writer w = new Writer ().Byte (2).Int (t.Id).Long (Prize (t)).Byte (t.Final ? 1 : 0).Byte (8);
			foreach (TourSeat h in t.Seats)
				w.Int (h.Userid).Str (h.Nick).Str (h.Name).Long (h.Xp).Int (h.Login).Int (h.Stick).Long (h.Vip).Byte (h.Hero ? 1 : 0);
			foreach (TourSeat h in Humans (t)) {
				Push (h.P, 87, w);
				h.P.Record[9]++;
				CheckAchievements (h.P);
			}
			Say ("tournament " + t.Id + " (tour " + t.TourId + (t.Final ? " final" : " qualifier") + ") starts: "
				+ string.Join (", ", t.Seats.Select (h => h.Nick + (h.Hero ? "*" : ""))) + " -> 87/2");
			TourAdvance (t);
		}

		// The two sides of a match (null while an earlier match is open).
		TourSeat Side (Tourney t, int m, int side)
		{
			if (m < 4) return t.Seats[2 * m + side];
			int before = m == 6 ? 4 + side : 2 * (m - 4) + side;
			return Winner (t, before);
		}

		TourSeat Winner (Tourney t, int m)
		{
			return t.Win[m] == 0 ? null : Side (t, m, t.Win[m] - 1);
		}

		// The match the player is in now, begun and not decided; -1 when none.
		int CurrentMatch (Tourney t, TourSeat h)
		{
			for (int m = 6; m >= 0; m--)
				if (t.Begun[m] && t.Win[m] == 0 && (Side (t, m, 0) == h || Side (t, m, 1) == h)) return m;
			return -1;
		}

		// The result the player's client reports (75), or the human match's end.
		public void TourReport (PlayerData p, bool won)
		{
			Tourney t = S (p).Tour;
			if (t == null) return;
			TourSeat me = t.Seats.First (h => h != null && h.P == p);
			int m = CurrentMatch (t, me);
			if (m < 0) return;
			bool first = Side (t, m, 0) == me;
			p.Record[1]++;
			if (won) p.Record[0]++;
			CheckAchievements (p);
			Say (p.Nick + (won ? " wins" : " loses") + " match " + (m + 1) + " of tournament " + t.Id);
			Decide (t, m, won == first ? 1 : 2);
		}

		// The online table's end of a match between two players: its winner's.
		void TourMatchOver (PlayerData w)
		{
			Tourney t = S (w).Tour;
			TourSeat me = t == null ? null : t.Seats.First (h => h != null && h.P == w);
			int m = me == null ? -1 : CurrentMatch (t, me);
			if (m < 0) return;
			Say (w.Nick + " wins match " + (m + 1) + " of tournament " + t.Id + " at the table");
			Decide (t, m, Side (t, m, 0) == me ? 1 : 2);
		}

		void Decide (Tourney t, int m, int win)
		{
			if (t.Win[m] != 0) return;
			t.Win[m] = win;
			TourAdvance (t);
		}

		// Tells the results, begins the matches whose players are known, ends the tournament.
		void TourAdvance (Tourney t)
		{
			for (bool again = true; again && !t.Over; ) {
				again = false;
				Writer bracket = new Writer ().Byte (6);
				foreach (int w in t.Win) bracket.Int (w);
				for (int m = 0; m < 7; m++) {
					if (t.Win[m] == 0 || t.Told[m]) continue;
					t.Told[m] = true;
					TourSeat winner = Winner (t, m);
					foreach (TourSeat h in Humans (t)) {
						Push (h.P, 87, bracket);
						Push (h.P, 87, new Writer ().Byte (7).Int (m + 1).Str (winner.Name + " thắng"));
					}
				}
				if (t.Win[6] != 0) {
					TourOver (t);
					return;
				}
				for (int m = 0; m < 7; m++) {
					TourSeat a = Side (t, m, 0), b = Side (t, m, 1);
					if (t.Begun[m] || a == null || b == null) continue;
					t.Begun[m] = true;
					if (a.Left || b.Left) {
						// A player who left loses at once.
						t.Win[m] = a.Left ? 2 : 1;
						again = true;
						continue;
					}
					if (a.Hero && b.Hero) {
						t.DecideAt[m] = DateTime.Now.AddSeconds (TourMatchSeconds * (0.5 + socialRandom.NextDouble ()));
						continue;
					}
					int table = t.Id * 10 + m;
					foreach (TourSeat h in new[] { a, b }.Where (x => !x.Hero)) {
						Push (h.P, 87, new Writer ().Byte (4).Int (table).Int (t.TourId).Int (t.Id));
						if (m >= 4) Push (h.P, 87, new Writer ().Byte (8).Int (m + 1));
					}
					if (!a.Hero && !b.Hero) TourMatchStart (a.P, b.P, table, t.TourId);
					Say ("tournament " + t.Id + " match " + (m + 1) + ": " + a.Nick + " - " + b.Nick + " -> 87/4" + (m >= 4 ? ", 87/8" : ""));
				}
			}
		}

		// Two players meet (the final of a bracket with two): the match is the online game's
		// (Match.cs); its end comes back through TourMatchOver.
		partial void TourMatchStart (PlayerData a, PlayerData b, int tableId, int tourId);

		void TourOver (Tourney t)
		{
			t.Over = true;
			tourneys.Remove (t);
			TourSeat champion = Winner (t, 6);
			if (!champion.Hero && !champion.Left) {
				PlayerData p = champion.P;
				long prize = Prize (t);
				p.Moneys += prize;
				p.MoneyEarn += prize;
				p.MoneyMax = Math.Max (p.MoneyMax, p.Moneys);
				p.Record[8]++;
				p.NumWin[t.TourId]++;
				if (!t.Final && t.TourId > 0) p.FinalAccess[t.TourId] = 1;
				S (p).Marks.Add (Tuple.Create (DateTime.Now, BoardWeek, t.TourId, prize));
				CheckAchievements (p);
				string what = (t.Final || t.TourId == 0 ? "giải đấu " : "vòng loại giải đấu ") + TourNames[t.TourId];
				AddMessage (p, "Giải đấu", "Chúc mừng bạn vô địch " + what + ", nhận " + prize + " Gold");
				Notice (p.Name + " vừa vô địch " + what + ", nhận " + prize + " Gold");
				Lobby (t.TourId, (byte)(t.Final || t.TourId == 0 ? 3 : 2), p.Name);
			}
			foreach (TourSeat h in t.Seats.Where (x => !x.Hero)) {
				if (S (h.P).Tour == t) S (h.P).Tour = null;
				if (!h.Left) Push (h.P, 87, new Writer ().Byte (9).Byte (h.P.FinalAccess[t.TourId]));
			}
			Say ("tournament " + t.Id + " won by " + champion.Nick + " -> 87/9");
		}

		// ---- the clock: brackets filling, virtual matches, invitations, syncs, ranking marks ----

		void SocialLoop ()
		{
			while (running) {
				Thread.Sleep (10);
				lock (gate) {
					try {
						SocialTick ();
					} catch (Exception e) {
						Say ("social error: " + e.Message);
					}
				}
			}
		}

		void SocialTick ()
		{
			DateTime now = DateTime.Now;
			foreach (Tourney t in tourneys.ToList ()) {
				TourFill (t);
				for (int m = 0; m < 7; m++)
					if (t.Begun[m] && t.Win[m] == 0 && t.DecideAt[m] != default (DateTime) && now >= t.DecideAt[m])
						Decide (t, m, 1 + socialRandom.Next (2));
				// The bracket screen drops the link after 40 s without tournament news.
				if (t.Started && (now - t.NextFill).TotalSeconds > 15) {
					t.NextFill = now;
					foreach (TourSeat h in Humans (t)) Push (h.P, 87, new Writer ().Byte (5).Int (8));
				}
			}
			// A player gone for 30 s leaves the tournament.
			foreach (PlayerData p in byId.Values.Where (q => q.Conn == null && S (q).Tour != null).ToList ()) {
				SocialData s = S (p);
				if (s.GoneSince == default (DateTime)) s.GoneSince = now;
				else if ((now - s.GoneSince).TotalSeconds > 30) Quit (p);
			}
			foreach (PlayerData p in byId.Values.Where (q => q.Conn != null)) S (p).GoneSince = default (DateTime);
			List<PlayerData> online = byId.Values.Where (q => q.Conn != null).ToList ();
			foreach (PlayerData p in online) {
				SocialData s = S (p);
				// Ranking marks: gold earned and games won since the last look.
				if (p.MoneyEarn > s.SeenEarn) s.Marks.Add (Tuple.Create (now, BoardDay, -1, p.MoneyEarn - s.SeenEarn));
				if (p.Record[0] > s.SeenWins) s.Marks.Add (Tuple.Create (now, BoardMonth, -1, p.Record[0] - s.SeenWins));
				s.SeenEarn = p.MoneyEarn;
				s.SeenWins = p.Record[0];
				if (s.SearchRoom >= 0 && !s.SearchOffered && (now - s.SearchSince).TotalSeconds >= InviteSeconds) {
					s.SearchOffered = true;
					foreach (PlayerData q in online.Where (q => q != p && Idle (q))) {
						if (s.SearchRoom == 7) Push (q, 120, new Writer ().Byte (3));
						else Push (q, 120, new Writer ().Byte (2).Str (p.Nick).Str (p.Name).Int (s.SearchRoom));
					}
					Say (p.Nick + " waits in room " + s.SearchRoom + " -> 120 invitation to the idle players");
				}
			}
			foreach (Tourney t in tourneys.Where (x => !x.Started && Humans (x).Any ()))
				foreach (PlayerData q in online.Where (q => Idle (q) && S (q).Offered.Add (t.Id)))
					Push (q, 120, new Writer ().Byte (4).Byte (t.Final ? 1 : 0).Long (t.Final ? JewelTour[t.TourId] : TourFees[t.TourId] * 1000L).Int (t.TourId));
			foreach (FriendSync y in syncs.ToList ())
				if ((now - y.Since).TotalSeconds > SyncSeconds) SyncCancel (y.A, "không đồng bộ kịp");
		}

		bool Idle (PlayerData p)
		{
			SocialData s = S (p);
			return s.Tour == null && s.SearchRoom < 0 && !syncs.Any (y => y.A == p || y.B == p);
		}

		// ---- ranking ----

		static DateTime PeriodStart (int board, DateTime now)
		{
			if (board == BoardDay) return now.Date;
			if (board == BoardWeek) return now.Date.AddDays (-(((int)now.DayOfWeek + 6) % 7));
			return new DateTime (now.Year, now.Month, 1);
		}

		static DateTime PeriodEnd (int board, DateTime now)
		{
			DateTime s = PeriodStart (board, now);
			return board == BoardDay ? s.AddDays (1) : board == BoardWeek ? s.AddDays (7) : s.AddMonths (1);
		}

		// The players with a mark on the board this period, best first; tour -1 counts every tour.
		public List<Tuple<PlayerData, long>> Board (int board, int tour = -1)
		{
			DateTime from = PeriodStart (board, DateTime.Now);
			return byId.Values.Select (p => Tuple.Create (p, S (p).Marks.Where (k => k.Item2 == board && k.Item1 >= from && (tour < 0 || k.Item3 == tour)).Sum (k => k.Item4)))
				.Where (x => x.Item2 > 0).OrderByDescending (x => x.Item2).ThenBy (x => x.Item1.Userid).ToList ();
		}

		// The time left in the period, "d:h:m:s".
		public static string TimeLeft (int board)
		{
			TimeSpan left = PeriodEnd (board, DateTime.Now) - DateTime.Now;
			return left.Days + ":" + left.Hours + ":" + left.Minutes + ":" + left.Seconds;
		}
	}
}
