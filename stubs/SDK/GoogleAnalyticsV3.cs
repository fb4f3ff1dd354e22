// Stand-in for the Google Analytics v3 plug-in: records and prints what the game logs.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static readonly List<string> Logged = new List<string> ();

	public void LogScreen (string title) { Record ("screen " + title); }

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		Record ("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}

	static void Record (string what)
	{
		Logged.Add (what);
		Host.Log ("[analytics] " + what);
	}
}
