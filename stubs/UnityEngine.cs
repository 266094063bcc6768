// A plain stand-in for the Unity engine, which can't run here: only the members the game's
// scripts call, and a frame loop (Engine) that plays the engine's part for the start and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum RuntimePlatform { Android }
	public enum TextAnchor { MiddleLeft, MiddleCenter }

	/// <summary>
	/// The host's side of the engine: the scene list, the live objects and one frame at a time.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		public static List<string> drawn = new List<string>();
		public static Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static bool quit;
		internal static KeyCode key;
		internal static Vector2? tap;
		internal static Vector2 offset;
		static int pending = -1;

		public static void Reset () {
			objects.Clear();
			behaviours.Clear();
			sceneNames.Clear();
			scenes.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
		}

		/// <summary>A prefab or other asset: an object that is not in the scene.</summary>
		public static GameObject Asset (string name) {
			GameObject g = new GameObject(name);
			objects.Remove(g);
			return g;
		}

		public static void Load (int level) {
			if (!sceneNames.ContainsKey(level))
				throw new ArgumentException("no scene " + level);
			Console.WriteLine("load: " + sceneNames[level]);
			pending = level;
		}

		public static void Frame (float step, KeyCode pressed = KeyCode.None, Vector2? tapped = null) {
			key = pressed;
			tap = tapped;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			drawn.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.started && behaviours.Contains(b)) {
					b.started = true;
					Call(b, "Start");
				}
				if (behaviours.Contains(b))
					Call(b, "Update");
			}
			foreach (string phase in new[] { "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.started && behaviours.Contains(b))
						Call(b, phase);
			key = KeyCode.None;
			tap = null;
			if (pending >= 0) {
				objects.Clear();
				behaviours.Clear();
				Application.loadedLevel = pending;
				pending = -1;
				scenes[Application.loadedLevel]();
			}
		}

		static void Call (MonoBehaviour b, string name) {
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			// This stub's copy gets only the name plus "(Clone)", the position and the rotation,
			// and no components. Unity's Instantiate clones every component and child object.
			GameObject g = (GameObject)original;
			GameObject copy = new GameObject(g.name + "(Clone)");
			copy.transform.position = g.transform.position;
			copy.transform.eulerAngles = g.transform.eulerAngles;
			return copy;
		}

		public static void Destroy (Object obj) {
			// Removal is immediate in this stub, so the object is gone from the current frame's
			// later calls. Unity destroys the object only after the current Update loop.
			GameObject g = (GameObject)obj;
			Engine.objects.Remove(g);
			Engine.behaviours.RemoveAll(b => b.gameObject == g);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.behaviours.Add(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;

		/// <summary>Turns by angle radians about the axis through this transform's position.</summary>
		public void RotateAround (Vector3 axis, float angle) {
			eulerAngles = eulerAngles + axis * (angle * 180 / (float)Math.PI);
		}

		public void LookAt (Transform target) {
			// This stub sets only the yaw and zeroes pitch and roll. Unity's LookAt also tilts up
			// or down toward a target at a different height.
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(0, (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class Light : Component {
		public float intensity;
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AnimationClip : Object { }

	public class Animation : Component {
		public string clip;

		public void CrossFade (string animation) {
			clip = animation;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () {
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return "[" + Mathf.RoundToInt(x) + "," + Mathf.RoundToInt(y) + " " + Mathf.RoundToInt(width) + "x" + Mathf.RoundToInt(height) + "]";
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float MoveTowards (float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		public static int RoundToInt (float f) {
			return (int)Math.Round(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }

		/// <summary>A whole number from min up to but not including max.</summary>
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Time {
		public static float deltaTime, time;
		public static float timeScale = 1;
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return key == Engine.key;
		}

		/// <summary>
		/// This stub returns true in the same frame the key is pressed. Unity's GetKeyUp is true
		/// only in the frame the key is released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) {
			return key == Engine.key;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// These values live only in memory and are lost when the process ends, unlike Unity, which
		/// saves PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt (string key) {
			return prefs.ContainsKey(key) ? (int)prefs[key] : 0;
		}

		public static float GetFloat (string key) {
			return prefs.ContainsKey(key) ? (float)prefs[key] : 0;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static void SetFloat (string key, float value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear();
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel (int index) {
			Engine.Load(index);
		}

		public static void LoadLevel (string name) {
			foreach (KeyValuePair<int, string> scene in Engine.sceneNames)
				if (scene.Value == name)
					Engine.Load(scene.Key);
		}

		public static void OpenURL (string url) {
			Console.WriteLine("url: " + url);
		}

		public static void Quit () {
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width, height, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class GUIStyle {
		public Font font;
		public TextAnchor alignment;
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI {
		public delegate void WindowFunction (int id);
		public static GUISkin skin = new GUISkin();

		static Rect Place (Rect r) {
			return new Rect(r.x + Engine.offset.x, r.y + Engine.offset.y, r.width, r.height);
		}

		public static void DrawTexture (Rect position, Texture image) {
			Engine.drawn.Add("texture " + (image == null ? "(none)" : image.name));
		}

		public static void Label (Rect position, string text) {
			Engine.drawn.Add("label \"" + text + "\"");
		}

		public static void Box (Rect position, string text, GUIStyle style) {
			Engine.drawn.Add("box \"" + text + "\"");
		}

		/// <summary>True when this frame's tap lies inside the button, which uses the tap up.</summary>
		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect r = Place(position);
			Engine.drawn.Add("button \"" + text + "\" " + r);
			Vector2? t = Engine.tap;
			if (t == null || t.Value.x < r.x || t.Value.y < r.y || t.Value.x > r.x + r.width || t.Value.y > r.y + r.height)
				return false;
			Engine.tap = null;
			return true;
		}

		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
			Engine.offset = new Vector2(clientRect.x, clientRect.y);
			func(id);
			Engine.offset = new Vector2(0, 0);
			return clientRect;
		}
	}
}
