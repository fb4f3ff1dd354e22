// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm make real HTTP requests.
// The hosts the game names for its own services (the game server's fixed address, the ID
// provider and the feedback host) are sent to GAME_SERVER_IP (default 127.0.0.1) instead, all on
// one port, GAME_WEB_PORT (default 8082, where the server stand-in answers every web path, in
// plain HTTP, an https address too). Other hosts (pictures on the social network) answer with an
// error, as on a device with no route to them. The same route holds for System.Net.WebRequest (a
// script's own blocking HttpWebRequest): Host.Start registers the game's own hosts with
// WebRequest.RegisterPrefix, so WebRequest.Create of such a URL makes the HttpWebRequest for the
// routed address.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();
		public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value)); }
		public void AddField (string fieldName, int i) { AddField (fieldName, i.ToString ()); }
	}

	// The request runs to its end when made (the scripts always yield on it next), so a
	// request costs one frame of game time whatever the real time it takes.
	public class WWW : IDisposable
	{
		public static readonly string[] OwnHosts = { "203.0.113.10", "ids.idprovider.example", "feedback.example" };
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };

		public string url { get; private set; }
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get { return true; } }

		public WWW (string url) : this (url, null) { }

		public WWW (string url, WWWForm form)
		{
			this.url = url;
			try {
				Uri u = Route (new Uri (url));
				if (u == null) { error = "Could not resolve host"; return; }
				HttpResponseMessage r = form == null ? client.GetAsync (u).Result
					: client.PostAsync (u, new FormUrlEncodedContent (form.fields)).Result;
				bytes = r.Content.ReadAsByteArrayAsync ().Result;
				text = Encoding.UTF8.GetString (bytes);
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}

		// Where a request for one of the game's own hosts goes on this machine; null for others.
		public static Uri Route (Uri u)
		{
			if (Array.IndexOf (OwnHosts, u.Host) < 0) return null;
			UriBuilder b = new UriBuilder (u) { Scheme = "http", Host = Environment.GetEnvironmentVariable ("GAME_SERVER_IP") ?? "127.0.0.1" };
			string port = Environment.GetEnvironmentVariable ("GAME_WEB_PORT");
			b.Port = string.IsNullOrEmpty (port) ? 8082 : int.Parse (port);
			return b.Uri;
		}

		sealed class RoutedRequest : IWebRequestCreate
		{
			public WebRequest Create (Uri uri) { return WebRequest.CreateHttp (Route (uri)); }
		}

		internal static void RouteWebRequests ()
		{
#pragma warning disable SYSLIB0014
			foreach (string h in OwnHosts) {
				WebRequest.RegisterPrefix ("http://" + h + "/", new RoutedRequest ());
				WebRequest.RegisterPrefix ("http://" + h + ":", new RoutedRequest ());
			}
#pragma warning restore SYSLIB0014
		}

		public void Dispose () { }

		public void LoadImageIntoTexture (Texture2D tex)
		{
			if (tex != null) tex.data = bytes;
		}
	}
}
