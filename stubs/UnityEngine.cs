// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, plus Engine,
// the host's side of the player loop (load a scene the host builds, advance frames). Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Build;	// the host builds the named scene's objects here
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static bool building, inFrame;
		internal static string pending;

		public static void Load(string scene)
		{
			foreach (var o in objects.ToList()) Object.Destroy(o);
			routines.Clear();
			SceneManager.active = new Scene { name = scene, buildIndex = SceneManager.order.IndexOf(scene) };
			building = true;
			Build?.Invoke(scene);
			building = false;
			foreach (var o in objects.ToList()) o.Wake();
		}

		public static void Frame(float dt = 1f / 30f)
		{
			inFrame = true;
			Time.deltaTime = dt;
			Time.time += dt;
			var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live.Where(b => !b.started && b.enabled)) { b.started = true; b.Call("Start"); }
			foreach (var b in live.Where(b => b.started && b.enabled && b.gameObject.activeSelf && !b.destroyed)) b.Call("Update");
			foreach (var r in routines.ToList()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeSelf) routines.Remove(r);
				else if (Time.time + 1e-4f >= r.until) { routines.Remove(r); Resume(r.owner, r.routine); }
			}
			inFrame = false;
			if (pending != null) { var s = pending; pending = null; Load(s); }
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (int n = (int)Math.Round(seconds / dt); n > 0; n--) Frame(dt);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			// Any yielded value other than WaitForSeconds, a nested coroutine included, resumes on
			// the next frame here, whereas Unity waits for a nested coroutine to finish.
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
			routines.Add((owner, routine, Time.time + (wait > 0 ? wait : 1e-3f)));
		}
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Destruction takes effect at once and calls no OnDestroy, whereas Unity delays it until
		/// after the current update loop and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				Engine.objects.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b && this == b;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building) Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Activation only runs Awake on scripts that have not had it; unlike Unity, neither this
		/// nor changing enabled calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		internal void Wake()
		{
			if (!activeSelf) return;
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				b.Call("Awake");
			}
		}

		public void SendMessage(string methodName) => Send(methodName, null, false, true);
		public void SendMessage(string methodName, object value) => Send(methodName, value, true, true);

		// Unity: every MonoBehaviour of the object that has the method gets the call; none is an error;
		// a switched-off object gets nothing
		internal void Send(string methodName, object value, bool hasValue, bool requireReceiver)
		{
			if (!activeSelf) return;
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				received |= b.Call(methodName, value, hasValue);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
		public Vector3 localPosition { get => position; set => position = value; }	// no hierarchy here

		const float Rad = Mathf.Deg2Rad;
		public Vector3 eulerAngles
		{
			get {
				var q = rotation;
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Deg(x), Deg(y), Deg(z));
			}
			set => rotation = System.Numerics.Quaternion.CreateFromYawPitchRoll(value.y * Rad, value.x * Rad, value.z * Rad);
		}
		static float Deg(float r) => (r / Rad + 360f) % 360f;

		public Vector3 up
		{
			get { var v = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitY, rotation); return new Vector3(v.X, v.Y, v.Z); }
		}

		public void RotateAround(Vector3 axis, float angle)
		{
			var a = System.Numerics.Vector3.Normalize(new System.Numerics.Vector3(axis.x, axis.y, axis.z));
			rotation = System.Numerics.Quaternion.Normalize(System.Numerics.Quaternion.CreateFromAxisAngle(a, angle) * rotation);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal bool Call(string methodName, object value = null, bool hasValue = false)
		{
			const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var methods = GetType().GetMethods(All).Where(m => m.Name == methodName).ToList();
			var m = methods.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0))
				?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			object result;
			try {
				result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine) Engine.Resume(this, routine);
			return true;
		}

		public void StartCoroutine(string methodName) => Call(methodName);
		public void StartCoroutine(string methodName, object value) => Call(methodName, value, true);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		internal static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, whereas Unity writes PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	// a text file under Resources; ToString() gives its text
	public class TextAsset : Object
	{
		public string text;
		public override string ToString() => text;
	}

	public class Sprite : Object { }

	public class ResourceRequest
	{
		public Object asset;
	}

	public static class Resources
	{
		// the game's data (src/Assets/Resources) as the build copies it beside the program
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			var file = Directory.Exists(Path.GetDirectoryName(Path.Combine(root, path)))
				? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(root, path)), Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"))
				: null;
			if (file == null) return null;
			// An untyped load of a png gives a Sprite here, whereas Unity gives its main asset, a
			// Texture2D.
			if (file.EndsWith(".png")) return new Sprite { name = Path.GetFileNameWithoutExtension(file) };
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		/// <summary>
		/// The asset is loaded before this returns, whereas Unity loads it in the background.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
		/// <summary>
		/// Does nothing, whereas Unity frees assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(100, 100, 1);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set, whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	// orthographic, one world unit a pixel, a 640x960 screen centred on the camera
	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera's enabled flag is not checked, whereas Unity returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x - 320 + p.x, transform.position.y - 480 + p.y, p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, transform.position.z)) };
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// the ray runs along +z from the camera: the nearest enabled BoxCollider under it is hit
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Box extents ignore the transform's scale and rotation, and other collider types are
			// never hit, whereas Unity counts all of these.
			hit = new RaycastHit {
				collider = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider>())
					.Where(c => c != null && c.enabled
						&& Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2
						&& Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2
						&& c.transform.position.z >= ray.origin.z)
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// the host's fingers set touches
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public enum TouchScreenKeyboardType { Default, NumberPad }

	// the host types into the keyboard last opened (current) and sets done
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		/// <summary>
		/// The keyboard type is ignored.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) => current = new TouchScreenKeyboard { text = text };
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// no Android here: calls are printed
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string field) { Console.WriteLine("Android: " + className + "." + field); return default; }
		public void CallStatic(string method, params object[] args) => Console.WriteLine("Android: " + className + "." + method + "()");
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
