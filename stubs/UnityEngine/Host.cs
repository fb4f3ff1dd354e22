// Stand-in for the Unity engine's player loop (not part of Unity's API): builds a scene from a
// table of script classes, fills the inspector fields the unwritten scene would have filled,
// and drives Awake/OnEnable/Start/FixedUpdate/Update/OnDisable, coroutines and Invoke timers
// at a fixed time step, headless. What a user would see change is written to Host.Out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		public class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal Action action;
			internal float due, repeat;
			internal bool cancelled;
		}

		// Scene name -> script classes; "Class" sits on its own active object, "Class@Object" on
		// the named object, which starts hidden (the scene shows it when its turn comes; shown when
		// written "Class@+Object"), and
		// "Class@Object/Child" on that child of it. "@Object" names an object that starts shown
		// (a label or panel the scene shows from the start), wherever a script's field puts it.
		// "field=Object": a field of that name means that object; "Class.field=Object" only for
		// that class, and "Class.field=value" sets a number or text field the inspector would set
		// ("Class.field=N" for an array field: N objects named field0, field1...). "-Object": an
		// object that starts hidden, whatever its name. "Dialog/Object": the object a script's field
		// names stands inside the object of that script's field Dialog.
		public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]> ();
		// Scene name -> orthographic half-height of the scene's "Main Camera" (an object every
		// Unity scene holds), made at the origin when none of the scene's fields gave a camera.
		public static readonly Dictionary<string, float> CameraSize = new Dictionary<string, float> ();
		public static readonly Dictionary<string, Vector3> CameraPosition = new Dictionary<string, Vector3> ();
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Errors = new List<string> ();
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public const float Step = 0.02f;
		// Game seconds run per real second; frames are paced so replies from sockets arrive in
		// game time a device would see. Setting HOST_SPEED.
		public static float Speed = float.TryParse (Environment.GetEnvironmentVariable ("HOST_SPEED"), out float s) && s > 0 ? s : 10f;

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<Coroutine> running = new List<Coroutine> ();
		static readonly List<Timer> timers = new List<Timer> ();
		static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject> ();
		static readonly HashSet<string> shown = new HashSet<string> ();
		// Scripts whose fields get objects of their own where another frame holds one of the same name
		// ("Class@Object!Other"): script -> that other frame.
		static readonly Dictionary<MonoBehaviour, string> ownFields = new Dictionary<MonoBehaviour, string> ();
		static readonly Dictionary<string, string> aliases = new Dictionary<string, string> ();
		// "Dialog/Button>-Object+Other": a button the scene wires to hide and show objects, with no script behind it.
		static readonly Dictionary<string, string> buttons = new Dictionary<string, string> ();
		// "Dialog/Object": an object that stands in a dialog, for a script with a field of each name.
		static readonly HashSet<string> inside = new HashSet<string> ();
		static readonly object mainQueueLock = new object ();
		static readonly List<Action> mainQueue = new List<Action> ();
		static string pendingScene;
		static bool building;
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		static double realAtFrame;
		internal static float time;
		internal static event Action EachFrame;
		internal static int frameCount;

		public static void Log (string line)
		{
			lock (Out) Out.WriteLine (line);
		}

		// ---- scenes ----
		public static void LoadLevel (string name)
		{
			if (!Scenes.ContainsKey (name)) throw new ArgumentException ("unknown scene " + name);
			pendingScene = name;
		}

		public static void Start (string firstScene)
		{
			QuitRequested = false;
			WWW.RouteWebRequests ();
			LoadLevel (firstScene);
			DoLoad ();
		}

		static void DoLoad ()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.destroyed) DestroyNow (go);
			objects.Clear (); behaviours.Clear (); running.Clear (); timers.Clear (); named.Clear (); aliases.Clear (); ownFields.Clear (); buttons.Clear (); inside.Clear ();
			Camera.main = null;
			CurrentScene = name;
			Log ("[scene] " + name);
			building = true;
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			List<string> absent = new List<string> ();
			shown.Clear ();
			foreach (string entry in Scenes[name]) if (entry.StartsWith ("@")) shown.Add (entry.Substring (1));
			foreach (string entry in Scenes[name]) {
				if (entry.Contains (">")) { buttons[entry.Split ('>')[0]] = entry.Split ('>')[1]; continue; }
				if (entry.Contains ("=")) { aliases[entry.Split ('=')[0]] = entry.Split ('=')[1]; continue; }
				if (entry.Contains ("/") && !entry.Contains ("@") && !entry.StartsWith ("^")) { inside.Add (entry); continue; }
				// "^Object[/Child]": an object at the top of the scene, not inside the frame of the script that names it.
				if (entry.StartsWith ("^")) {
					GameObject top = null;
					foreach (string n in entry.Substring (1).Split ('/')) {
						GameObject go = SceneObject (n, shown.Contains (n) || !HiddenAtLoad (n));
						if (top != null) go.transform.parent = top.transform;
						top = go;
					}
					continue;
				}
				string[] parts = entry.Split ('!')[0].Split ('@');
				if (parts[0].Length == 0 || entry.StartsWith ("-")) continue;
				Type t = FindType (parts[0]);
				if (t == null) { absent.Add (parts[0]); continue; }
				string[] path = parts.Length > 1 ? parts[1].Split ('/') : null;
				GameObject owner = path == null ? SceneObject (parts[0], true) : SceneObject (path[0].TrimStart ('+'), path[0].StartsWith ("+") || shown.Contains (path[0]));
				if (path != null && path.Length > 1) owner = owner.transform.Find (path[1]).gameObject;
				scripts.Add ((MonoBehaviour)owner.AddComponent (t));
				if (entry.Contains ("!")) ownFields[scripts[scripts.Count - 1]] = entry.Substring (entry.IndexOf ('!'));
			}
			if (absent.Count > 0) Log ("[host] not in the build yet: " + string.Join (", ", absent));
			for (int i = 0; i < scripts.Count; i++) FillFields (scripts[i]);
			if (!Camera.HasMain) {
				Camera cam = (Camera)SceneObject ("Main Camera", true).AddComponent (typeof(Camera));
				if (CameraSize.TryGetValue (name, out float size)) cam.orthographicSize = size;
				if (CameraPosition.TryGetValue (name, out Vector3 at)) cam.transform.position = at;
				Camera.main = cam;
			}
			building = false;
			foreach (MonoBehaviour b in behaviours.ToArray ()) Awaken (b);
			foreach (MonoBehaviour b in behaviours.ToArray ()) EnableIfLive (b);
		}

		// The game's scripts; set by the start before the first scene.
		public static Assembly Scripts;

		public static Type FindType (string name)
		{
			Type own = Scripts == null ? null : Scripts.GetType (name, false);
			if (own != null) return own;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type t = a.GetType (name, false);
				if (t != null) return t;
			}
			return null;
		}

		// One object per name in a scene: two scripts that name the same object share it.
		internal static GameObject SceneObject (string name, bool active)
		{
			GameObject go;
			if (!named.TryGetValue (name, out go) || go.destroyed) {
				go = new GameObject (name, active);
				named[name] = go;
			}
			return go;
		}

		static void FillFields (MonoBehaviour mb)
		{
			// A dialog's field is filled before the objects that stand in it.
			foreach (FieldInfo f in mb.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).OrderBy (f => inside.Any (e => e.StartsWith (f.Name + "/")) ? 0 : 1)) {
				if (f.DeclaringType.Assembly == typeof(Host).Assembly) continue;
				string own;
				aliases.TryGetValue (mb.GetType ().Name + "." + f.Name, out own);
				if (own != null && (f.FieldType.IsValueType || f.FieldType == typeof(string))) {
					f.SetValue (mb, Convert.ChangeType (own, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					continue;
				}
				if (own != null && f.FieldType.IsArray) {
					// "Class.field=N": an array of N objects named field0, field1...
					Array a = Array.CreateInstance (f.FieldType.GetElementType (), int.Parse (own));
					for (int i = 0; i < a.Length; i++) a.SetValue (SceneValue (f.FieldType.GetElementType (), f.Name + i, mb.gameObject), i);
					f.SetValue (mb, a);
					continue;
				}
				if (f.GetValue (mb) != null) continue;
				object v = SceneValue (f.FieldType, own ?? f.Name, mb.gameObject);
				if (v != null) f.SetValue (mb, v);
			}
		}

		static object SceneValue (Type type, string name, GameObject host)
		{
			if (aliases.ContainsKey (name)) name = aliases[name];
			// "Dialog/Object": inside the dialog the script's own field names, hidden and shown with it.
			GameObject within = host.components.OfType<MonoBehaviour> ().SelectMany (b => b.GetType ().GetFields ().Where (f => inside.Contains (f.Name + "/" + name)).Select (f => f.GetValue (b)))
				.OfType<GameObject> ().FirstOrDefault ()?.transform.Find (name).gameObject;
			if (type == typeof(GameObject)) {
				if (within != null) return within;
				bool known = named.ContainsKey (name);
				GameObject go = SceneObject (name, shown.Contains (name) || !HiddenAtLoad (name));
				if (!known) go.transform.parent = host.transform;
				// An object inside that other frame is that screen's own: this script gets one of the same name.
				else if (go.transform.parent != null && host.components.OfType<MonoBehaviour> ().Any (b => ownFields.TryGetValue (b, out string other) && other.Split ('!').Contains (go.transform.parent.gameObject.name))) {
					go = new GameObject (name, !HiddenAtLoad (name));
					go.transform.parent = host.transform;
				}
				return go;
			}
			if (typeof(Component).IsAssignableFrom (type)) {
				bool known = named.ContainsKey (name);
				if (typeof(MonoBehaviour).IsAssignableFrom (type) && type.Assembly != typeof(Host).Assembly) {
					foreach (MonoBehaviour b in behaviours)
						if (type.IsInstanceOfType (b)) return b;
				}
				GameObject go = within ?? SceneObject (name, true);
				if (!known && within == null) go.transform.parent = host.transform;
				Component c = go.FindComponent (type) ?? go.AddComponent (type);
				if (c is MonoBehaviour && type.Assembly != typeof(Host).Assembly) FillFields ((MonoBehaviour)c);
				if (c is Camera && !Camera.HasMain) Camera.main = (Camera)c;
				return c;
			}
			if (typeof(Object).IsAssignableFrom (type) && !type.IsAbstract) {
				Object o = (Object)Activator.CreateInstance (type);
				o.name = name;
				return o;
			}
			return null;
		}

		// Frames, dialogs and panels (whatever the case of the name) and the objects the table names
		// "-Object" wait hidden until the scripts show them; other objects of a scene (buttons,
		// banners moved on and off screen, icons) are there from the start.
		static bool HiddenAtLoad (string name)
		{
			string n = (name.StartsWith ("s") && name.Length > 1 && char.IsUpper (name[1]) ? name.Substring (1) : name).ToLowerInvariant ();
			return n.StartsWith ("frame") || n.StartsWith ("dialog") || n.StartsWith ("panel") || Scenes[CurrentScene].Contains ("-" + name);
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
		}

		internal static GameObject FindObject (string name)
		{
			if (name.Contains ("/")) {
				// A path from a root object; the scene would hold every step of it.
				string[] steps = name.Trim ('/').Split ('/');
				Transform t = FindObject (steps[0]).transform;
				for (int i = 1; i < steps.Length; i++) t = t.Find (steps[i]);
				return t.gameObject;
			}
			GameObject found = null;
			foreach (GameObject go in objects)
				if (go.name == name && !go.destroyed) {
					if (go.activeInHierarchy) return go;
					if (found == null) found = go;
				}
			return found ?? SceneObject (name, true);
		}

		// ---- life cycle ----
		internal static void ComponentAdded (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.cloning) return;
			behaviours.Add (b);
			if (building) return;
			Awaken (b);
			EnableIfLive (b);
		}

		internal static void ResetBehaviour (MonoBehaviour b)
		{
			b.awoken = b.started = false;
			typeof(MonoBehaviour).GetField ("coroutines", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (b, new List<Coroutine> ());
			typeof(MonoBehaviour).GetField ("invokes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (b, new List<Timer> ());
		}

		static void Awaken (MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call (b, "Awake");
		}

		static void EnableIfLive (MonoBehaviour b)
		{
			if (b.enabled && b.awoken && b.gameObject.activeInHierarchy) Call (b, "OnEnable");
		}

		internal static void ActiveChanged (GameObject go, bool active)
		{
			Log ((active ? "[show] " : "[hide] ") + go.transform.Path ());
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			Collect (go, list);
			foreach (MonoBehaviour b in list) {
				if (!b.enabled) continue;
				if (active) {
					if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
					Call (b, "OnEnable");
				} else {
					Call (b, "OnDisable");
					b.StopAllCoroutines ();
				}
			}
		}

		static void Collect (GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour) list.Add ((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray ())
				if (t.gameObject.activeSelf) Collect (t.gameObject, list);
		}

		internal static void EnabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.gameObject.activeInHierarchy) return;
			if (b.enabled) { Awaken (mb); Call (mb, "OnEnable"); } else Call (mb, "OnDisable");
		}

		internal static void DestroyNow (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null || go.destroyed) return;
			if (go.activeInHierarchy) {
				List<MonoBehaviour> list = new List<MonoBehaviour> ();
				Collect (go, list);
				foreach (MonoBehaviour b in list) if (b.enabled && b.awoken) Call (b, "OnDisable");
			}
			MarkDestroyed (go);
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) if (c is MonoBehaviour) { behaviours.Remove ((MonoBehaviour)c); ((MonoBehaviour)c).StopAllCoroutines (); }
			foreach (Transform t in go.transform.children) MarkDestroyed (t.gameObject);
			if (named.TryGetValue (go.name, out GameObject n) && n == go) named.Remove (go.name);
		}

		static bool Live (MonoBehaviour b)
		{
			return b.enabled && b.awoken && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		// ---- frames ----
		public static void Frame ()
		{
			// pace: a frame takes Step/Speed real seconds at least
			double target = realAtFrame + Step / Speed;
			double now = clock.Elapsed.TotalSeconds;
			if (now < target) Thread.Sleep (TimeSpan.FromSeconds (target - now));
			realAtFrame = Math.Max (target, clock.Elapsed.TotalSeconds - 0.5);

			Action[] queued;
			lock (mainQueueLock) { queued = mainQueue.ToArray (); mainQueue.Clear (); }
			foreach (Action a in queued) Guard ("queued call", a);

			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (Live (b) && !b.started) { b.started = true; Call (b, "Start"); }
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (Live (b)) Call (b, "FixedUpdate");
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (Live (b)) Call (b, "Update");
			RunTimers ();
			RunCoroutines ();
			if (EachFrame != null) EachFrame ();
			Input.EndFrame ();
			time += Step;
			frameCount++;
			if (pendingScene != null) DoLoad ();
		}

		public static void Wait (float seconds)
		{
			int frames = (int)Math.Round (seconds / Step);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame ();
		}

		// Runs frames until the condition holds or the game time runs out; true if it held.
		public static bool WaitUntil (Func<bool> condition, float seconds)
		{
			int frames = (int)Math.Round (seconds / Step);
			for (int i = 0; i < frames && !QuitRequested; i++) {
				if (condition ()) return true;
				Frame ();
			}
			return condition ();
		}

		// For socket threads: run an action on the main loop at the next frame.
		public static void RunOnMainThread (Action a)
		{
			lock (mainQueueLock) mainQueue.Add (a);
		}

		// ---- timers and Invoke ----
		internal static Timer Schedule (MonoBehaviour mb, string method, float time0, float repeat)
		{
			Timer t = new Timer { owner = mb, method = method, due = time + time0, repeat = repeat };
			timers.Add (t);
			return t;
		}

		internal static void After (float seconds, Action a)
		{
			timers.Add (new Timer { action = a, due = time + seconds, repeat = -1f });
		}

		static void RunTimers ()
		{
			foreach (Timer t in timers.ToArray ()) {
				if (t.cancelled) { timers.Remove (t); continue; }
				if (t.due > time + 1e-4f) continue;
				if (t.action != null) Guard ("timer", t.action);
				else if (!t.owner.gameObject.destroyed && t.owner.gameObject.activeInHierarchy) CallByName (t.owner, t.method, new object[0]);
				if (t.repeat > 0 && !t.cancelled) t.due += t.repeat;
				else timers.Remove (t);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = mb, methodName = name };
			c.stack.Push (routine);
			mb.coroutines.Add (c);
			running.Add (c);
			Advance (c);
			return c;
		}

		static void RunCoroutines ()
		{
			foreach (Coroutine c in running.ToArray ()) {
				if (c.done) { running.Remove (c); continue; }
				if (c.waitUntil > time + 1e-4f) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				c.waitFor = null;
				Advance (c);
			}
		}

		static void Advance (Coroutine c)
		{
			while (!c.done && c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek ();
				bool more;
				try { more = top.MoveNext (); }
				catch (Exception e) { Report (c.owner.GetType ().Name + " coroutine", e); more = false; c.stack.Clear (); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop (); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push ((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.waitUntil = time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) c.waitFor = (Coroutine)y;
				else c.waitUntil = time + Step / 2;
				return;
			}
			c.done = true;
			running.Remove (c);
			c.owner.coroutines.Remove (c);
		}

		// ---- calls by name ----
		internal static MethodInfo FindMethod (Type t, string name, int args)
		{
			for (Type k = t; k != null; k = k.BaseType) {
				foreach (MethodInfo m in k.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length == args) return m;
			}
			return null;
		}

		static void Call (MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod (b.GetType (), message, 0);
			if (m == null || m.DeclaringType.Assembly == typeof(Host).Assembly) return;
			Invoke (b, m, new object[0]);
		}

		// Calls a method by name with arguments converted from strings where needed; false if none.
		public static bool CallByName (object target, string method, object[] args)
		{
			MethodInfo m = FindMethod (target.GetType (), method, args.Length);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters ();
			object[] conv = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
				conv[i] = args[i] is string && ps[i].ParameterType != typeof(string) && ps[i].ParameterType != typeof(object)
					? Convert.ChangeType (args[i], ps[i].ParameterType) : args[i];
			Invoke (target, m, conv);
			return true;
		}

		static void Invoke (object target, MethodInfo m, object[] args)
		{
			try {
				object r = m.Invoke (target, args);
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine ((MonoBehaviour)target, (IEnumerator)r, m.Name);
			} catch (TargetInvocationException e) {
				Report (target.GetType ().Name + "." + m.Name, e.InnerException);
			}
		}

		static void Guard (string what, Action a)
		{
			try { a (); } catch (Exception e) { Report (what, e); }
		}

		// A script's exception is logged and the frame goes on, as on a device.
		static void Report (string where, Exception e)
		{
			string line = "[error] " + where + ": " + e.GetType ().Name + ": " + e.Message;
			Errors.Add (line + "\n" + e.StackTrace);
			Log (line);
		}

		// ---- what the start and the tests use ----
		public static IEnumerable<T> FindAll<T> () where T : class
		{
			return objects.Where (o => !o.destroyed).SelectMany (o => o.components).OfType<T> ();
		}

		// "Class", or "Object/Class" for the script on the object of that name (a row of a list).
		public static object FindScript (string className)
		{
			int slash = className.LastIndexOf ('/');
			if (slash >= 0) {
				GameObject go = objects.LastOrDefault (o => !o.destroyed && o.name == className.Substring (0, slash));
				Type k = FindType (className.Substring (slash + 1));
				return go == null || k == null ? null : go.FindComponent (k);
			}
			Type t = FindType (className);
			if (t == null) return null;
			object any = null;
			foreach (Component c in objects.Where (o => !o.destroyed).SelectMany (o => o.components))
				if (t.IsInstanceOfType (c)) {
					if (c.gameObject.activeInHierarchy) return c;
					if (any == null) any = c;
				}
			return any;
		}

		// click Class.Method [arg]: an NGUI button bound to that handler.
		public static bool Click (string target, params object[] args)
		{
			if (buttons.TryGetValue (target, out string wiring)) {
				if (!FindObject (target.Split ('/')[0]).activeInHierarchy) { Log ("[host] " + target + " is not on screen"); return false; }
				foreach (string step in wiring.Replace ("+", ",+").Replace ("-", ",-").Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					FindObject (step.Substring (1)).SetActive (step[0] == '+');
				return true;
			}
			int dot = target.LastIndexOf ('.');
			object script = FindScript (target.Substring (0, dot));
			if (script == null) { Log ("[host] no " + target.Substring (0, dot) + " in scene " + CurrentScene); return false; }
			if (!CallByName (script, target.Substring (dot + 1), args)) { Log ("[host] no handler " + target); return false; }
			return true;
		}

		public static IEnumerable<UILabel> CollectLabels (GameObject root)
		{
			List<UILabel> list = new List<UILabel> ();
			AddLabels (root.transform, list);
			return list;
		}

		static void AddLabels (Transform t, List<UILabel> list)
		{
			if (!t.gameObject.activeSelf) return;
			foreach (Component c in t.gameObject.components) if (c is UILabel) list.Add ((UILabel)c);
			foreach (Transform ch in t.children) AddLabels (ch, list);
		}

		public static void Show ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && go.activeSelf && !go.destroyed)
					foreach (UILabel l in CollectLabels (go))
						if (!string.IsNullOrEmpty (l.text)) Log ("  " + l.transform.Path () + ": " + l.text);
			// The balls drawn on a table, at the screen pixel the main camera shows them (what a player aims at).
			foreach (Renderer r in FindAll<Renderer> ().ToArray ())
				if (r.enabled && r.gameObject.activeInHierarchy && Camera.main != null
					&& r.gameObject.name.StartsWith ("Ball") && r.gameObject.name.Substring (4).All (char.IsDigit) && r.gameObject.name.Length > 4) {
					Vector3 s = Camera.main.WorldToScreenPoint (r.transform.position);
					Log ("  " + r.gameObject.name + " at " + (int)Math.Round (s.x) + " " + (int)Math.Round (s.y));
				}
		}
	}
}
