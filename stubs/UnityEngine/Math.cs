// Stand-in for the Unity engine (UnityEngine): value types and maths the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return "(" + x.ToString ("0.00") + ", " + y.ToString ("0.00") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static float Distance (Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
		}
		public override string ToString () { return "(" + x.ToString ("0.00") + ", " + y.ToString ("0.00") + ", " + z.ToString ("0.00") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 size { get; set; }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded from the RANDOM_SEED environment variable when it is set, so a run can be
		/// repeated; Unity seeds its own generator and reads no such variable. A value that is not
		/// an integer makes int.Parse throw here.
		/// </summary>
		static System.Random rnd = new System.Random (Environment.GetEnvironmentVariable ("RANDOM_SEED") is string s ? int.Parse (s) : Environment.TickCount);
		// Integer form: max is exclusive, as in Unity.
		public static int Range (int min, int max) { return max <= min ? min : rnd.Next (min, max); }
	}
}
