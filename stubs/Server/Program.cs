// Stand-in game server (not the game's server, which is not rebuilt): the console program. Settings
// (environment): GAME_PORT (TCP and UDP, default 2222); GAME_WEB_PORT (all web paths on that one
// port; default 8082, the port the game's own web requests go to); MAINTENANCE_MINUTES (logins answered "maintenance");
// MIN_VERSION (logins of a lower version answered "update", with UPDATE_LINK); NEW_PLAYER_GOLD,
// NEW_PLAYER_JEWEL and NEW_PLAYER_XP (what a new player starts with). Runs until killed.
using System;
using System.Threading;

namespace ServerStandIn
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			GameServer s = new GameServer {
				MaintenanceMinutes = Setting ("MAINTENANCE_MINUTES", 0),
				MinVersion = Setting ("MIN_VERSION", 0),
				NewPlayerGold = Setting ("NEW_PLAYER_GOLD", 10000),
				NewPlayerJewel = Setting ("NEW_PLAYER_JEWEL", 0),
				NewPlayerXp = Setting ("NEW_PLAYER_XP", 0),
			};
			string link = Environment.GetEnvironmentVariable ("UPDATE_LINK");
			if (!string.IsNullOrEmpty (link)) s.UpdateLink = link;
			s.Start (Setting ("GAME_PORT", 2222), new[] { Setting ("GAME_WEB_PORT", 8082) });
			ManualResetEvent end = new ManualResetEvent (false);
			Console.CancelKeyPress += (o, e) => { e.Cancel = true; end.Set (); };
			AppDomain.CurrentDomain.ProcessExit += (o, e) => end.Set ();
			end.WaitOne ();
			s.Stop ();
			return 0;
		}

		static int Setting (string name, int def)
		{
			string v = Environment.GetEnvironmentVariable (name);
			return string.IsNullOrEmpty (v) ? def : int.Parse (v);
		}
	}
}
