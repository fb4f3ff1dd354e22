// Stand-in game server (not the game's server, which is not rebuilt): the game-server part on TCP and
// UDP (one port number for both, 127.0.0.1 only). Players are kept in memory; every answer is
// computed from the requests. Frames are sent with flag 0 (never compressed).
//
// Choices for what the client's code leaves free (network.md 6.2; the client's Messenger follows
// the same table). Bodies in myIO encodings: u8, i16, i32, i64 big-endian, str = i16 count + UTF-16
// units, arr<int> = i16 count + i32 items, arr<u8> = i16 count + u8 items.
//
// Client -> server framing: the same 10-byte header, flag 0, id = reliable-UDP id (>= 0) or -1.
// Every client UDP body starts with i32 userid.
//
// | S->C | on       | body                                                                      |
// |------|----------|---------------------------------------------------------------------------|
// | 126  | UDP id-1 | i32 ackedId  (answer to every client datagram with id >= 0)               |
// | 105  | UDP id-1 | u8 1         (answer to every client UDP 105; TCP 105 is not answered)     |
// | 1    | TCP      | u8 r; r=0 PlayerSelf: str nick; str name; i32 userid; i64 moneys;          |
// |      |          |   i64 jewel; i32 numspin; str shopstick; u8 ilogin; i64 vip; Record:       |
// |      |          |   i32 win; i32 total; i32 giveup; i32 winconsec; i64 xp; i64 totalball;    |
// |      |          |   i64 bestmoney; i64 achievement; i32 wintour; i32 totaltour; i32 hit2;    |
// |      |          |   i32 hit3; i32 hit4; i32 turn8; i32 gotbi; i32 hoibang; i32 ghepbi;        |
// |      |          |   i64 moneyearn; i64 moneymax; arr<int> numwin(5); arr<u8> finalAccess(5);  |
// |      |          |   arr<int> roomOnline(8); arr<int> tourOnline(5); str mess                  |
// |      |          | r=1 str mess (login refused) · r=2 str link (update needed) ·              |
// |      |          | r=3 str mess (account already logged in) · r=4 str mess (register refused) |
// |      |          | · r=5 i32 minutes; str mess (maintenance)                                 |
// | 55   | TCP      | u8 k; k=0 nothing to resume (sent right after 1 r=0, and in answer to 58)  |
// | 61   | TCP      | u8 ok; str mess (change password: 1 done, 0 refused)                       |
// | 99   | TCP      | u8 ok; str mess (log out)                                                  |
// | 52   | UDP      | u8 k; k=0 str mess (waiting) · k=1 str mess (refused) · k=2 i32 tableId;    |
// |      |          | i32 room; i64 pot; u8 1; u8 2; 2 x PlayerT; u8 0 (PlayerT: Messenger.cs)   |
// | 5    | UDP      | str breaker; u8 shoot (1: Listlayer[0] breaks, the same for both);         |
// |      |          | arr<int> newpos (15 rack slots); i16 15 + f64s                             |
// |      |          | newarc; str ratio · 56 (empty) search cancelled                            |
// | 7    | UDP      | to BOTH: the shot's body as sent + i32 turnnum (turns: shots and time-outs)|
// | 11   | UDP      | to both: i32 tt1; i32 tt2; i32 code 6 (break) / 7: the shot clock ran out  |
// | 12   | UDP      | i32 winner; i64 moneys (before the pot is paid); i64 addxp; u8 levelUp;    |
// |      |          | i64 jewel; i32 turnnum · 21 i32 turnnum; i32 hole · 23 str x; str y ·      |
// |      |          | 4 (id -1) f64 x; f64 y (these three to the opponent) · 100 str nick; i32   |
// |      |          | code (to both) · 53 u8 ok; str nick; str mess · 54 str nick · 81 u8 k;     |
// |      |          | str nick; i32 idstick; i64 price; str shopstick; str mess (Match.cs)       |
// | 53   | UDP      | u8 ok; str nick; str mess (replay wanted / refused)                        |
// | 54   | UDP      | str nick (left the table)                                                  |
// | 121  | UDP      | str virtualNick (the replay against the virtual user starts)               |
// | 70   | TCP      | u8 k (0 in use, 1 bought with gold, 2 with jewels, 3 refused); i32 id;      |
// |      |          |   i64 price taken; str shopstick ("id&state" joined by ':'); str mess      |
// | 77   | TCP      | u8 ok; ok=1 u8 style (0 gold, 1 jewels); i64 amount added; i64 new vip;    |
// |      |          |   str mess · ok=0 str mess (store purchase credit, napthe)                 |
// | 71   | UDP      | u8 ok; str mess; ok=1 i32 spins bought; i64 new jewels                     |
// | 95   | UDP      | u8 ok; str mess; ok=1 i64 new gold (free gold)                             |
// | 68   | UDP      | u8 ok; str mess; ok=1 i64 new gold; i64 new jewels (reward claimed)        |
// | 67   | TCP      | u8 kind; i16 n; n items: 0 messages (i32 id; i32 hot; str title; str content) · |
// |      |          |   1 rewards (i32 id; i64 money; i64 jewel; str title; str idimage) · 3 scrolling |
// |      |          |   notices (str content; i32 numscroll): the inbox lists (Social.cs)          |
// | 87   | TCP      | u8 type: 0 i32 size; str mess (waiting) · 1 str mess (refused) · 2 i32 id;   |
// |      |          |   i64 prize; u8 final; u8 8; 8 x PlayerT (the bracket) · 4 i32 tableid;     |
// |      |          |   i32 tour; i32 id (a match to play) · 5 i32 size · 6 7 x i32 result (0 open, |
// |      |          |   1/2 first/second won) · 7 i32 match 1..7; str status · 8 i32 step 5/6/7 ·  |
// |      |          |   9 u8 finalAccess (over) · 10 (search cancelled) · 11 (left) · 12 u8 style; |
// |      |          |   str name (lobby news) · 13 str nick; i32 phrase (lobby chat)              |
// |      |          | PlayerT = i32 userid; str nick; str name; i64 xp; i32 login; i32 idstick;  |
// |      |          |   i64 vip; u8 ishero                                                        |
// | 88   | TCP      | u8 k (0 online, 1 offline: device push token, 2 refused); str deviceOrMess; |
// |      |          |   i32 room                                                                  |
// | 89   | TCP      | i32 fromUserid; str name; i32 room (a friend's invitation)                 |
// | 90   | TCP      | u8 added; i32 userid (-1 unknown); str nick; str mess                      |
// | 91   | TCP      | u8 ok; ok: u8 idmoi (1 inviter, 0 invited); i32 sync; i32 room; i64 stake;  |
// |      |          |   str otherName; i64 otherLevel; i64 otherVip · else str mess               |
// | 92   | TCP      | str mess (both ready) · 93 (empty: the sync is called off)                 |
// | 80/94| TCP      | i32 userid; i64 moneymax; i64 moneyearn; i64 bestmoney; i64 totalball;     |
// |      |          |   i64 achi; i32 win; i32 total+1; i32 winconsec; i32 wtour; i32 ttour;     |
// |      |          |   i64 vip; 5 x i32 tour wins; i32 idstick (0 offline); i32 ilogin          |
// | 100  | TCP      | str nick; i32 phrase (a 101 chat, to the opponent and back)                |
// | 120  | TCP      | u8 k: 0 str mess (refused) · 1 i32 room (accepted) · 2 str nick; str name;  |
// |      |          |   i32 room (a player waits) · 3 (all-in) · 4 u8 final; i64 fee; i32 tour   |
// Client -> server 77 (TCP): str itemId; str transactionId, a purchase the store completed
// (WinphoneBilling.vdamua "itemId:transactionId", forwarded by the Shop's gold and jewel tabs).
// Client -> server 79 (TCP): i64 moneys, the gold left after offline games played logged out (the
// client takes their fees at the next login); the server keeps it.
// In a match each client judges every shot with the same rules and reports it: 110 i32 userid;
// i32 turnnum; i32 nextShooter; i32 winner (-1 none); 111 i32 userid; i32 turnnum (time out).
// Client -> server ACK of a server datagram with id >= 0: cmd 126, UDP, id -1, i32 userid; i32 id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerStandIn
{
	// One player the server knows. Login types: 0 Facebook, 1 account, 2 guest, 3 ID provider.
	public sealed class PlayerData
	{
		// Record counters in the LOGIN order; the ones marked in RecordLong travel as i64.
		public static readonly bool[] RecordLong = { false, false, false, false, true, true, true, true, false, false, false, false, false, false, false, false, false };
		public const int Xp = 4, Achievement = 7;

		public int Userid;
		public string Key, Nick, Name, Password;
		public int Login;
		public long Moneys = 10000, Jewel, Vip, MoneyEarn, MoneyMax = 10000;
		public int Numspin = 1;
		public string Shopstick = "1&1";
		public long[] Record = new long[17];
		public int[] NumWin = new int[5];
		public int[] FinalAccess = new int[5];
		public int Room = -1, Tour = -1;
		public Conn Conn;
	}

	// One client TCP connection (= one client Session) and the UDP state that goes with it.
	public sealed class Conn
	{
		public TcpClient Tcp;
		public readonly object SendLock = new object ();
		public PlayerData Player;
		public IPEndPoint Udp;
		public readonly HashSet<int> Seen = new HashSet<int> ();
		public int NextUdpId;
		public readonly Dictionary<int, Tuple<byte[], DateTime>> Pending = new Dictionary<int, Tuple<byte[], DateTime>> ();
		public bool Closed;
	}

	public sealed partial class GameServer
	{
		readonly object gate = new object ();
		readonly Dictionary<int, PlayerData> byId = new Dictionary<int, PlayerData> ();
		readonly Dictionary<string, PlayerData> byKey = new Dictionary<string, PlayerData> ();
		readonly List<Conn> conns = new List<Conn> ();
		readonly object logLock = new object ();
		int nextUserid = 1;
		TcpListener tcp;
		UdpClient udp;
		volatile bool running;

		public int GamePort { get; private set; }
		// 0: off; else every login and register is answered 1 r=5 with these minutes.
		public int MaintenanceMinutes { get; set; }
		// 0: off; else a login whose version number is lower is answered 1 r=2 with UpdateLink.
		public int MinVersion { get; set; }
		public string UpdateLink { get; set; } = "https://play.google.com/store/apps/details?id=com.example.game";
		public TextWriter Log { get; set; } = Console.Out;

		public void Start (int tcpUdpPort, int webPort)
		{
			Start (tcpUdpPort, new[] { webPort });
		}

		// Port 0 picks a free port (GamePort / WebPorts tell which).
		public void Start (int tcpUdpPort, int[] webPorts)
		{
			running = true;
			for (int tries = 0; ; tries++) {
				tcp = new TcpListener (IPAddress.Loopback, tcpUdpPort);
				tcp.Start ();
				int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
				try {
					udp = new UdpClient (new IPEndPoint (IPAddress.Loopback, port));
					GamePort = port;
					break;
				} catch (SocketException) {
					tcp.Stop ();
					if (tcpUdpPort != 0 || tries > 20) throw;
				}
			}
			StartWeb (webPorts);
			Run (AcceptLoop);
			Run (UdpLoop);
			Run (ResendLoop);
			Run (SocialLoop);
			Say ("game server on 127.0.0.1:" + GamePort + " (TCP and UDP), web on " + string.Join (", ", WebPorts));
		}

		public void Stop ()
		{
			running = false;
			try { tcp.Stop (); } catch (Exception) { }
			try { udp.Close (); } catch (Exception) { }
			StopWeb ();
			lock (gate) {
				foreach (Conn c in conns.ToArray ()) Close (c);
			}
		}

		static void Run (ThreadStart f)
		{
			new Thread (f) { IsBackground = true }.Start ();
		}

		void Say (string s)
		{
			TextWriter w = Log;
			if (w == null) return;
			lock (logLock) w.WriteLine ("[server] " + s);
		}

		// ---- TCP ----

		void AcceptLoop ()
		{
			while (running) {
				TcpClient t;
				try { t = tcp.AcceptTcpClient (); } catch (Exception) { return; }
				t.NoDelay = true;
				Conn c = new Conn { Tcp = t };
				lock (gate) conns.Add (c);
				Run (() => ReadLoop (c));
			}
		}

		void ReadLoop (Conn c)
		{
			byte[] buf = new byte[8192];
			int end = 0;
			try {
				NetworkStream s = c.Tcp.GetStream ();
				while (running) {
					if (end == buf.Length) Array.Resize (ref buf, buf.Length * 2);
					int n = s.Read (buf, end, buf.Length - end);
					if (n <= 0) break;
					end += n;
					int off = 0;
					Frame f;
					bool bad;
					while (Wire.TryCut (buf, ref off, end, out f, out bad)) {
						lock (gate) {
							if (f.Body == null) Say ("tcp cmd " + f.Cmd + " compressed, dropped");
							else HandleTcp (c, f);
						}
					}
					if (bad) { Say ("tcp frame with a bad length, connection closed"); break; }
					Buffer.BlockCopy (buf, off, buf, 0, end - off);
					end -= off;
				}
			} catch (Exception e) {
				if (running && !(e is IOException) && !(e is ObjectDisposedException)) Say ("tcp error: " + e.Message);
			}
			lock (gate) Close (c);
		}

		void Close (Conn c)
		{
			if (c.Closed) return;
			c.Closed = true;
			conns.Remove (c);
			if (c.Player != null) {
				Say (c.Player.Nick + " disconnected");
				PlayerGone (c.Player);
				if (c.Player.Conn == c) c.Player.Conn = null;
				c.Player = null;
			}
			try { c.Tcp.Close (); } catch (Exception) { }
		}

		void SendTcp (Conn c, byte cmd, Writer w)
		{
			byte[] f = Wire.Encode (cmd, -1, w.ToArray ());
			try {
				lock (c.SendLock) c.Tcp.GetStream ().Write (f, 0, f.Length);
			} catch (Exception) {
				Close (c);
			}
		}

		void HandleTcp (Conn c, Frame f)
		{
			Reader r = new Reader (f.Body);
			try {
				switch (f.Cmd) {
				case 1: Login (c, r); break;
				case 3: Register (c, r); break;
				case 58: Rejoin (c, r); break;
				case 61: ChangePassword (c, r); break;
				case 99: Logout (c, r); break;
				case 70: case 77: ShopTcp (c, f.Cmd, r); break;
				case 83: Say ("feedback from " + r.Str () + " (" + r.Str () + "): " + r.Str ()); break;
				case 79: if (c.Player != null) { c.Player.Moneys = r.Long (); Say (c.Player.Nick + " offline games paid -> gold " + c.Player.Moneys); } break;
				case 105: case 10: case 85: case 127: break;
				default: Say ("tcp cmd " + f.Cmd + " not handled"); break;
				}
			} catch (EndOfStreamException) {
				Say ("tcp cmd " + f.Cmd + ": body too short, ignored");
			}
		}

		// ---- UDP ----

		void UdpLoop ()
		{
			while (running) {
				IPEndPoint from = new IPEndPoint (IPAddress.Any, 0);
				byte[] d;
				try { d = udp.Receive (ref from); } catch (SocketException) { continue; } catch (Exception) { return; }
				int off = 0;
				Frame f;
				bool bad;
				while (Wire.TryCut (d, ref off, d.Length, out f, out bad)) {
					if (f.Body == null || f.Body.Length < 4) continue;
					lock (gate) HandleUdp (f, from);
				}
			}
		}

		void SendUdp (IPEndPoint to, byte cmd, int id, Writer w)
		{
			byte[] f = Wire.Encode (cmd, id, w.ToArray ());
			try { udp.Send (f, f.Length, to); } catch (Exception) { }
		}

		// A datagram the client must acknowledge (cmd 126): resent every 0.4 s for up to 16 s. Ids
		// count from 0 per connection and are never reused on it.
		void SendUdpReliable (Conn c, byte cmd, Writer w)
		{
			if (c.Udp == null) return;
			int id = c.NextUdpId++;
			byte[] f = Wire.Encode (cmd, id, w.ToArray ());
			c.Pending[id] = Tuple.Create (f, DateTime.UtcNow);
			try { udp.Send (f, f.Length, c.Udp); } catch (Exception) { }
		}

		void ResendLoop ()
		{
			while (running) {
				Thread.Sleep (400);
				lock (gate) {
					foreach (Conn c in conns) {
						foreach (int id in c.Pending.Keys.ToArray ()) {
							Tuple<byte[], DateTime> p = c.Pending[id];
							if ((DateTime.UtcNow - p.Item2).TotalSeconds > 16) c.Pending.Remove (id);
							else if (c.Udp != null) try { udp.Send (p.Item1, p.Item1.Length, c.Udp); } catch (Exception) { }
						}
					}
				}
			}
		}

		void HandleUdp (Frame f, IPEndPoint from)
		{
			Reader r = new Reader (f.Body);
			int userid = r.Int ();
			PlayerData p;
			byId.TryGetValue (userid, out p);
			Conn c = p == null ? null : p.Conn;
			if (c != null) c.Udp = from;
			if (f.Id >= 0) {
				SendUdp (from, 126, -1, new Writer ().Int (f.Id));
				// Resends are normal: only the first copy of (userid, id) is processed.
				if (c == null || !c.Seen.Add (f.Id)) return;
			}
			try {
				// A game's end (75) is told to the tournament after its 12, which carries the gold before any prize.
				if (c != null && f.Cmd != 75) SocialSees (c, f.Cmd, f.Body);
				switch (f.Cmd) {
				case 105: SendUdp (from, 105, -1, new Writer ().Byte (1)); break;
				case 126: if (c != null) c.Pending.Remove (r.Int ()); break;
				case 72: if (c != null) VirtualOpponent (c, r); break;
				case 75: if (c != null) { VirtualEnd (c, r); SocialSees (c, f.Cmd, f.Body); } break;
				case 121: if (c != null) VirtualReplay (c, r); break;
				case 53: case 54: if (c == null || !VirtualAfterGame (c, f.Cmd, r)) Match (f.Cmd, p, r, f.Body); break;
				case 52: case 56: case 7: case 110: case 111: case 21: case 23: case 4: case 100: case 98: case 81: Match (f.Cmd, p, r, f.Body); break;
				case 68: case 69: case 71: case 85: case 95: ShopUdp (c, f.Cmd, r); break;
				case 80: case 87: case 88: case 90: case 91: case 92: case 93: case 94: case 101: case 120: if (c != null) SocialUdp (c, f.Cmd, r); break;
				default: Say ("udp cmd " + f.Cmd + " from " + userid + " not handled"); break;
				}
			} catch (EndOfStreamException) {
				Say ("udp cmd " + f.Cmd + ": body too short, ignored");
			}
		}

		// ---- players ----

		PlayerData Create (int login, string key, string nick, string name)
		{
			PlayerData p = new PlayerData { Userid = nextUserid++, Login = login, Key = key, Nick = UniqueNick (nick), Name = name };
			NewPlayer (p);
			byId[p.Userid] = p;
			if (key != null) byKey[key] = p;
			return p;
		}

		bool NickTaken (string nick)
		{
			return byId.Values.Any (p => p.Nick == nick);
		}

		string UniqueNick (string nick)
		{
			string n = nick;
			for (int i = 1; NickTaken (n); i++) n = nick + i;
			return n;
		}

		PlayerData Find (string key)
		{
			PlayerData p;
			return byKey.TryGetValue (key, out p) ? p : null;
		}

		// Ties the connection to the player (a login on it replaces the earlier one). Reliable ids
		// restart at 0 on the client at every login, so the duplicate filter starts empty.
		void Bind (Conn c, PlayerData p)
		{
			if (c.Player != null && c.Player != p && c.Player.Conn == c) c.Player.Conn = null;
			if (p.Conn != null && p.Conn != c) p.Conn.Player = null;
			c.Player = p;
			p.Conn = c;
			c.Seen.Clear ();
			c.Pending.Clear ();
		}

		int[] Online (Func<PlayerData, int> where, int n)
		{
			int[] a = new int[n];
			foreach (PlayerData p in byId.Values) {
				int i = where (p);
				if (p.Conn != null && i >= 0 && i < n) a[i]++;
			}
			return a;
		}

		void SendLoginOk (Conn c, PlayerData p, string mess)
		{
			Writer w = new Writer ().Byte (0).Str (p.Nick).Str (p.Name).Int (p.Userid).Long (p.Moneys).Long (p.Jewel)
				.Int (p.Numspin).Str (p.Shopstick).Byte (p.Login).Long (p.Vip);
			for (int i = 0; i < p.Record.Length; i++) {
				if (PlayerData.RecordLong[i]) w.Long (p.Record[i]);
				else w.Int ((int)p.Record[i]);
			}
			w.Long (p.MoneyEarn).Long (p.MoneyMax).ArrInt (p.NumWin).ArrByte (p.FinalAccess)
				.ArrInt (Online (q => q.Room, 8)).ArrInt (Online (q => q.Tour, 5)).Str (mess);
			SendTcp (c, 1, w);
			SendTcp (c, 55, new Writer ().Byte (0));
			SocialLogin (c, p);
			Say (p.Nick + " (userid " + p.Userid + ", login type " + p.Login + ") logged in -> 1 r=0, 55 k=0");
		}

		void Refuse (Conn c, int r, string mess)
		{
			SendTcp (c, 1, new Writer ().Byte (r).Str (mess));
			Say ("login refused -> 1 r=" + r + " " + mess);
		}

		// Maintenance and forced update come before the credentials. The version is the number
		// after the channel in "<channel>:<version>#<build>".
		bool Refused (Conn c, string version)
		{
			if (MaintenanceMinutes > 0) {
				SendTcp (c, 1, new Writer ().Byte (5).Int (MaintenanceMinutes).Str ("Máy chủ đang bảo trì, vui lòng quay lại sau " + MaintenanceMinutes + " phút"));
				Say ("login during maintenance -> 1 r=5 " + MaintenanceMinutes);
				return true;
			}
			if (MinVersion > 0) {
				string v = version.Split ('#')[0];
				int number;
				if (!int.TryParse (v.Substring (v.LastIndexOf (':') + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number < MinVersion) {
					SendTcp (c, 1, new Writer ().Byte (2).Str (UpdateLink));
					Say ("version " + version + " below " + MinVersion + " -> 1 r=2");
					return true;
				}
			}
			return false;
		}

		// 1: u8 type; str version; str device; str lang; u8 0; then by type
		// 0 Facebook: str iddevice; str push; str fbUid; str fbName · 1 account: str iddevice; str push;
		// str user; str pass · 2 guest: str iddevice; str push · 3 ID provider: str user; str pass;
		// str uid; str iddevice; str push; then i32 tourid, tableid, simple, idtournament (prefs).
		void Login (Conn c, Reader r)
		{
			int type = r.Byte ();
			string version = r.Str ();
			r.Str ();
			r.Str ();
			r.Byte ();
			string a = r.Str (), b = r.Str (), d = null, e = null;
			if (type == 0 || type == 1) { d = r.Str (); e = r.Str (); }
			else if (type == 3) { d = r.Str (); r.Str (); e = r.Str (); }
			if (Refused (c, version)) return;
			PlayerData p;
			switch (type) {
			case 0:
				if (d.Length == 0) { Refuse (c, 1, "Đăng nhập Facebook không thành công"); return; }
				p = Find ("0:" + d) ?? Create (0, "0:" + d, d, e);
				p.Name = e;
				break;
			case 1:
				p = Find ("1:" + d);
				if (p == null) { Refuse (c, 1, "Tài khoản không tồn tại"); return; }
				if (p.Password != e) { Refuse (c, 1, "Sai mật khẩu"); return; }
				break;
			case 2:
				p = Find ("2:" + a);
				if (p == null) {
					p = Create (2, "2:" + a, "khach" + nextUserid, null);
					p.Name = p.Nick;
				}
				break;
			case 3:
				// The ID provider of this program must have signed this user in with this password and uid.
				Tuple<string, string> acc;
				if (!idAccounts.TryGetValue (a, out acc) || acc.Item1 != b || acc.Item2 != d) { Refuse (c, 1, "Tài khoản chưa được xác thực"); return; }
				p = Find ("3:" + d) ?? Create (3, "3:" + d, a, a);
				break;
			default:
				Refuse (c, 1, "Kiểu đăng nhập không hỗ trợ");
				return;
			}
			if (p.Conn != null && p.Conn != c) {
				SendTcp (c, 1, new Writer ().Byte (3).Str ("Tài khoản đang đăng nhập ở nơi khác"));
				Say (p.Nick + " already logged in -> 1 r=3");
				return;
			}
			Bind (c, p);
			// The device's push token: b, or e for an ID-provider login.
			S (p).Push = type == 3 ? e : b;
			SendLoginOk (c, p, "Chào mừng " + p.Name);
		}

		// 3: u8 0; str "<channel>:<version>"; str device; str lang; str iddevice; str push; str user;
		// str pass; str repass. A new account logs in at once.
		void Register (Conn c, Reader r)
		{
			r.Byte ();
			string version = r.Str ();
			r.Str ();
			r.Str ();
			r.Str ();
			string push = r.Str ();
			string user = r.Str (), pass = r.Str (), repass = r.Str ();
			if (Refused (c, version)) return;
			string err = null;
			if (user.Trim ().Length == 0 || pass.Length == 0) err = "Vui lòng nhập tên tài khoản và mật khẩu";
			else if (pass != repass) err = "Mật khẩu nhập lại không khớp";
			else if (byKey.ContainsKey ("1:" + user) || NickTaken (user)) err = "Tên tài khoản đã tồn tại";
			if (err != null) { Refuse (c, 4, err); return; }
			PlayerData p = Create (1, "1:" + user, user, user);
			p.Password = pass;
			S (p).Push = push;
			Bind (c, p);
			SendLoginOk (c, p, "Đăng ký thành công");
		}

		// 58: str nick; i32 userid; str lang; i32 ilogin; str name; u8 0; i32 tourid; i32 tableid;
		// i32 simple; i32 idtournament. Nothing is left to resume here, so the answer is 55 k=0.
		void Rejoin (Conn c, Reader r)
		{
			string nick = r.Str ();
			int userid = r.Int ();
			r.Str ();
			int login = r.Int ();
			string name = r.Str ();
			PlayerData p;
			if (!byId.TryGetValue (userid, out p)) {
				// Not known (this server was restarted): the player is taken back as the client names it.
				p = new PlayerData { Userid = userid, Login = login, Nick = UniqueNick (nick), Name = name };
				byId[userid] = p;
				nextUserid = Math.Max (nextUserid, userid + 1);
			} else if (p.Nick != nick) {
				Refuse (c, 1, "Phiên đăng nhập không hợp lệ");
				return;
			}
			Bind (c, p);
			SendTcp (c, 55, new Writer ().Byte (0));
			Say (p.Nick + " reconnected -> 55 k=0");
		}

		// 61: str old; str new; str retype. Only for account logins.
		void ChangePassword (Conn c, Reader r)
		{
			string old = r.Str (), pass = r.Str (), retype = r.Str ();
			PlayerData p = c.Player;
			string err = null;
			if (p == null || p.Login != 1) err = "Chỉ tài khoản đăng ký mới đổi được mật khẩu";
			else if (p.Password != old) err = "Mật khẩu cũ không đúng";
			else if (pass.Length == 0) err = "Mật khẩu mới không được để trống";
			else if (pass != retype) err = "Mật khẩu nhập lại không khớp";
			if (err == null) p.Password = pass;
			SendTcp (c, 61, new Writer ().Byte (err == null ? 1 : 0).Str (err ?? "Đổi mật khẩu thành công"));
			Say ("change password -> 61 " + (err == null ? "ok" : err));
		}

		// 99: i32 userid. The connection stays open for the next login.
		void Logout (Conn c, Reader r)
		{
			int userid = r.Int ();
			PlayerData p = c.Player;
			if (p != null && p.Userid != userid) {
				SendTcp (c, 99, new Writer ().Byte (0).Str ("Sai người dùng"));
				return;
			}
			if (p != null) {
				p.Conn = null;
				c.Player = null;
				Say (p.Nick + " logged out -> 99");
			}
			SendTcp (c, 99, new Writer ().Byte (1).Str ("Đã đăng xuất"));
		}
	}
}
