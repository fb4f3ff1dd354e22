// Stand-in game server (not the game's server, which is not rebuilt): matches between two players.
// Finding a player for a room (52) and cancelling (56), the start of a game (5, the same rack for
// both), the turns (7 echoed to both, 110 results, 111 time-outs answered by 11), what is relayed to
// the opponent (21, 23, 4) or to both (100, 101 chat, 81 cue purchase), the end of a game (12, the
// stake moved), replay (53), leaving the table (54) and conceding (98). The rules of a shot are
// judged by both clients (their EightBallClientGamePlay); this server only orders the turns, takes
// the first result reported for a turn and logs a disagreement of the second.
//
// | S->C | on      | body                                                                        |
// |------|---------|-----------------------------------------------------------------------------|
// | 52   | UDP     | u8 k; k=0 str mess (waiting) · k=1 str mess (refused) · k=2 i32 tableId;      |
// |      |         | i32 room; i64 pot; u8 1; u8 2; 2 x PlayerT; u8 0 (not virtual). PlayerT =    |
// |      |         | i32 userid; str nick; str name; i64 xp; i32 login; i32 idstick; i64 vip; u8 0 |
// | 5    | UDP     | str breakerNick; u8 shoot (1: seat 0, Listlayer[0], breaks; the same for both  |
// |      |         | clients, playcontrol reads it per seat); arr<int> newpos (ball of each        |
// |      |         | of the 15 rack slots, apex first); i16 15 + 15 x f64 newarc (direction of a   |
// |      |         | tiny shift of each slot); str ratio "nickOfSeat0:winsSeat0:winsSeat1"         |
// | 56   | UDP     | (empty) the search is cancelled                                             |
// | 7    | UDP     | to both: the shot's body as the shooter sent it, then i32 turnnum            |
// | 11   | UDP     | to both: i32 tt1; i32 tt2; i32 code (6 break, 7 later): a turn ran out       |
// | 12   | UDP     | i32 winnerUserid; i64 moneys (before the pot is paid to the winner); i64     |
// |      |         | addxp; u8 levelUp; i64 jewel; i32 turnnum                                     |
// | 21   | UDP     | to the opponent: i32 turnnum; i32 hole                                       |
// | 23   | UDP     | to the opponent: str x; str y                                                |
// | 4    | UDP id-1| to the opponent: f64 x; f64 y                                                |
// | 100  | UDP     | to both: str nick; i32 code (for 100 and 101)                                 |
// | 53   | UDP     | to both: u8 ok; str nick; str mess; when both agreed, 5 follows               |
// The all-in room (7) plays the best of 3 games for the poorer player's gold; 5 for each next game
// is sent again every 0.1 s until its first turn (the result screen forgets an earlier one).
// | 54   | UDP     | to both: str nick (that player leaves the table)                              |
// | 81   | UDP     | u8 k (0 equip, 1 bought with gold, 2 with jewels, 3 refused); str nick;      |
// |      |         | i32 idstick; i64 price; str shopstick; str mess (to both; 3 to the buyer)     |
// Client -> server: 110 i32 userid; i32 turnnum; i32 nextShooter; i32 winner (-1: none yet);
// 111 i32 userid; i32 turnnum (the shot clock ran out).
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
	public sealed class MatchTable
	{
		public int Id, Room;
		public long Stake, Pot;
		public readonly PlayerData[] Seats = new PlayerData[2];
		public readonly int[] Wins = new int[2];
		public readonly int[] TotalTime = { 180, 180 };
		public readonly bool[] Replay = new bool[2];
		public readonly bool[] Left = new bool[2];
		// Turns of this game (shots and time-outs), shots of this game, whose turn it is.
		public int Turn, Shots, Shooter, Breaker, Game;
		// The start of the current game (5), for each seat.
		public readonly byte[][] Start = new byte[2][];
		// A shot was echoed and its result is not reported yet.
		public bool Playing, Over;
		// A tournament's match between two players: no stake, its end decides the bracket's match.
		public bool Tour;
		public int LastNext, LastWinner;
		public PlayerData PendingFrom;
		public byte[] PendingShot;

		public int Seat (PlayerData p) { return Seats[0] == p ? 0 : 1; }
	}

	public sealed partial class GameServer
	{
		public const int AllInRoom = 7, AllInMinimum = 10000;
		readonly Dictionary<int, PlayerData> waiting = new Dictionary<int, PlayerData> ();
		readonly Dictionary<int, MatchTable> tableOf = new Dictionary<int, MatchTable> ();
		readonly Random rnd = new Random ();
		int nextTableId = 1;

		// The match commands (called under the server's lock, body read past the userid).
		void Match (int cmd, PlayerData p, Reader r, byte[] body)
		{
			if (p == null || p.Conn == null) return;
			MatchTable t;
			tableOf.TryGetValue (p.Userid, out t);
			switch (cmd) {
			case 52: FindPlayer (p, r.Int ()); break;
			case 56: CancelFind (p); break;
			case 7: if (t != null) Shot (t, p, body); break;
			case 110: if (t != null) Result (t, p, r.Int (), r.Int (), r.Int ()); break;
			case 111: if (t != null) TimeOut (t, r.Int ()); break;
			case 21: if (t != null) ToOther (t, p, 21, new Writer ().Int (r.Int ()).Int (r.Int ())); break;
			case 23: if (t != null) { r.Int (); ToOther (t, p, 23, new Writer ().Str (r.Str ()).Str (r.Str ())); } break;
			case 4:
				if (t != null) {
					r.Int ();
					PlayerData o = t.Seats[1 - t.Seat (p)];
					if (o.Conn != null && o.Conn.Udp != null) SendUdp (o.Conn.Udp, 4, -1, new Writer ().Double (r.Double ()).Double (r.Double ()));
				}
				break;
			case 100: Chat (t, p, r.Str (), r.Int (), null); break;
			case 98: if (t != null && !t.Over) { Say (p.Nick + " concedes"); EndGame (t, 1 - t.Seat (NickAt (t, r.Str ()) ?? p), true); } break;
			case 53: Replay (t, p); break;
			case 54: LeaveTable (t, p); break;
			case 81: BuyStick (t, p, r); break;
			}
		}

		void Send (PlayerData q, byte cmd, Writer w)
		{
			if (q != null && q.Conn != null) SendUdpReliable (q.Conn, cmd, w);
		}

		void ToBoth (MatchTable t, byte cmd, Func<PlayerData, Writer> w)
		{
			for (int i = 0; i < 2; i++) if (!t.Left[i]) Send (t.Seats[i], cmd, w (t.Seats[i]));
		}

		void ToOther (MatchTable t, PlayerData p, byte cmd, Writer w)
		{
			Send (t.Seats[1 - t.Seat (p)], cmd, w);
		}

		static PlayerData NickAt (MatchTable t, string nick)
		{
			return t.Seats.FirstOrDefault (q => q.Nick == nick);
		}

		// ---- finding a player ----

		long StakeOf (int room, PlayerData a, PlayerData b)
		{
			if (room == AllInRoom) return Math.Min (a.Moneys, b.Moneys);
			return RoomStakes[room] * 1000L;
		}

		// 52: i32 room. Two players asking for the same room make a table; the first waits.
		void FindPlayer (PlayerData p, int room)
		{
			if (tableOf.ContainsKey (p.Userid)) return;
			string refused = null;
			if (room < 0 || room > AllInRoom) refused = "Phòng không tồn tại";
			else if (room == AllInRoom ? p.Moneys < AllInMinimum : p.Moneys < RoomStakes[room] * 1000L) refused = "Bạn không đủ tiền tham gia!";
			if (refused != null) {
				Send (p, 52, new Writer ().Byte (1).Str (refused));
				Say (p.Nick + " find in room " + room + " -> 52 k=1 " + refused);
				return;
			}
			PlayerData other;
			if (waiting.TryGetValue (room, out other) && (other == p || other.Conn == null || tableOf.ContainsKey (other.Userid))) {
				waiting.Remove (room);
				other = null;
			}
			foreach (int k in waiting.Where (e => e.Value == p).Select (e => e.Key).ToList ()) waiting.Remove (k);
			p.Room = room;
			if (other == null) {
				waiting[room] = p;
				Send (p, 52, new Writer ().Byte (0).Str ("Đang tìm đối thủ..."));
				Say (p.Nick + " waits in room " + room + " -> 52 k=0");
				return;
			}
			waiting.Remove (room);
			MatchTable t = new MatchTable { Id = nextTableId++, Room = room };
			t.Seats[0] = other;
			t.Seats[1] = p;
			t.Stake = StakeOf (room, other, p);
			t.Pot = t.Stake * 190 / 100;
			tableOf[other.Userid] = t;
			tableOf[p.Userid] = t;
			Writer w = new Writer ().Byte (2).Int (t.Id).Int (room).Long (t.Pot).Byte (1).Byte (2);
			foreach (PlayerData q in t.Seats)
				w.Int (q.Userid).Str (q.Nick).Str (q.Name).Long (q.Record[PlayerData.Xp]).Int (q.Login).Int (StickOf (q)).Long (q.Vip).Byte (0);
			w.Byte (0);
			byte[] found = w.ToArray ();
			Say ("table " + t.Id + " room " + room + ": " + other.Nick + " vs " + p.Nick + ", stake " + t.Stake + ", pot " + t.Pot + " -> 52 k=2");
			foreach (PlayerData q in t.Seats) SendUdpReliable (q.Conn, 52, new Writer ().Raw (found));
			t.Breaker = 1;
			NewGame (t, true);
		}

		// 56: i32 room; u8 0; str nick. Confirmed unless a table was made meanwhile.
		void CancelFind (PlayerData p)
		{
			if (tableOf.ContainsKey (p.Userid)) return;
			LeaveSearch (p);
			p.Room = -1;
			Send (p, 56, new Writer ());
			Say (p.Nick + " cancels the search -> 56");
		}

		// The player leaves the room's search (cancelled, or a virtual opponent taken instead).
		partial void LeaveSearch (PlayerData p)
		{
			foreach (int k in waiting.Where (e => e.Value == p).Select (e => e.Key).ToList ()) waiting.Remove (k);
		}

		static int StickOf (PlayerData q)
		{
			foreach (string e in q.Shopstick.Split (':'))
				if (e.EndsWith ("&1")) return int.Parse (e.Split ('&')[0]);
			return 1;
		}

		// The stakes are taken (once for an all-in series), the other seat breaks this time, and
		// both get the same rack.
		void NewGame (MatchTable t, bool stake)
		{
			if (stake) foreach (PlayerData q in t.Seats) q.Moneys -= t.Stake;
			t.Game++;
			t.Breaker = 1 - t.Breaker;
			t.Shooter = t.Breaker;
			t.Turn = t.Shots = 0;
			t.Playing = t.Over = false;
			t.Replay[0] = t.Replay[1] = false;
			t.PendingShot = null;
			// The 8 in the middle of the third row, a small and a big ball in the back corners.
			List<int> small = new List<int> { 1, 2, 3, 4, 5, 6, 7 }, big = new List<int> { 9, 10, 11, 12, 13, 14, 15 };
			int[] pos = new int[15];
			pos[4] = 8;
			bool smallLeft = rnd.Next (2) == 0;
			pos[10] = Take (smallLeft ? small : big);
			pos[14] = Take (smallLeft ? big : small);
			List<int> rest = small.Concat (big).ToList ();
			for (int k = 0; k < 15; k++) if (pos[k] == 0) pos[k] = Take (rest);
			Writer arc = new Writer ().Short (15);
			for (int k = 0; k < 15; k++) arc.Double (Math.Round (rnd.NextDouble () * 2 * Math.PI, 6));
			byte[] arcs = arc.ToArray ();
			string ratio = t.Seats[0].Nick + ":" + t.Wins[0] + ":" + t.Wins[1];
			for (int i = 0; i < 2; i++) {
				t.Start[i] = new Writer ().Str (t.Seats[t.Breaker].Nick).Byte (t.Breaker == 0 ? 1 : 0).ArrInt (pos).Raw (arcs).Str (ratio).ToArray ();
				Send (t.Seats[i], 5, new Writer ().Raw (t.Start[i]));
			}
			Say ("table " + t.Id + ": new game, " + t.Seats[t.Breaker].Nick + " breaks -> 5");
		}

		// The next game of an all-in series: the clients wait for it on their result screen, which
		// forgets a start that came before it was shown, so the start is sent again every 0.1 s
		// until the game's first turn (or for 60 s).
		void NextAllInGame (MatchTable t)
		{
			NewGame (t, false);
			int game = t.Game;
			DateTime until = DateTime.UtcNow.AddSeconds (60);
			System.Threading.Timer timer = null;
			timer = new System.Threading.Timer (_ => {
				lock (gate) {
					if (t.Game != game || t.Turn > 0 || t.Over || t.Left[0] || t.Left[1] || DateTime.UtcNow > until) {
						timer.Dispose ();
						return;
					}
					for (int i = 0; i < 2; i++) Send (t.Seats[i], 5, new Writer ().Raw (t.Start[i]));
				}
			}, null, 100, 100);
		}

		int Take (List<int> from)
		{
			int i = rnd.Next (from.Count);
			int v = from[i];
			from.RemoveAt (i);
			return v;
		}

		// ---- turns ----

		// 7: echoed to both with the turn number, if it is the sender's turn and no shot is playing.
		// A shot sent before the last result came is kept until it comes.
		void Shot (MatchTable t, PlayerData p, byte[] body)
		{
			if (t.Over) return;
			if (t.Playing) {
				t.PendingFrom = p;
				t.PendingShot = body;
				return;
			}
			if (t.Seat (p) != t.Shooter) {
				Say ("table " + t.Id + ": shot from " + p.Nick + " out of turn, dropped");
				return;
			}
			t.Turn++;
			t.Shots++;
			t.Playing = true;
			// The shooter's own total time (seconds) is the byte before the last.
			t.TotalTime[t.Shooter] = body[body.Length - 2];
			ToBoth (t, 7, q => new Writer ().Raw (body).Int (t.Turn));
			Say ("table " + t.Id + ": " + p.Nick + " shoots, turn " + t.Turn + " -> 7");
		}

		// 110: i32 turnnum; i32 next; i32 winner. The first report of a turn counts.
		void Result (MatchTable t, PlayerData p, int turn, int next, int winner)
		{
			if (turn != t.Turn) return;
			if (!t.Playing) {
				if (next != t.LastNext || winner != t.LastWinner)
					Say ("table " + t.Id + ": " + p.Nick + " judged turn " + turn + " otherwise (next " + next + ", winner " + winner + ")");
				return;
			}
			t.Playing = false;
			t.LastNext = next;
			t.LastWinner = winner;
			if (winner != -1) {
				EndGame (t, t.Seats[0].Userid == winner ? 0 : 1, false);
				return;
			}
			t.Shooter = t.Seats[0].Userid == next ? 0 : 1;
			Say ("table " + t.Id + ": turn " + turn + " done, " + t.Seats[t.Shooter].Nick + " to play");
			if (t.PendingShot != null) {
				byte[] body = t.PendingShot;
				t.PendingShot = null;
				Shot (t, t.PendingFrom, body);
			}
		}

		// 111: i32 turnnum. The turn passes to the other player, for both clients (11).
		void TimeOut (MatchTable t, int turn)
		{
			if (t.Over || t.Playing || turn != t.Turn) return;
			int code = t.Shots == 0 ? 6 : 7;
			t.Turn++;
			t.Shooter = 1 - t.Shooter;
			ToBoth (t, 11, q => new Writer ().Int (t.TotalTime[0]).Int (t.TotalTime[1]).Int (code));
			Say ("table " + t.Id + ": time out, " + t.Seats[t.Shooter].Nick + " to play -> 11 code " + code);
		}

		// ---- the end of a game ----

		// The winner takes the pot (in the all-in room, the first to win 2 games, or the one whose
		// opponent gave up; the next game follows until then); xp 100 for a win and 20 for a loss,
		// a jewel for a new level.
		void EndGame (MatchTable t, int winnerSeat, bool forfeit)
		{
			t.Over = true;
			t.Playing = false;
			t.Wins[winnerSeat]++;
			PlayerData w = t.Seats[winnerSeat];
			bool final = t.Room != AllInRoom || t.Wins[winnerSeat] >= 2 || forfeit;
			if (final) {
				w.Moneys += t.Pot;
				w.MoneyEarn += t.Pot;
				w.MoneyMax = Math.Max (w.MoneyMax, w.Moneys);
			}
			for (int i = 0; i < 2; i++) {
				PlayerData q = t.Seats[i];
				bool won = i == winnerSeat;
				long addxp = won ? 100 : 20;
				int before = Level (q.Record[PlayerData.Xp]);
				q.Record[PlayerData.Xp] += addxp;
				bool up = Level (q.Record[PlayerData.Xp]) > before;
				if (up) q.Jewel++;
				q.Record[1]++;
				if (won) { q.Record[0]++; q.Record[3]++; } else q.Record[3] = 0;
				Send (q, 12, new Writer ().Int (w.Userid).Long (won && final ? q.Moneys - t.Pot : q.Moneys).Long (addxp).Byte (up ? 1 : 0)
					.Long (q.Jewel).Int (t.Turn));
			}
			Say ("table " + t.Id + ": " + w.Nick + (final ? " wins " + t.Pot : " wins a game, " + t.Wins[0] + ":" + t.Wins[1]) + " -> 12 ("
				+ t.Seats[0].Nick + " " + t.Seats[0].Moneys + ", " + t.Seats[1].Nick + " " + t.Seats[1].Moneys + ")");
			if (t.Tour) {
				foreach (PlayerData q in t.Seats) tableOf.Remove (q.Userid);
				TourMatchOver (w);
			} else if (!final) NextAllInGame (t);
		}

		// Two players of a tournament meet (87/4 sent both to the online table): the game starts as
		// an all-in series' next game does, its start sent until the first turn, as the clients
		// load the table after the bracket's countdown.
		partial void TourMatchStart (PlayerData a, PlayerData b, int tableId, int tourId)
		{
			MatchTable t = new MatchTable { Id = tableId, Room = -1, Tour = true };
			t.Seats[0] = a;
			t.Seats[1] = b;
			tableOf[a.Userid] = tableOf[b.Userid] = t;
			t.Breaker = 1;
			NextAllInGame (t);
		}

		// 53: i32 tableId. Both agree: a new game (stakes taken again), else the refusal to both.
		void Replay (MatchTable t, PlayerData p)
		{
			if (t == null || !t.Over) {
				Send (p, 53, new Writer ().Byte (0).Str (p.Nick).Str ("Bàn chơi đã giải tán"));
				return;
			}
			int s = t.Seat (p);
			PlayerData o = t.Seats[1 - s];
			string why = null, who = p.Nick;
			if (t.Left[1 - s]) { why = "Đối thủ không chơi tiếp"; who = o.Nick; }
			else if (p.Moneys < StakeOf (t.Room, p, o)) why = "Bạn không đủ tiền tham gia!";
			if (why != null) {
				ToBoth (t, 53, q => new Writer ().Byte (0).Str (who).Str (why));
				Say ("table " + t.Id + ": replay refused, " + why);
				return;
			}
			t.Replay[s] = true;
			ToBoth (t, 53, q => new Writer ().Byte (1).Str (p.Nick).Str (""));
			Say ("table " + t.Id + ": " + p.Nick + " wants a replay -> 53");
			if (t.Replay[1 - s]) {
				if (o.Moneys < StakeOf (t.Room, p, o)) {
					ToBoth (t, 53, q => new Writer ().Byte (0).Str (o.Nick).Str ("Bạn không đủ tiền tham gia!"));
					return;
				}
				t.Stake = StakeOf (t.Room, p, o);
				t.Pot = t.Stake * 190 / 100;
				NewGame (t, true);
			}
		}

		// 54: i32 tableId. The player leaves the table; a game still going is lost first.
		void LeaveTable (MatchTable t, PlayerData p)
		{
			if (t == null) {
				Send (p, 54, new Writer ().Str (p.Nick));
				return;
			}
			int s = t.Seat (p);
			if (!t.Over) EndGame (t, 1 - s, true);
			ToBoth (t, 54, q => new Writer ().Str (p.Nick));
			t.Left[s] = true;
			tableOf.Remove (p.Userid);
			p.Room = -1;
			Say ("table " + t.Id + ": " + p.Nick + " leaves -> 54");
		}

		// A player's connection is gone: no longer searching, a game under way is lost, and the
		// player leaves the table (a game is not resumed after a new login), the other is told (54).
		void PlayerGone (PlayerData p)
		{
			foreach (int k in waiting.Where (e => e.Value == p).Select (e => e.Key).ToList ()) waiting.Remove (k);
			MatchTable t;
			if (!tableOf.TryGetValue (p.Userid, out t)) return;
			int s = t.Seat (p);
			if (!t.Over) EndGame (t, 1 - s, true);
			t.Left[s] = true;
			tableOf.Remove (p.Userid);
			p.Room = -1;
			if (!t.Left[1 - s]) Send (t.Seats[1 - s], 54, new Writer ().Str (p.Nick));
			Say ("table " + t.Id + ": " + p.Nick + " leaves -> 54");
		}

		// ---- chat and cues ----

		void Chat (MatchTable t, PlayerData p, string nick, int code, PlayerData to)
		{
			Writer w () { return new Writer ().Str (nick).Int (code); }
			if (t != null) ToBoth (t, 100, q => w ());
			else {
				Send (p, 100, w ());
				if (to != null && to != p) Send (to, 100, w ());
			}
		}

		// 81: u8 1; i32 id; i64 moneysale; i64 jewelsale (buy, then use it) or u8 0; i32 id (use).
		void BuyStick (MatchTable t, PlayerData p, Reader r)
		{
			bool buy = r.Byte () == 1;
			int id = r.Int ();
			List<string> owned = p.Shopstick.Split (':').Where (e => e.Length > 0).ToList ();
			bool has = owned.Any (e => e.Split ('&')[0] == id.ToString ());
			int k;
			long price = 0;
			string mess;
			if (buy) {
				long gold = r.Long (), jewel = r.Long ();
				if (has) { k = 3; mess = "Bạn đã có gậy này"; }
				else if (gold > 0 && p.Moneys >= gold) { k = 1; price = gold; p.Moneys -= gold; mess = "Mua gậy thành công"; }
				else if (gold <= 0 && jewel > 0 && p.Jewel >= jewel) { k = 2; price = jewel; p.Jewel -= jewel; mess = "Mua gậy thành công"; }
				else { k = 3; mess = "Bạn không đủ tiền mua gậy này"; }
			} else {
				k = has ? 0 : 3;
				mess = has ? "" : "Bạn chưa có gậy này";
			}
			if (k != 3) {
				owned = owned.Where (e => e.Split ('&')[0] != id.ToString ()).Select (e => e.Split ('&')[0] + "&0").ToList ();
				owned.Add (id + "&1");
				p.Shopstick = string.Join (":", owned);
			}
			Writer w () { return new Writer ().Byte (k).Str (p.Nick).Int (id).Long (price).Str (p.Shopstick).Str (mess); }
			if (t != null && k != 3) ToBoth (t, 81, q => w ());
			else Send (p, 81, w ());
			Say (p.Nick + (buy ? " buys" : " uses") + " cue " + id + " -> 81 k=" + k);
		}
	}
}
