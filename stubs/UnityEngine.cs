// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// and the example call. It renders nothing, plays no sound (a played clip prints its name) and
// has no physics but a ray against boxes. Host holds the few host-side calls that are the
// stand-in's own: load, step, press at a screen point, quit, unload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		internal static bool loaded;
		internal static int frame;

		// Awake, then OnEnable, on each component of an active object made so far.
		public static void Load()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components.ToArray())
						Enable(c);
		}

		// One frame of 0.02 s.
		public static void Step()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b && b.enabled && b.awoken)
							live.Add(b);
			foreach (MonoBehaviour b in live)
				if (!b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate and Update run once each per frame here; Unity may run FixedUpdate
			// several times, or not at all, in a frame.
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in live)
					Call(b, method);
			float now = Time.time + 0.0001f;
			List<KeyValuePair<float, Action>> due = timers.FindAll(t => t.Key <= now);
			timers.RemoveAll(t => t.Key <= now);
			due.Sort((a, b) => a.Key.CompareTo(b.Key));
			foreach (KeyValuePair<float, Action> t in due)
				t.Value();
			foreach (MonoBehaviour b in live)
				Call(b, "OnGUI");
			frame++;
		}

		// A mouse press at a screen point for one frame.
		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.pressed = true;
			Step();
			Input.pressed = false;
		}

		public static void Quit()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components.ToArray())
						if (c.awoken)
							Call(c, "OnApplicationQuit");
		}

		// OnDisable on what is active, then every object and timer is forgotten.
		public static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components.ToArray())
						Disable(c);
			objects.Clear();
			timers.Clear();
			loaded = false;
			frame = 0;
		}

		internal static void Enable(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (!(c is Behaviour b) || b.enabled)
				Call(c, "OnEnable");
		}

		internal static void Disable(Component c)
		{
			if (c.awoken && (!(c is Behaviour b) || b.enabled))
				Call(c, "OnDisable");
		}

		internal static void At(float delay, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				At(routine.Current is WaitForSeconds w ? w.seconds : 0f, () => Resume(routine));
		}

		// Lifecycle methods are private in the scripts, so they are called by name, as Unity does.
		internal static void Call(Component c, string method, object arg = null)
		{
			if (!(c is MonoBehaviour))
				return;
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only null is false here; Unity's test is also false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.objects)
				if (go.activeSelf)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		/// <summary>
		/// Does nothing here; Unity keeps the object when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static void Destroy(Object obj, float t = 0f)
		{
			// Removal waits for the timers of a Step and calls no OnDisable or OnDestroy, which
			// Unity calls; a removed object's components stay in its list.
			Host.At(t, () =>
			{
				if (obj is Component c)
					c.gameObject.components.Remove(c);
				else
					Host.objects.Remove(obj as GameObject);
			});
		}

		public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.activeSelf = original.activeSelf;
			clone.components.Clear();
			foreach (Component c in original.components)
			{
				// A shallow copy: a list or array field is shared with the original, while Unity
				// copies serialized fields into the clone.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				copy.awoken = copy.started = false;
				clone.components.Add(copy);
				if (copy is Transform t)
					clone.transform = t;
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (Host.loaded && clone.activeSelf)
				foreach (Component c in clone.components.ToArray())
					Host.Enable(c);
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (Host.loaded)
				foreach (Component c in components.ToArray())
					if (value)
						Host.Enable(c);
					else
						Host.Disable(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Host.loaded && activeSelf)
				Host.Enable(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		/// <summary>
		/// A method that no component has is skipped silently; Unity's SendMessage, by default,
		/// logs an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Host.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Turns about the object's own axes; turns add up.
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.At(time, () => Host.Call(this, methodName));
		}

		// Runs to the first yield now; WaitForSeconds resumes it that much later, anything else
		// the next frame.
		public void StartCoroutine(IEnumerator routine) { Host.Resume(routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		/// <summary>
		/// Any index but 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360), c = (float)Math.Cos(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, c);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public bool IntersectRay(Ray ray) { float distance; return IntersectRay(ray, out distance); }

		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] / 2, max = center[i] + size[i] / 2, o = ray.origin[i], d = ray.direction[i];
				if (d == 0)
				{
					if (o < min || o > max)
						return false;
					continue;
				}
				float t1 = (min - o) / d, t2 = (max - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public static class Physics
	{
		// The nearest box of an active collider along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			float best = float.PositiveInfinity, distance;
			foreach (GameObject go in Host.objects)
				if (go.activeSelf && go.GetComponent<Collider>() is Collider c && c.bounds.IntersectRay(ray, out distance) && distance < best)
					best = distance;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * best };
			return best < float.PositiveInfinity;
		}
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	// Axis-aligned: the transform's rotation is not applied.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 p = transform.position, s = transform.localScale;
				return new Bounds(new Vector3(p.x + center.x * s.x, p.y + center.y * s.y, p.z + center.z * s.z),
					new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
			}
		}
	}

	// A plain orthographic camera, one world unit a screen pixel, looking along +z.
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		/// <summary>
		/// The first Camera on an active object, in creation order, with its tag and enabled flag
		/// ignored; Unity's returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType(typeof(Camera)) as Camera; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x + c.x - Screen.width / 2f, p.y + c.y - Screen.height / 2f, p.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
	}

	public static class Screen
	{
		/// <summary>
		/// Writable here, so Program can set them; Unity's are read-only.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool pressed;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		/// <summary>
		/// Only button 0 can read as pressed here; Unity reports the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
	}

	public static class Time
	{
		public static float time { get { return Host.frame * deltaTime; } }
		/// <summary>
		/// Fixed at 0.02 s, so Time.time is the frame count times 0.02; Unity's deltaTime follows
		/// the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		static string path = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

		// A folder made on first use; the host may set it.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(path); return path; }
			set { path = value; }
		}
	}

	// Kept in memory only: it never writes a file.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length;
		// A placeholder clip: a name and a length.
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// The speaker's stand-in: playing prints the clip's name.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { PlayClipAtPoint(clip, transform.position); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Sound: " + clip.name); }
	}

	// Draws nothing: the renderer's stand-in.
	public static class GUI
	{
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	// Declared for ScoreManager's using; the game uses none of its types. An empty namespace
	// isn't kept in the assembly, so it holds one internal placeholder.
	class Placeholder { }
}
