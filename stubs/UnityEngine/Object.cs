// Stand-in for the Unity engine (UnityEngine): objects, components and the MonoBehaviour life
// cycle, run headless by UnityEngine.Host. Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t)
		{
			if (obj == null) return;
			if (t <= 0f) Host.DestroyNow (obj);
			else Host.After (t, () => Host.DestroyNow (obj));
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject go = original as GameObject;
			if (go == null) throw new NotSupportedException ("Instantiate of " + typeof(T).Name);
			return go.Clone (go.transform.parent) as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool destroyed;
		internal bool cloning;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			transform = new Transform ();
			Attach (transform);
			Host.Register (this);
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf || t.gameObject.destroyed) return false;
				return true;
			}
		}

		public static GameObject Find (string name)
		{
			return Host.FindObject (name);
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value) return;
			bool before = activeInHierarchy;
			activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Host.ActiveChanged (this, after);
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			if (typeof(T).IsAbstract || typeof(T).IsInterface) return null;
			// The unwritten scene would have held it: give the object one on first use.
			return AddComponent (typeof(T)) as T;
		}

		internal Component FindComponent (Type t)
		{
			foreach (Component c in components)
				if (t.IsInstanceOfType (c)) return c;
			return null;
		}

		public T AddComponent<T> () where T : Component
		{
			return AddComponent (typeof(T)) as T;
		}

		public Component AddComponent (Type t)
		{
			Component c = (Component)Activator.CreateInstance (t);
			Attach (c);
			Host.ComponentAdded (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		// Calls the named method on every component of this object that has it (Unity's SendMessage).
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				Host.CallByName (c, methodName, value == null ? new object[0] : new object[] { value });
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (name + "(Clone)", activeSelf);
			copy.cloning = true;
			copy.transform.CopyFrom (transform);
			copy.transform.parent = parent;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = c.CloneFor (copy);
				copy.Attach (cc);
			}
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Clone (copy.transform);
			copy.cloning = false;
			foreach (Component c in copy.components)
				Host.ComponentAdded (c);
			return copy;
		}

		public override string ToString () { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }

		internal virtual Component CloneFor (GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Host.EnabledChanged (this);
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal MonoBehaviour owner;
		internal string methodName;
		internal float waitUntil;
		internal WWW waitWww;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<Host.Timer> invokes = new List<Host.Timer> ();

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = Host.FindMethod (GetType (), methodName, 0);
			if (m == null) throw new MissingMethodException (GetType ().Name, methodName);
			// A method that is no coroutine just runs, as a void method started by name does.
			IEnumerator routine = m.Invoke (this, null) as IEnumerator;
			return routine == null ? null : Host.StartCoroutine (this, routine, methodName);
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.methodName == methodName) { c.done = true; coroutines.Remove (c); }
		}

		public void StopCoroutine (IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.stack.Count > 0 && c.stack.ToArray ()[c.stack.Count - 1] == routine) { c.done = true; coroutines.Remove (c); }
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear ();
		}

		public void Invoke (string methodName, float time)
		{
			invokes.Add (Host.Schedule (this, methodName, time, -1f));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (Host.Schedule (this, methodName, time, repeatRate));
		}

		public void CancelInvoke ()
		{
			foreach (Host.Timer t in invokes) t.cancelled = true;
			invokes.Clear ();
		}

		internal override Component CloneFor (GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneFor (owner);
			Host.ResetBehaviour (c);
			return c;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value) return;
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove (this);
				_parent = value;
				if (_parent != null) _parent.children.Add (this);
				position = world;
			}
		}

		// Positions compose by translation only: the scripts move panels about, they never nest rotations.
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform Find (string n)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == n && !c.gameObject.destroyed) return c;
			// The unwritten scene would have held that child: make it on first use.
			GameObject go = new GameObject (n, true);
			go.transform.parent = this;
			return go.transform;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			localEulerAngles = new Vector3 (localEulerAngles.x + xAngle, localEulerAngles.y + yAngle, localEulerAngles.z + zAngle);
		}

		internal void CopyFrom (Transform t)
		{
			localPosition = t.localPosition;
			localScale = t.localScale;
			localEulerAngles = t.localEulerAngles;
		}

		internal string Path ()
		{
			return _parent == null ? gameObject.name : _parent.Path () + "/" + gameObject.name;
		}
	}
}
