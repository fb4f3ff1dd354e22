/*
 * Drives the game from a script on standard input: Main sets the invariant culture, registers the
 * scenes, starts Game, then reads one command per line, skipping blank and '#' lines and stopping
 * at quit or end of input. Command turns each line into clicks, text, presses, drags, keys or
 * waits, each followed by the frames the game needs; a failing command only logs its message.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The start: loads the first scene, Game, and drives frames; the user's touches come as typed
// commands on standard input (see README). What a user would see change is printed.
public static class Program
{
	public static int Main (string[] args)
	{
		// Invariant culture keeps number parsing and formatting the same on every machine, on new
		// threads as well.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Scripts = typeof(UnityPluginForWindowsPhone.VN).Assembly;
		Scenes.Register ();
		Host.Start ("Game");
		Host.Wait (1f);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#")) continue;
			Host.Log ("> " + line);
			if (line == "quit") break;
			try { Command (line); } catch (Exception e) { Host.Log ("[host] " + e.Message); }
		}
		return 0;
	}

	static void Command (string line)
	{
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		case "click":
			if (w.Length > 2) Host.Click (w[1], string.Join (" ", w, 2, w.Length - 2)); else Host.Click (w[1]);
			Host.Frame ();
			break;
		case "type":
			// The text is everything after the target and one space, so inner spaces are kept;
			// with no text the box is set empty.
			Type (w[1], w.Length > 2 ? line.Substring (line.IndexOf (w[1]) + w[1].Length + 1) : string.Empty);
			break;
		case "press":
			Input.SetMouse (F (w[1]), F (w[2]), true); Host.Frame (); Host.Frame ();
			Input.SetMouse (F (w[1]), F (w[2]), false); Host.Frame ();
			break;
		case "drag":
			float x1 = F (w[1]), y1 = F (w[2]), x2 = F (w[3]), y2 = F (w[4]);
			Input.SetMouse (x1, y1, true); Host.Frame ();
			// Twenty straight-line steps, one frame each: step 10 of a drag from 0 0 to 100 40 is
			// at 50 20.
			for (int i = 1; i <= 20; i++) { Input.SetMouse (x1 + (x2 - x1) * i / 20, y1 + (y2 - y1) * i / 20, true); Host.Frame (); }
			Input.SetMouse (x2, y2, false); Host.Frame ();
			break;
		case "key":
			Input.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), w[1])); Host.Frame ();
			break;
		case "wait":
			Host.Wait (F (w[1]));
			break;
		case "show":
			Host.Show ();
			break;
		default:
			Host.Log ("[host] commands: click Class.Method [arg] | type Class.field text | press x y | drag x1 y1 x2 y2 | key Escape | wait seconds | show | quit");
			break;
		}
	}

	// type Class.field text: sets the UIInput that field of the scene's script names.
	static void Type (string target, string text)
	{
		// A target with no dot makes Substring throw, which Main logs as a failed command.
		int dot = target.LastIndexOf ('.');
		object script = Host.FindScript (target.Substring (0, dot));
		FieldInfo f = script?.GetType ().GetField (target.Substring (dot + 1));
		object v = f?.GetValue (script);
		UIInput input = v as UIInput ?? (v as GameObject)?.GetComponent<UIInput> ();
		if (input == null) { Host.Log ("[host] no text box " + target); return; }
		input.value = text;
	}

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }
}
