// Stand-in game server (not the game's web services, which are not rebuilt): the web part, at the
// paths the game's code requests (network.md section 5), on 127.0.0.1 only. Every path is served on
// every web port. Replies are computed from the server's settings and the players it knows.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

namespace ServerStandIn
{
	public sealed partial class GameServer
	{
		// Room stakes (7), tournament fees (5) and final prizes (5) in thousands of gold, and the 26
		// ascending lucky-box thresholds over 1..1957 (items 12 and 15 are the single numbers 1481
		// and 1641).
		public static readonly int[] RoomStakes = { 1, 5, 10, 20, 50, 250, 1000 };
		public static readonly int[] TourFees = { 2, 5, 10, 20, 25 };
		public static readonly int[] FinalPrizes = { 12, 80, 160, 320, 400 };
		public static readonly int[] LuckyBox = { 1, 200, 400, 550, 700, 820, 940, 1040, 1140, 1230, 1320, 1400, 1480, 1481,
			1560, 1640, 1641, 1710, 1770, 1820, 1860, 1895, 1920, 1940, 1950, 1957 };

		// ID provider accounts: user name -> (password, uid). The first sign-in of a name creates it.
		readonly Dictionary<string, Tuple<string, string>> idAccounts = new Dictionary<string, Tuple<string, string>> ();
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		HttpListener http;

		public int[] WebPorts { get; private set; }

		void StartWeb (int[] ports)
		{
			http = new HttpListener ();
			WebPorts = ports.Select (p => p != 0 ? p : FreePort ()).ToArray ();
			foreach (int p in WebPorts) http.Prefixes.Add ("http://127.0.0.1:" + p + "/");
			http.Start ();
			Run (HttpLoop);
		}

		void StopWeb ()
		{
			try { http.Close (); } catch (Exception) { }
		}

		static int FreePort ()
		{
			TcpListener l = new TcpListener (IPAddress.Loopback, 0);
			l.Start ();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop ();
			return p;
		}

		void HttpLoop ()
		{
			while (running) {
				HttpListenerContext ctx;
				try { ctx = http.GetContext (); } catch (Exception) { return; }
				try {
					Serve (ctx);
				} catch (Exception e) {
					Say ("web error: " + e.Message);
					try { ctx.Response.StatusCode = 500; ctx.Response.Close (); } catch (Exception) { }
				}
			}
		}

