// Stand-in game server (not the game's server, which is not rebuilt): games against the virtual user
// (network.md 6.5). A player who has waited for an opponent in rooms 0..3 asks for a virtual one
// (72) and is seated with a computer player whose game the client plays itself (52 k=2,
// isvirtual 1). The stake is taken from the player's gold when the table is made and at every
// replay; the result the client reports (75) gives the pot to the player when they won.
//
// Client -> server (UDP, after i32 userid):
// 72  i32 room                        a virtual opponent, please
// 75  u8 r                            the game is over: r 10 the player won, 0 lost (quit, time, table)
// 121 str virtualNick; i32 tableId    the virtual user (the client speaking for it) wants a replay
// 53  i32 tableId                     the player wants a replay          } of a virtual table here;
// 54  i32 tableId                     the player leaves the table        } others go on to default
// Server -> client: 52 k=2 (the table), 52 k=1 str mess (no table), 12 (game over), 53, 54, 121
// (bodies in Protocol.cs). 121 goes out once the player and the virtual user both want a replay.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
	public sealed class VirtualTable
	{
		public int TableId, Room, BotUserid;
		public long Stake, Pot, BotXp;
		public string BotNick, BotName;
		public bool Playing, PlayerReplay, BotReplay;
	}

	public sealed partial class GameServer
	{
		static readonly string[] BotNames = { "Tuấn Anh", "Minh Hoàng", "Thu Hà", "Quốc Bảo", "Ngọc Lan", "Đức Huy" };
		static readonly string[] BotNicks = { "tuananh", "minhhoang", "thuha", "quocbao", "ngoclan", "duchuy" };

		// userid -> the player's table against a virtual user
		readonly Dictionary<int, VirtualTable> virtualTables = new Dictionary<int, VirtualTable> ();
		readonly Random botRandom = new Random ();
		int nextVirtualTable = 1000000;

		// The player leaves the search for a human opponent (52) of the room; the find code may
		// provide it.
		partial void LeaveSearch (PlayerData p);

		void VirtualOpponent (Conn c, Reader r)
		{
			int room = r.Int ();
			PlayerData p = c.Player;
			// Already paired with a player (the pairing crossed this request): that table stands.
			if (tableOf.ContainsKey (p.Userid)) return;
			if (room < 0 || room > 3) {
				SendUdpReliable (c, 52, new Writer ().Byte (1).Str ("Phòng này không có đối thủ máy"));
				return;
			}
			long stake = RoomStakes[room] * 1000L;
			if (p.Moneys < stake) {
				SendUdpReliable (c, 52, new Writer ().Byte (1).Str ("Bạn không đủ tiền để chơi phòng này"));
				Say (p.Nick + " asks for a virtual opponent in room " + room + ": not enough gold");
				return;
			}
			LeaveSearch (p);
			int k = botRandom.Next (BotNames.Length);
			VirtualTable t = new VirtualTable {
				TableId = nextVirtualTable++, Room = room, Stake = stake, Pot = stake * 190 / 100,
				BotName = BotNames[k], BotXp = Math.Max (0, p.Record[PlayerData.Xp] + botRandom.Next (-200, 201)),
			};
			t.BotUserid = t.TableId;
			t.BotNick = BotNicks[k] + t.TableId % 1000;
			virtualTables[p.Userid] = t;
			StartVirtualGame (c, p, t);
			Writer w = new Writer ().Byte (2).Int (t.TableId).Int (room).Long (t.Pot).Byte (1).Byte (2);
			w.Int (p.Userid).Str (p.Nick).Str (p.Name).Long (p.Record[PlayerData.Xp]).Int (p.Login).Int (StickInUse (p.Shopstick)).Long (p.Vip).Byte (0);
			w.Int (t.BotUserid).Str (t.BotNick).Str (t.BotName).Long (t.BotXp).Int (1).Int (1).Long (0).Byte (0);
			w.Byte (1);
			SendUdpReliable (c, 52, w);
			Say (p.Nick + " plays " + t.BotNick + " (virtual) in room " + room + ", table " + t.TableId + ", pot " + t.Pot + " -> 52 k=2 isvirtual");
		}

		void StartVirtualGame (Conn c, PlayerData p, VirtualTable t)
		{
			p.Moneys -= t.Stake;
			t.Playing = true;
			t.PlayerReplay = t.BotReplay = false;
		}

		// The cue the player uses: the entry "id&1" of shopstick ("id&flag" entries joined by ':').
		static int StickInUse (string shopstick)
		{
			foreach (string e in shopstick.Split (':')) {
				string[] f = e.Split ('&');
				int id;
				if (f.Length == 2 && f[1] == "1" && int.TryParse (f[0], out id)) return id;
			}
			return 1;
		}

		// 12 carries the player's gold before the pot: the game-over screen adds table.money itself
		// when the player won. A report without a table (a tournament game) only ends the game.
		void VirtualEnd (Conn c, Reader r)
		{
			bool won = r.Byte () == 10;
			PlayerData p = c.Player;
			VirtualTable t;
			int winner = won ? p.Userid : 0;
			long before = p.Moneys;
			if (virtualTables.TryGetValue (p.Userid, out t) && t.Playing) {
				t.Playing = false;
				winner = won ? p.Userid : t.BotUserid;
				if (won) { p.Moneys += t.Pot; p.MoneyEarn += t.Pot; }
				p.Record[1]++;
				if (won) p.Record[0]++;
			}
			Writer over = new Writer ().Int (winner).Long (before).Long (0).Byte (0).Long (p.Jewel).Int (0);
			// A tournament game (no table here) hears of its prize on TCP (87): its 12 goes the same
			// way, so it comes first.
			if (t == null) Push (p, 12, over); else SendUdpReliable (c, 12, over);
			Say (p.Nick + (won ? " won" : " lost") + " against the virtual user -> 12, gold " + p.Moneys);
		}

		void VirtualReplay (Conn c, Reader r)
		{
			string nick = r.Str ();
			int tableId = r.Int ();
			VirtualTable t;
			if (!virtualTables.TryGetValue (c.Player.Userid, out t) || t.TableId != tableId || t.BotNick != nick || t.Playing) return;
			t.BotReplay = true;
			Say (nick + " (virtual) wants a replay");
			TryVirtualReplay (c, t);
		}

		// 53 / 54 of a player at a virtual table; false when the player has none (a human table).
		bool VirtualAfterGame (Conn c, byte cmd, Reader r)
		{
			PlayerData p = c.Player;
			VirtualTable t;
			if (p == null || !virtualTables.TryGetValue (p.Userid, out t) || t.Playing) return false;
			if (cmd == 54) {
				virtualTables.Remove (p.Userid);
				SendUdpReliable (c, 54, new Writer ().Str (p.Nick));
				Say (p.Nick + " leaves the virtual table -> 54");
				return true;
			}
			if (p.Moneys < t.Stake) {
				SendUdpReliable (c, 53, new Writer ().Byte (0).Str (p.Nick).Str ("Bạn không đủ tiền để chơi tiếp"));
				return true;
			}
			t.PlayerReplay = true;
			SendUdpReliable (c, 53, new Writer ().Byte (1).Str (p.Nick).Str (string.Empty));
			Say (p.Nick + " wants a replay against " + t.BotNick + " -> 53");
			TryVirtualReplay (c, t);
			return true;
		}

		void TryVirtualReplay (Conn c, VirtualTable t)
		{
			if (!t.PlayerReplay || !t.BotReplay) return;
			StartVirtualGame (c, c.Player, t);
			SendUdpReliable (c, 121, new Writer ().Str (t.BotNick));
			Say (c.Player.Nick + " and " + t.BotNick + " play again -> 121");
		}
	}
}
