// Stand-in for iTween (the community tween script): moves and rotations that reach their end
// values over the given time, then call "oncomplete" by name on "onCompleteTarget" (or the
// moved object), as iTween does through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
	class Tween
	{
		public GameObject target;
		public bool rotate;
		public Vector3 from, to;
		public bool[] axes = new bool[3];
		public float start, time;
		public string oncomplete;
		public GameObject completeTarget;
	}

	static readonly List<Tween> tweens = new List<Tween> ();
	static bool hooked;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args) { Add (target, args, false); }

	public static void RotateTo (GameObject target, Vector3 rotation, float time)
	{
		RotateTo (target, Hash ("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));
	}

	public static void RotateTo (GameObject target, Hashtable args) { Add (target, args, true); }

	static void Add (GameObject target, Hashtable args, bool rotate)
	{
		if (!hooked) { hooked = true; Host.EachFrame += Step; }
		tweens.RemoveAll (t => t.target == target && t.rotate == rotate);
		Tween tw = new Tween { target = target, rotate = rotate, start = Time.time };
		tw.from = rotate ? target.transform.localEulerAngles : target.transform.position;
		float[] to = { tw.from.x, tw.from.y, tw.from.z };
		string[] keys = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.ContainsKey (keys[i])) { to[i] = Convert.ToSingle (args[keys[i]]); tw.axes[i] = true; }
		tw.to = new Vector3 (to[0], to[1], to[2]);
		tw.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1f;
		tw.oncomplete = args["oncomplete"] as string;
		tw.completeTarget = args["oncompletetarget"] as GameObject ?? target;
		tweens.Add (tw);
	}

	static void Step ()
	{
		foreach (Tween t in tweens.ToArray ()) {
			float k = t.time <= 0 ? 1f : Math.Min (1f, (Time.time - t.start) / t.time);
			// Interpolates linearly and ignores any easetype, delay or islocal keys, unlike
			// iTween, which eases (easeOutExpo by default) and honours those keys.
			Vector3 v = t.from + (t.to - t.from) * k;
			if (t.rotate) t.target.transform.localEulerAngles = v; else t.target.transform.position = v;
			if (k < 1f) continue;
			tweens.Remove (t);
			if (t.oncomplete != null && t.completeTarget.activeInHierarchy) t.completeTarget.SendMessage (t.oncomplete, null);
		}
	}
}
