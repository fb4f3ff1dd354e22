using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
	// showing the first scene, Game.
	public static void NewDevice (string scene = "Game")
	{
		GameServer s = Server;
		if (ShareNetWork.session != null) {
			try { ShareNetWork.session.setnullTCP (); ShareNetWork.session.setnullUDP (); } catch (Exception) { }
		}
		PlayerPrefs.FilePath = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ().ToString ("N") + ".txt");
		PlayerPrefs.Reload ();
		// Every static back to its default, then the type initializers again (a reflection Invoke of
		// a type initializer that has run does nothing, so they are called from emitted code); a
		// second round gives initializers that read another type's statics their fresh values.
		List<Type> types = new List<Type> ();
		foreach (Type t in typeof(ShareNetWork).Assembly.GetTypes ()) {
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
			if (t.TypeInitializer != null) types.Add (t);
		}
		for (int round = 0; round < 2; round++)
			foreach (Type t in types) {
				DynamicMethod init = new DynamicMethod ("init", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = init.GetILGenerator ();
				il.Emit (OpCodes.Call, t.TypeInitializer);
				il.Emit (OpCodes.Ret);
				init.Invoke (null, null);
			}
		Host.Speed = 40f;
		Host.Scripts = typeof(ShareNetWork).Assembly;
		if (Host.Scenes.Count == 0) Scenes.Register ();
		Host.Errors.Clear ();
		Host.Start (scene);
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
