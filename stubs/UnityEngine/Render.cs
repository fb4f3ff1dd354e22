// Stand-in for the Unity engine (UnityEngine): cameras, colliders, renderers, art and sound.
// Headless: art and sound are blank placeholders that keep the values the scripts give them.
using System;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic }
	public enum TextureFormat { DXT1 }

	// An orthographic camera over the screen (Screen.width x Screen.height pixels).
	public class Camera : Behaviour
	{
		static Camera current;

		// The scene's main camera: the first camera a script was given, else the one the host
		// makes when the scene loads (Host.CameraSize / Host.CameraPosition frame it).
		public static Camera main
		{
			get { return current; }
			internal set { current = value; }
		}

		internal static bool HasMain { get { return current != null && !current.gameObject.destroyed; } }
		public float orthographicSize { get; set; } = 3.83f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Rect rect { get; set; } = new Rect (0, 0, 1, 1);

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = new Color (1, 1, 1, 1);
		public Sprite sprite { get; set; }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;
		public void SetVertexCount (int count) { Array.Resize (ref positions, count); }
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
		public void SetWidth (float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TextMesh : Component
	{
		string _text;
		// Printed as it changes, as a UILabel's text is.
		public string text
		{
			get { return _text; }
			set
			{
				if (value == _text) return;
				_text = value;
				if (gameObject != null && gameObject.activeInHierarchy && !string.IsNullOrEmpty (value)) Host.Log ("[label] " + transform.Path () + ": " + value);
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public byte[] data;
		public Texture2D () { }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "sprite" : texture.name };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastClip { get; private set; }
		// Music that starts or stops is heard: printed.
		public void Play () { if (!isPlaying) Host.Log ("[audio] " + transform.Path () + " plays"); isPlaying = true; }
		public void Stop () { if (isPlaying) Host.Log ("[audio] " + transform.Path () + " stops"); isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { lastClip = clip; }
	}
}