		void Serve (HttpListenerContext ctx)
		{
			HttpListenerRequest q = ctx.Request;
			NameValueCollection form = HttpUtility.ParseQueryString (q.Url.Query);
			if (q.HasEntityBody) {
				using (StreamReader sr = new StreamReader (q.InputStream, Encoding.UTF8))
					form.Add (HttpUtility.ParseQueryString (sr.ReadToEnd ()));
			}
			string path = q.Url.AbsolutePath;
			string type = "application/json; charset=utf-8", body;
			lock (gate) {
				switch (path) {
				case "/WSMobile/webresources/ranking/readContent2":
					type = "text/plain; charset=utf-8";
					body = "127.0.0.1:" + GamePort + "|" + string.Join (":", RoomStakes) + "|" + string.Join (":", TourFees)
						+ "|" + string.Join (":", FinalPrizes) + "|" + string.Join (":", LuckyBox);
					break;
				case "/WSMobile/webresources/ranking/getCurrTimeWP":
					type = "text/plain; charset=utf-8";
					body = DateTime.Now.ToString ("yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture);
					break;
				case "/WSMobile/webresources/ranking/readAchivement":
					body = Achievements ();
					break;
				case "/WSMobile/webresources/generic/GetListFriendsOldVer":
					body = Friends (form["nick"]);
					break;
				case "/WSMobile/webresources/ranking/getposiMeDoiKhang":
				case "/WSMobile/webresources/ranking/getposiMeGiaiDau":
				case "/WSMobile/webresources/ranking/getposiMeCaoThu":
					int place = Board (BoardOf (path)).FindIndex (x => x.Item1.Nick == form["nick"]);
					body = "{\"status\":" + (place + 1) + "}";
					break;
				case "/WSMobile/webresources/ranking/getRankingDoiKhang":
				case "/WSMobile/webresources/ranking/getRankingGiaiDau":
				case "/WSMobile/webresources/ranking/getRankingCaoThu":
					body = Ranking (BoardOf (path), Setting (form["limit"], 50));
					break;
				case "/WSMobile/webresources/ranking/getRankingCurrentDate":
				case "/WSMobile/webresources/ranking/getTop50Ranking":
					body = TourRanking (path.EndsWith ("CurrentDate"), Setting (form["idTour"], 0));
					break;
				case "/WSMobile/webresources/notification/PushNotification":
					PushNotice (form["nguoigui"] ?? string.Empty, form["deviceId"] ?? string.Empty, form["roomname"] ?? string.Empty);
					body = "{\"status\":1}";
					break;
				case "/users/login":
					body = IdLogin (form["username"] ?? string.Empty, form["password"] ?? string.Empty);
					break;
				case "/CollectionServices/CoThuPro":
					bool ok = !string.IsNullOrEmpty (form["content"]);
					if (ok) Say ("feedback from device " + form["deviceId"] + " (" + form["title"] + "): " + form["content"]);
					body = "{\"r\":" + (ok ? 1 : 0) + "}";
					break;
				default:
					ctx.Response.StatusCode = 404;
					ctx.Response.Close ();
					Say ("web " + path + " not served");
					return;
				}
			}
			byte[] b = Encoding.UTF8.GetBytes (body);
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = b.Length;
			ctx.Response.OutputStream.Write (b, 0, b.Length);
			ctx.Response.Close ();
		}

		// Achievements by counter: the thresholds, and a reward of 100 gold per step of the counter.
		static readonly Tuple<string, string, int[]>[] AchievementKinds = {
			Tuple.Create ("thamgiagiaidau", "Tham gia {0} giải đấu", new[] { 1, 10, 50 }),
			Tuple.Create ("vodichgiaidau", "Vô địch {0} giải đấu", new[] { 1, 5, 20 }),
			Tuple.Create ("win", "Thắng {0} trận", new[] { 10, 50, 200 }),
			Tuple.Create ("winconsec", "Thắng liên tiếp {0} trận", new[] { 3, 5, 10 }),
			Tuple.Create ("danhvaolo", "Đánh vào lỗ {0} bi", new[] { 50, 200, 1000 }),
		};

		static string Achievements ()
		{
			var list = new List<object> ();
			foreach (var k in AchievementKinds)
				foreach (int n in k.Item3)
					list.Add (new { id = k.Item1, number = n, icon = k.Item1, namevni = string.Format (k.Item2, n), money = n * 100, jewel = 0 });
			return JsonSerializer.Serialize (new { thanhtich = list }, json);
		}

		// The friend list of the one asking: the players it added (iLogin 1 = Facebook avatar).
		string Friends (string nick)
		{
			var list = FriendsOf (nick).Select (p => new {
				userId = p.Userid, nick = p.Nick, name = p.Name, xp = p.Record[PlayerData.Xp],
				achievement = p.Record[PlayerData.Achievement], iLogin = p.Login == 0 ? 1 : 0, vip = p.Vip
			});
			return JsonSerializer.Serialize (list, json);
		}

		static int Setting (string v, int def)
		{
			int i;
			return int.TryParse (v, out i) ? i : def;
		}

		static int BoardOf (string path)
		{
			return path.EndsWith ("DoiKhang") ? BoardDay : path.EndsWith ("GiaiDau") ? BoardWeek : BoardMonth;
		}

		// The prizes of the period's first three (third:second:first), in gold.
		static readonly string[] BoardBonus = { "5000:10000:20000", "20000:50000:100000", "50000:100000:200000" };

		// Element 0 is the header the rank pages read (time left, prizes), then the best of the period.
		string Ranking (int board, int limit)
		{
			var list = new List<object> { new { ranktime = TimeLeft (board), bonus = BoardBonus[board] } };
			foreach (var x in Board (board).Take (limit))
				list.Add (new { userID = x.Item1.Userid, nick = x.Item1.Nick, name = x.Item1.Name ?? x.Item1.Nick, markDay = x.Item2,
					achievement = x.Item1.Record[PlayerData.Achievement], xp = x.Item1.Record[PlayerData.Xp], vip = x.Item1.Vip });
			return JsonSerializer.Serialize (list, json);
		}

		// A tour's top 5 of the day (tournaments won today) or its top 50 (tournaments won).
		string TourRanking (bool today, int tour)
		{
			var best = today ? Board (BoardWeek, tour).Select (x => Tuple.Create (x.Item1,
					(long)S (x.Item1).Marks.Count (k => k.Item2 == BoardWeek && k.Item3 == tour && k.Item1 >= DateTime.Today)))
				: byId.Values.Where (p => tour >= 0 && tour < 5).Select (p => Tuple.Create (p, (long)p.NumWin[tour]));
			var list = best.Where (x => x.Item2 > 0).OrderByDescending (x => x.Item2).ThenBy (x => x.Item1.Userid).Take (today ? 5 : 50).Select (x => new {
				userId = x.Item1.Userid, nick = x.Item1.Nick, name = x.Item1.Name, xp = x.Item1.Record[PlayerData.Xp],
				achievement = x.Item1.Record[PlayerData.Achievement], iLogin = x.Item1.Login == 0 ? 1 : 0, vip = x.Item1.Vip, numwin = x.Item2
			});
			return JsonSerializer.Serialize (list, json);
		}

		// ID provider sign-in: status 1 with the account's uid, or status 0 with err.
		string IdLogin (string user, string pass)
		{
			Tuple<string, string> acc;
			string err = null;
			if (user.Trim ().Length == 0 || pass.Length == 0) err = "Vui lòng nhập tên đăng nhập và mật khẩu";
			else if (!idAccounts.TryGetValue (user, out acc)) idAccounts[user] = Tuple.Create (pass, "id" + (idAccounts.Count + 1));
			else if (acc.Item1 != pass) err = "Sai mật khẩu";
			Say ("id provider " + user + " -> " + (err ?? "ok"));
			return JsonSerializer.Serialize (new { status = err == null ? 1 : 0, uid = err == null ? idAccounts[user].Item2 : "", err = err ?? "" }, json);
		}
	}
}
