// Stand-in game server (not the game's server, which is not rebuilt): the shop and the economy.
// Cue purchase and use (70), the lucky box's reported result and spin purchase (69, 71), free
// gold (95), reward claim (68), the Facebook invite bonus (85) and the credit of a store purchase
// (77, napthe) from the package table below. Bodies: the table at the top of Protocol.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
	// A reward waiting for its player (the game's Thuong): claimed with 68.
	public sealed class Reward
	{
		public int Id;
		public long Money, Jewel;
		public string Title;
	}

	public sealed partial class GameServer
	{
		// Store packages: item id -> (0 gold or 1 jewels, amount credited, price in VND). The price
		// adds to the player's VIP value (tiers at 250 000, 2 000 000, 10 000 000, 20 000 000 and
		// 50 000 000 VND, as the game reads it).
		public static readonly Dictionary<string, Tuple<int, long, long>> Packages = new Dictionary<string, Tuple<int, long, long>> {
			{ "gold1", Tuple.Create (0, 10000L, 10000L) }, { "gold2", Tuple.Create (0, 55000L, 50000L) },
			{ "gold3", Tuple.Create (0, 120000L, 100000L) }, { "jewel1", Tuple.Create (1, 10L, 20000L) },
			{ "jewel2", Tuple.Create (1, 60L, 100000L) }, { "jewel3", Tuple.Create (1, 130L, 200000L) },
		};

		// What a new player starts with (settings NEW_PLAYER_GOLD, NEW_PLAYER_JEWEL, NEW_PLAYER_XP).
		public long NewPlayerGold { get; set; } = 10000;
		public long NewPlayerJewel { get; set; }
		public long NewPlayerXp { get; set; }

		readonly Dictionary<int, DateTime> lastFreeGold = new Dictionary<int, DateTime> ();
		readonly Dictionary<int, List<Reward>> rewards = new Dictionary<int, List<Reward>> ();
		readonly HashSet<string> transactions = new HashSet<string> ();
		int nextReward = 1;

		void NewPlayer (PlayerData p)
		{
			p.Moneys = p.MoneyMax = NewPlayerGold;
			p.Jewel = NewPlayerJewel;
			p.Record[PlayerData.Xp] = NewPlayerXp;
		}

		// A reward the player claims later (the game learns of it as a Thuong); its id.
		public int GiveReward (int userid, long money, long jewel, string title)
		{
			lock (gate) {
				List<Reward> list;
				if (!rewards.TryGetValue (userid, out list)) rewards[userid] = list = new List<Reward> ();
				Reward w = new Reward { Id = nextReward++, Money = money, Jewel = jewel, Title = title };
				list.Add (w);
				return w.Id;
			}
		}

		// The game's VIP tier of a VIP value (ShareNetWork.getVip).
		public static int VipTier (long vip)
		{
			long cl = vip / 10000;
			return cl < 25 ? 0 : cl < 200 ? 1 : cl < 1000 ? 2 : cl < 2000 ? 3 : cl < 5000 ? 4 : 5;
		}

		void ShopTcp (Conn c, int cmd, Reader r)
		{
			PlayerData p = c.Player;
			if (p == null) { Say ("tcp cmd " + cmd + " before login, ignored"); return; }
			if (cmd == 70) Stick (c, p, r);
			else NapThe (c, p, r);
		}

		void ShopUdp (Conn c, int cmd, Reader r)
		{
			PlayerData p = c == null ? null : c.Player;
			if (p == null) return;
			switch (cmd) {
			case 69: Spun (p, r); break;
			case 71: BuySpins (c, p, r); break;
			case 95: FreeGold (c, p, r); break;
			case 68: ClaimReward (c, p, r); break;
			case 85: InviteBonus (p, r); break;
			}
		}

		// Owned cues as "id&state" items joined by ':'; state 1 is the cue in use.
		static List<int[]> Sticks (PlayerData p)
		{
			return p.Shopstick.Split (new[] { ':' }, StringSplitOptions.RemoveEmptyEntries)
				.Select (s => s.Split ('&').Select (int.Parse).ToArray ()).ToList ();
		}

		static string Sticks (List<int[]> list)
		{
			return string.Join (":", list.Select (s => s[0] + "&" + s[1]));
		}

		// 70: u8 1; i32 id; i64 moneysale; i64 jewelsale (buy at the prices the shop showed, a
		// promotion's discount taken off) or u8 0; i32 id (use an owned cue).
		void Stick (Conn c, PlayerData p, Reader r)
		{
			int buy = r.Byte (), id = r.Int ();
			List<int[]> owned = Sticks (p);
			int[] mine = owned.FirstOrDefault (s => s[0] == id);
			if (buy == 0) {
				if (mine == null) { StickReply (c, 3, id, 0, p, "Bạn chưa có gậy này"); return; }
				foreach (int[] s in owned) s[1] = s == mine ? 1 : 0;
				p.Shopstick = Sticks (owned);
				StickReply (c, 0, id, 0, p, string.Empty);
				return;
			}
			long money = r.Long (), jewel = r.Long ();
			if (mine != null) { StickReply (c, 3, id, 0, p, "Bạn đã có gậy này"); return; }
			if (money < 0 || jewel < 0) { StickReply (c, 3, id, 0, p, "Giá không hợp lệ"); return; }
			int k = money > 0 || jewel == 0 ? 1 : 2;
			if (k == 1 && p.Moneys < money) { StickReply (c, 3, id, 0, p, "Bạn không đủ Gold mua gậy"); return; }
			if (k == 2 && p.Jewel < jewel) { StickReply (c, 3, id, 0, p, "Bạn không đủ Kim cương mua gậy"); return; }
			if (k == 1) p.Moneys -= money;
			else p.Jewel -= jewel;
			owned.Add (new[] { id, 0 });
			p.Shopstick = Sticks (owned);
			StickReply (c, k, id, k == 1 ? money : jewel, p, "Mua gậy thành công");
		}

		void StickReply (Conn c, int k, int id, long price, PlayerData p, string mess)
		{
			SendTcp (c, 70, new Writer ().Byte (k).Int (id).Long (price).Str (p.Shopstick).Str (mess));
			Say (p.Nick + " cue " + id + " -> 70 k=" + k + " " + price + " " + p.Shopstick + " " + mess);
		}

		// 77: str itemId; str transactionId (a purchase the store completed). Each transaction is
		// credited once.
		void NapThe (Conn c, PlayerData p, Reader r)
		{
			string item = r.Str (), transaction = r.Str ();
			Tuple<int, long, long> pack;
			string err = null;
			if (!Packages.TryGetValue (item, out pack)) err = "Gói không hợp lệ";
			else if (!transactions.Add (item + ":" + transaction)) err = "Giao dịch đã được ghi nhận";
			if (err != null) {
				SendTcp (c, 77, new Writer ().Byte (0).Str (err));
				Say (p.Nick + " purchase " + item + ":" + transaction + " -> 77 refused: " + err);
				return;
			}
			if (pack.Item1 == 0) p.Moneys += pack.Item2;
			else p.Jewel += pack.Item2;
			p.MoneyMax = Math.Max (p.MoneyMax, p.Moneys);
			p.Vip += pack.Item3;
			string mess = "Bạn nhận được " + pack.Item2 + (pack.Item1 == 0 ? " Gold" : " Kim cương");
			SendTcp (c, 77, new Writer ().Byte (1).Byte (pack.Item1).Long (pack.Item2).Long (p.Vip).Str (mess));
			Say (p.Nick + " purchase " + item + ":" + transaction + " -> 77 +" + pack.Item2 + (pack.Item1 == 0 ? " gold" : " jewels") + ", vip " + p.Vip);
		}

		// 69: u8 0; i32 numspin (a spin that won or lost spins) or u8 1; i32 numspin; i64 gold won.
		// The game draws the result itself; no answer.
		void Spun (PlayerData p, Reader r)
		{
			int gold = r.Byte ();
			p.Numspin = Math.Max (0, r.Int ());
			if (gold == 1) {
				long won = r.Long ();
				p.Moneys += won;
				p.MoneyEarn += won;
				p.MoneyMax = Math.Max (p.MoneyMax, p.Moneys);
			}
			Say (p.Nick + " lucky box -> " + p.Numspin + " spins, " + p.Moneys + " gold");
		}

		// 71: i32 count. A spin costs one jewel.
		void BuySpins (Conn c, PlayerData p, Reader r)
		{
			int count = r.Int ();
			if (count <= 0 || p.Jewel < count) {
				SendUdpReliable (c, 71, new Writer ().Byte (0).Str ("Bạn không đủ Kim cương để mua " + count + " lượt quay"));
				Say (p.Nick + " buys " + count + " spins -> 71 refused");
				return;
			}
			p.Jewel -= count;
			p.Numspin += count;
			SendUdpReliable (c, 71, new Writer ().Byte (1).Str ("Bạn đã mua " + count + " lượt quay").Int (count).Long (p.Jewel));
			Say (p.Nick + " buys " + count + " spins -> 71 ok, " + p.Numspin + " spins, " + p.Jewel + " jewels");
		}

		// 95: u8 1. An hour after the last claim, or on a later day (the game's countdown reads the
		// server time the same way); 500 gold, 500 more per VIP tier.
		void FreeGold (Conn c, PlayerData p, Reader r)
		{
			DateTime last, now = DateTime.Now;
			if (lastFreeGold.TryGetValue (p.Userid, out last) && now.Date == last.Date && now - last < TimeSpan.FromHours (1)) {
				SendUdpReliable (c, 95, new Writer ().Byte (0).Str ("Chưa đến giờ nhận Gold miễn phí"));
				Say (p.Nick + " free gold -> 95 refused (last " + last.ToString ("HH:mm:ss") + ")");
				return;
			}
			lastFreeGold[p.Userid] = now;
			long gold = 500 * (VipTier (p.Vip) + 1);
			p.Moneys += gold;
			p.MoneyMax = Math.Max (p.MoneyMax, p.Moneys);
			SendUdpReliable (c, 95, new Writer ().Byte (1).Str ("Bạn nhận được " + gold + " Gold miễn phí").Long (p.Moneys));
			Say (p.Nick + " free gold -> 95 +" + gold);
		}

		// 68: i32 rewardId; i64 money; i64 jewel (as the game shows them; the server's own amounts count).
		void ClaimReward (Conn c, PlayerData p, Reader r)
		{
			int id = r.Int ();
			List<Reward> list;
			Reward w = rewards.TryGetValue (p.Userid, out list) ? list.FirstOrDefault (x => x.Id == id) : null;
			if (w == null) {
				SendUdpReliable (c, 68, new Writer ().Byte (0).Str ("Phần thưởng không tồn tại"));
				return;
			}
			list.Remove (w);
			p.Moneys += w.Money;
			p.Jewel += w.Jewel;
			SendUdpReliable (c, 68, new Writer ().Byte (1).Str ("Nhận thưởng thành công").Long (p.Moneys).Long (p.Jewel));
			Say (p.Nick + " reward " + id + " -> 68 +" + w.Money + " gold +" + w.Jewel + " jewels");
		}

		// 85: u8 tier (1, 5, 10, 20 or 30 friends invited). 100 gold a friend of the tier; no answer.
		void InviteBonus (PlayerData p, Reader r)
		{
			int tier = r.Byte ();
			if (tier != 1 && tier != 5 && tier != 10 && tier != 20 && tier != 30) return;
			p.Moneys += 100 * tier;
			Say (p.Nick + " invited " + tier + "+ friends -> +" + 100 * tier + " gold");
		}
	}
}
