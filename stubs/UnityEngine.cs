// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members the game's
// scripts call, doing their work in the plainest way, with the frame loop the host drives (Engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's side of the player: a new scene, a press of the mouse, one frame.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		static List<(MonoBehaviour b, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void NewScene() {
			objects.Clear();
			invokes.Clear();
			Time.time = 0;
		}

		/// <summary>Presses the mouse at a screen point (pixels, y up) for the next frame.</summary>
		public static void Press(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.down = true;
		}

		/// <summary>Start where not yet started, Update, due Invokes, then OnGUI.</summary>
		public static void Frame() {
			GUI.labels.Clear();
			Each(b => !b.started && (b.started = true), "Start");
			Each(b => b.started, "Update");
			Time.time += Time.deltaTime;
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.b.gameObject.activeInHierarchy) i.b.Call(i.method);
			}
			Each(b => b.started, "OnGUI");
			Input.down = false;
		}

		internal static void Invoke(MonoBehaviour b, string method, float time) => invokes.Add((b, method, Time.time + time));

		/// <summary>Awake for each active behaviour that has not had it.</summary>
		internal static void Wake() => Each(b => !b.awake && (b.awake = true), "Awake");

		static void Each(Func<MonoBehaviour, bool> when, string method) {
			foreach (GameObject g in objects.ToList())
				foreach (MonoBehaviour b in g.parts.OfType<MonoBehaviour>().ToList())
					if (g.activeInHierarchy && when(b)) b.Call(method);
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>Copies a GameObject and its components, named with "(Clone)".</summary>
		public static Object Instantiate(Object original) {
			// Unlike Unity, which copies the whole hierarchy, only this object's own components
			// are copied, shallowly by MemberwiseClone; children are not.
			GameObject o = (GameObject)original, c = new GameObject(o.name + "(Clone)");
			c.parts = o.parts.Select(p => p.Copy(c)).ToList();
			c.transform = c.GetComponent<Transform>();
			c.SetActive(o.activeSelf);
			return c;
		}

		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object {
		internal List<Component> parts = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			parts.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			if (value) Engine.Wake();
		}

		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			parts.Add(c);
			Engine.Wake();
			return c;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy(GameObject g) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			if (c is MonoBehaviour b) b.awake = b.started = false;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

		internal void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.05 s, so 20 frames make a second; in Unity deltaTime follows the real frame
		/// time.
		/// </summary>
		public static float deltaTime = 0.05f;
		internal static float time;
	}

	public static class Input {
		internal static bool down;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button argument is ignored: any button reads as the single press set by
		/// Engine.Press, unlike Unity, which tracks each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 x 800, unlike Unity, where these give the real screen size.
		/// </summary>
		public static int width = 480, height = 800;
	}

	/// <summary>Orthographic, half-height 5 world units, at z = -10, over the whole screen.</summary>
	public class Camera {
		/// <summary>
		/// Always this one fixed camera, unlike Unity, where Camera.main is the scene's camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main = new Camera();
		static float HalfWidth => 5f * Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 v) =>
			new Vector3((v.x + HalfWidth) / (2 * HalfWidth) * Screen.width, (v.y + 5) / 10 * Screen.height, v.z + 10);

		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			new Vector3(p.x / Screen.width * 2 * HalfWidth - HalfWidth, p.y / Screen.height * 10 - 5, p.z - 10);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>A 1 x 1 unit box around a point.</summary>
	public struct Bounds {
		public Vector3 min, max;
		public Bounds(Vector3 c) { min = new Vector3(c.x - 0.5f, c.y - 0.5f, c.z); max = new Vector3(c.x + 0.5f, c.y + 0.5f, c.z); }
	}

	public record struct Color(string name) {
		public static Color white => new Color("white");
		public static Color yellow => new Color("yellow");
		public static Color green => new Color("green");
		public static Color grey => new Color("grey");
		public static Color gray => grey;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Font : Object { }
	public class Material { public Texture mainTexture; }

	public class Renderer : Component { public Material material = new Material(); }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Bounds bounds => new Bounds(transform.position);
	}

	public class Collider2D : Component { }

	public static class Physics2D {
		/// <summary>Active colliders whose 1 x 1 box holds the point, lowest z first.</summary>
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results) {
			int n = 0;
			foreach (Collider2D c in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider2D>())
				.Where(c => c != null).OrderBy(c => c.transform.position.z)) {
				Bounds b = new Bounds(c.transform.position);
				// Every collider counts as a 1 x 1 box around its object, whatever its shape,
				// unlike Unity, which uses the collider's real shape.
				if (n < results.Length && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y) results[n++] = c;
			}
			return n;
		}
	}

	public struct WebCamDevice { }

	public class WebCamTexture : Texture {
		/// <summary>One stand-in camera; a test may set none.</summary>
		public static WebCamDevice[] devices = { new WebCamDevice() };
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter }
	public enum FontStyle { Normal, Bold }

	public class GUIContent {
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public struct GUIStyleState { public Color textColor; }

	public class GUIStyle {
		public Font font;
		public int fontSize = 12;
		public TextAnchor alignment;
		public GUIStyleState normal;
		public FontStyle fontStyle;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { font = other.font; fontSize = other.fontSize; alignment = other.alignment; normal = other.normal; fontStyle = other.fontStyle; }

		/// <summary>
		/// Width is half the font size per character, not measured from the font as Unity does.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * fontSize / 2f, fontSize);
	}

	public class GUISkin { public GUIStyle label = new GUIStyle(); }

	public static class GUI {
		public static GUISkin skin = new GUISkin();
		/// <summary>The labels drawn in this frame's OnGUI, for the host's screen.</summary>
		public static List<(Rect rect, string text, GUIStyle style)> labels = new List<(Rect, string, GUIStyle)>();
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text, new GUIStyle(style)));
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>Kept in a text file of key=value lines, so progress outlives the run.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live in this text file, reread on every call, unlike Unity, which keeps them in a
		/// platform store.
		/// </summary>
		public static string path = "prefs.txt";

		static Dictionary<string, int> Read() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key) => Read().GetValueOrDefault(key);

		public static void SetInt(string key, int value) {
			Dictionary<string, int> d = Read();
			d[key] = value;
			File.WriteAllLines(path, d.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		/// <summary>
		/// Prints the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}
