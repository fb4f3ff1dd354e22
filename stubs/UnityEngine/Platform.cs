// Stand-in for the Unity engine (UnityEngine): time, input, screen, device facts, PlayerPrefs
// (kept in a file), Resources (read from the game's Resources folder), Application and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.Step; } }
		// Scripts may set it; the host still runs one FixedUpdate a frame.
		public static float fixedDeltaTime { get; set; } = Host.Step;
	}

	public enum KeyCode { None, Escape, Return, Space }

	// Fed by the start (typed commands) or a test: the mouse or one touch, and keys.
	public static class Input
	{
		static bool down, wasDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; set; }

		public static void SetMouse (float x, float y, bool pressed)
		{
			mousePosition = new Vector3 (x, y, 0);
			down = pressed;
		}

		public static void PressKey (KeyCode k) { keys.Add (k); }

		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		public static bool GetMouseButton (int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !down && wasDown; }

		internal static void EndFrame ()
		{
			wasDown = down;
			keys.Clear ();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel (int index) { }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
		public static string deviceModel { get { return "headless"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString (); } }
		// Setting DEVICE_ID, so two starts on one machine are two devices.
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable ("DEVICE_ID") ?? "device-" + Environment.MachineName; } }
	}

	// Kept as key=value lines in the file named by PLAYERPREFS_FILE (default playerprefs.txt).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string FilePath = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, string> All ()
		{
			if (values != null) return values;
			values = new Dictionary<string, string> ();
			if (File.Exists (FilePath))
				foreach (string line in File.ReadAllLines (FilePath)) {
					int eq = line.IndexOf ('=');
					if (eq > 0) values[Uri.UnescapeDataString (line.Substring (0, eq))] = Uri.UnescapeDataString (line.Substring (eq + 1));
				}
			return values;
		}

		// Forgets what was read, so the next read comes from FilePath again.
		public static void Reload () { values = null; }

		static void Save ()
		{
			File.WriteAllLines (FilePath, values.Select (kv => Uri.EscapeDataString (kv.Key) + "=" + Uri.EscapeDataString (kv.Value)));
		}

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			return All ().TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue;
		}
		public static string GetString (string key) { return GetString (key, string.Empty); }
		public static string GetString (string key, string defaultValue)
		{
			return All ().TryGetValue (key, out string v) ? v : defaultValue;
		}
		public static void SetInt (string key, int value) { All ()[key] = value.ToString (); Save (); }
		public static void SetString (string key, string value) { All ()[key] = value ?? string.Empty; Save (); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Reads the game's Resources folder beside the program (setting UNITY_RESOURCES to move it).
	public static class Resources
	{
		public static string Folder = Environment.GetEnvironmentVariable ("UNITY_RESOURCES") ?? Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(TextAsset)) return null;
			foreach (string ext in new[] { ".json", ".txt", ".bytes", "" }) {
				string f = Path.Combine (Folder, path + ext);
				if (File.Exists (f)) return new TextAsset { name = path, text = File.ReadAllText (f) };
			}
			return null;
		}

		// Art and sound are blank placeholders: one per file in the folder, in name order.
		public static T[] LoadAll<T> (string path) where T : Object, new()
		{
			string dir = Path.Combine (Folder, path);
			if (!Directory.Exists (dir)) return new T[0];
			return Directory.GetFiles (dir).OrderBy (f => f, StringComparer.Ordinal)
				.Select (f => new T { name = Path.GetFileNameWithoutExtension (f) }).ToArray ();
		}
	}

	public static class Application
	{
		public static void LoadLevel (string name) { Host.LoadLevel (name); }
		public static void OpenURL (string url) { Host.Log ("[open url] " + url); }
		public static void Quit () { Host.Log ("[quit]"); Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Log ("[log] " + message); }
	}
}
