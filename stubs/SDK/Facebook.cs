// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): one local test identity,
// taken from the setting FB_TEST_USER as "uid:name"; with none set, sign-in answers cancelled.
// An app request invites the friends whose ids the setting FB_INVITE_FRIENDS lists (comma-separated);
// with none set, it answers cancelled. Feed posts and invites are printed, not sent.
using System;
using UnityEngine;

namespace Facebook { class NamespaceMarker { } }
namespace Facebook.MiniJSON { class NamespaceMarker { } }

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string UserName { get; private set; }

	public static void Init (Action onInitComplete) { if (onInitComplete != null) onInitComplete (); }

	// Calls back with (uid, name), or with nulls when the user cancels.
	public static void Login (Action<string, string> done)
	{
		string who = Environment.GetEnvironmentVariable ("FB_TEST_USER");
		if (string.IsNullOrEmpty (who) || who.IndexOf (':') < 0) { IsLoggedIn = false; done (null, null); return; }
		IsLoggedIn = true;
		UserId = who.Substring (0, who.IndexOf (':'));
		UserName = who.Substring (who.IndexOf (':') + 1);
		done (UserId, UserName);
	}

	public static void Feed (string link, string name, string caption)
	{
		Host.Log ("[facebook] feed " + name + " " + link + " " + caption);
	}

	// Calls back with the request's answer, {"request":"1","to":["id",...]}, or with null when the user cancels.
	public static void AppRequest (string message, Action<string> done)
	{
		string[] to = (Environment.GetEnvironmentVariable ("FB_INVITE_FRIENDS") ?? "").Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		if (to.Length == 0) { Host.Log ("[facebook] app request cancelled"); done (null); return; }
		Host.Log ("[facebook] app request " + message + " to " + string.Join (",", to));
		done ("{\"request\":\"1\",\"to\":[\"" + string.Join ("\",\"", to) + "\"]}");
	}

	public static void Logout ()
	{
		IsLoggedIn = false;
		UserId = UserName = null;
	}
}
