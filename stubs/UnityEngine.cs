// Stand-in for the Unity engine, written from the game's scripts' calls: not Unity and no part of it.
// It runs the scripts' frame loop, scenes, input and saved values; physics, rendering and UI are not
// rebuilt, so their components only hold the values that the scripts and the host give them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// This is true for any non-null reference; in Unity a destroyed object also counts as
		/// false and as equal to null.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !ReferenceEquals (a, b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		/// <summary>A new object belongs to the scene that is being built or is loaded.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public IEnumerable<Component> all { get { return components; } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		/// <summary>
		/// Runs the routine to its first yield at once, as Unity does, but returns nothing where
		/// Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add (r);
			Engine.Step (r);
		}
	}

	/// <summary>No hierarchy of positions: a local rotation is the world one; parent only hides children.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler (0, 0, 0);
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler (x, y, z); }
		public Vector3 InverseTransformDirection (Vector3 v) { return new Quaternion (N.Quaternion.Inverse (rotation.n)) * v; }
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			float flat = (float)Math.Sqrt (d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler ((float)(Math.Atan2 (-d.y, flat) / Mathf.Deg), (float)(Math.Atan2 (d.x, d.z) / Mathf.Deg), 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }
		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return n.Length (); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3 (); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	/// <summary>Euler angles in degrees, applied about z, then x, then y; forward is +z.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		internal Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		internal N.Quaternion n { get { return new N.Quaternion (x, y, z, w); } }
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg, x * Mathf.Deg, z * Mathf.Deg)); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return new Quaternion (N.Quaternion.Slerp (a.n, b.n, Mathf.Clamp01 (t))); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.n * b.n); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { N.Vector3 r = N.Vector3.Transform (v.n, q.n); return new Vector3 (r.X, r.Y, r.Z); }
		public Vector3 eulerAngles
		{
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
				return new Vector3 (Angle (Math.Asin (Math.Clamp (-f.y, -1, 1))), Angle (Math.Atan2 (f.x, f.z)), Angle (Math.Atan2 (r.y, u.y)));
			}
		}
		static float Angle (double radians) { return Mathf.Repeat ((float)(radians / Mathf.Deg), 360); }
		public override string ToString () { return eulerAngles.ToString (); }
	}

	public static class Mathf
	{
		internal const float Deg = (float)(Math.PI / 180);
		internal static float Clamp01 (float t) { return Math.Clamp (t, 0, 1); }
		internal static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = Repeat (b - a, 360);
			return a + (delta > 180 ? delta - 360 : delta) * Clamp01 (t);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only these keys exist, unlike Unity's KeyCode with every key, so parsing any other name
	/// throws.
	/// </summary>
	public enum KeyCode { None, Escape, Space, R, E, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		/// <summary>
		/// Reads the name as a KeyCode member, ignoring case; Unity uses its own key names, such as
		/// "up" for the up arrow.
		/// </summary>
		public static bool GetKeyDown (string name) { return GetKeyDown (Enum.Parse<KeyCode> (name, true)); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
		/// <summary>
		/// Jumps straight to −1, 0 or 1 from the arrow keys and reads any name other than
		/// "Horizontal" as vertical; Unity's axes come from the Input Manager, ease toward their
		/// value and also use other keys.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			KeyCode less = axisName == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow;
			KeyCode more = axisName == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
			return (GetKey (more) ? 1 : 0) - (GetKey (less) ? 1 : 0);
		}
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static string GetString (string key) { return values.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application
	{
		/// <summary>The game's identifier, as a build's player settings give it.</summary>
		public static string identifier;
		public static int loadedLevel { get { return SceneManager.loaded; } }
		public static void LoadLevel (int index) { SceneManager.pending = index; }
		public static void LoadLevel (string name) { LoadLevel (SceneManager.buildList.FindIndex (s => s.Key == name)); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			LoadLevel (name);
			return SceneManager.operation = new AsyncOperation ();
		}
		/// <summary>
		/// Only sets the flag that ends the host's command loop; Unity closes the player.
		/// </summary>
		public static void Quit ()
		{
			Engine.Print ("the game quits");
			Engine.quit = true;
		}
		public static void OpenURL (string url) { Engine.Print ("open URL " + url); }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print ("log: " + message); }
	}

	public static class Resources
	{
		/// <summary>Finds a file of the game's Resources folder by its name without extension.</summary>
		public static Object Load (string path)
		{
			// Looks on disk in a Resources folder beside the program and returns a Texture2D
			// whatever the file is; Unity loads assets built into the player and returns the
			// asset's own type.
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources");
			bool found = Directory.Exists (dir) && Directory.GetFiles (dir, path + ".*").Length > 0;
			return found ? new Texture2D { name = path } : null;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component { }

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
		/// <summary>What the wheel stands on, as the host puts it; null in the air.</summary>
		public Collider ground;
		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit { collider = ground };
			return ground != null;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// The getter copies only the array and shares the Material objects; Unity's materials
		/// getter also gives the renderer new instances of its materials.
		/// </summary>
		Material[] shared = new Material[0];
		/// <summary>Hands out a copy: a change counts only once the array is set back.</summary>
		public Material[] materials { get { return (Material[])shared.Clone (); } set { shared = (Material[])value.Clone (); } }
	}

	public class Material : Object { }

	public class Texture2D : Object { }

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public static Terrain activeTerrain { get { return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Terrain> ()).FirstOrDefault (t => t != null); } }
	}

	public class TerrainData
	{
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
	}

	public class SplatPrototype
	{
		public Texture2D texture;
	}

	public class AudioSource : Behaviour { }

	public class Canvas : Behaviour { }

	/// <summary>
	/// The host's side of the stand-in: the loaded scene's objects, the frame loop, the keys and the
	/// triggers that the host feeds in, and the lines that the engine prints.
	/// </summary>
	public static class Engine
	{
		public const float fixedDeltaTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static readonly List<Routine> routines = new List<Routine> ();
		static float fixedTime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait, waited;
		}

		internal static void Print (string line) { Console.WriteLine (line); }

		public static void Reset ()
		{
			PlayerPrefs.DeleteAll ();
			Input.held.Clear ();
			Input.down.Clear ();
			Input.up.Clear ();
			Time.timeScale = 1;
			fixedTime = 0;
			quit = false;
			StartApp.StartAppWrapper.ready = false;
		}

		public static void Press (KeyCode key)
		{
			Input.held.Add (key);
			Input.down.Add (key);
		}

		public static void Release (KeyCode key)
		{
			Input.held.Remove (key);
			Input.up.Add (key);
		}

		/// <summary>The collider other enters or leaves the trigger of target.</summary>
		public static void Trigger (GameObject target, Collider other, bool enter)
		{
			// Only target's enabled behaviours get the call; Unity sends trigger messages to the
			// scripts of both objects, disabled ones included.
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToArray ())
				if (b.enabled && target.activeInHierarchy)
					Call (b, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
		}

		/// <summary>Awakes the behaviours of active objects that have not woken yet.</summary>
		internal static void Awake () { Each (b => !b.awoken, b => { b.awoken = true; Call (b, "Awake"); }); }

		public static void Frame (float seconds)
		{
			Awake ();
			Each (b => !b.started, b => { b.started = true; Call (b, "Start"); });
			fixedTime += seconds * Time.timeScale;
			Time.deltaTime = fixedDeltaTime;
			for (; fixedTime > fixedDeltaTime * 0.999f; fixedTime -= fixedDeltaTime) {
				Each (b => b.started, b => Call (b, "FixedUpdate"));
				foreach (GameObject o in objects.ToArray ())
					if (o.GetComponent<Rigidbody> () is Rigidbody body)
						o.transform.position += body.velocity * fixedDeltaTime;
			}
			Time.deltaTime = seconds * Time.timeScale;
			Each (b => b.started, b => Call (b, "Update"));
			foreach (Routine r in routines.ToArray ()) {
				// A routine whose owner is hidden just waits and resumes once the owner is visible
				// again; Unity stops every coroutine of an object when it is deactivated.
				if (!routines.Contains (r) || !r.owner.gameObject.activeInHierarchy)
					continue;
				r.waited += Time.deltaTime;
				if (r.waited >= r.wait)
					Step (r);
			}
			Each (b => b.started, b => Call (b, "LateUpdate"));
			Input.down.Clear ();
			Input.up.Clear ();
			if (SceneManager.pending >= 0)
				SceneManager.LoadScene (SceneManager.pending);
		}

		internal static void Step (Routine r)
		{
			if (!r.steps.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			// Only WaitForSeconds delays, in scaled time; any other yielded value, such as a
			// nested IEnumerator or an AsyncOperation, waits one frame, where Unity waits for it
			// to finish.
			r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			r.waited = 0;
		}

		static void Each (Func<MonoBehaviour, bool> due, Action<MonoBehaviour> act)
		{
			List<GameObject> scene = objects;
			foreach (GameObject o in scene.ToArray ())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (objects == scene && o.activeInHierarchy && b.enabled && due (b))
						act (b);
		}

		static void Call (MonoBehaviour b, string name, params object[] args)
		{
			if (!methods.TryGetValue ((b.GetType (), name), out MethodInfo m))
				methods[(b.GetType (), name)] = m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
