using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using ServerStandIn;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The engine and the game keep their state in statics, as on a device: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game as the start does, against one server stand-in on free loopback ports.
public static class Harness
{
	static GameServer server;
	static readonly Dictionary<FieldInfo, object> pristine = new Dictionary<FieldInfo, object> ();

	// The game's statics as at process start, taken before any test runs.
	[ModuleInitializer]
	internal static void KeepPristineStatics ()
	{
		foreach (Type t in typeof(ShareNetWork).Assembly.GetTypes ()) {
			if (t.IsGenericTypeDefinition) continue;
			RuntimeHelpers.RunClassConstructor (t.TypeHandle);
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) pristine[f] = Copy (f.GetValue (null));
		}
	}

	public static GameServer Server
	{
		get
		{
			if (server == null) {
				server = new GameServer { Log = null };
				server.Start (0, 0);
				Environment.SetEnvironmentVariable ("GAME_SERVER_IP", "127.0.0.1");
				Environment.SetEnvironmentVariable ("GAME_WEB_PORT", server.WebPorts[0].ToString ());
			}
			return server;
		}
	}

	// A fresh device (empty PlayerPrefs, no connection, game statics as at process start)
	// showing the first scene, Game; again: the same device and PlayerPrefs, the game started anew.
	public static void NewDevice (string scene = "Game", bool again = false)
	{
		string device = Environment.GetEnvironmentVariable ("DEVICE_ID"), prefs = PlayerPrefs.FilePath;
		GameServer s = Server;
		if (ShareNetWork.session != null) {
			try { ShareNetWork.session.setnullTCP (); ShareNetWork.session.setnullUDP (); } catch (Exception) { }
			// The server sees the last device leave (its searches and tables end) before the next comes.
			System.Threading.Thread.Sleep (200);
		}
		Environment.SetEnvironmentVariable ("DEVICE_ID", again ? device : "test-" + Guid.NewGuid ().ToString ("N"));
		PlayerPrefs.FilePath = again ? prefs : Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ().ToString ("N") + ".txt");
		PlayerPrefs.Reload ();
		foreach (KeyValuePair<FieldInfo, object> kv in pristine) kv.Key.SetValue (null, Copy (kv.Value));
		Host.Speed = 25f;
		Host.Scripts = typeof(ShareNetWork).Assembly;
		if (Host.Scenes.Count == 0) Scenes.Register ();
		Host.Errors.Clear ();
		if (Environment.GetEnvironmentVariable ("HOST_LOG") is string log) { Host.Out = new StreamWriter (log, true) { AutoFlush = true }; Server.Log = Host.Out; }
		Host.Start (scene);
	}

	// Arrays and collections are copied, so what a device changes in them stays its own.
	static object Copy (object v)
	{
		if (v is Array) return ((Array)v).Clone ();
		if (v is ICollection && v.GetType ().IsGenericType) {
			try { return Activator.CreateInstance (v.GetType (), v); } catch (Exception) { }
		}
		return v;
	}

	public static bool Until (Func<bool> condition, float seconds = 30f)
	{
		return Host.WaitUntil (condition, seconds);
	}

	public static T Script<T> () where T : class
	{
		return Host.FindScript (typeof(T).Name) as T;
	}
}
