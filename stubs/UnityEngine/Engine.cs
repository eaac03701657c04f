// Stand-in for the Unity engine (not Unity itself): the host side that Unity's player does, the frame
// loop, scenes, time, input, physics, PlayerPrefs and the other static services the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host calls: scenes, frames and input.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool loading, inFrame;
		internal static string nextLevel;
		public static bool quit;
		internal static int frameCount;

		internal class Pending { public MonoBehaviour owner; public string method; public double at; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

		/// <summary>Starts afresh: no scene, time 0, the same random seed, PlayerPrefs from the given file.</summary>
		public static void Boot(string prefsPath)
		{
			Unload();
			quit = false;
			nextLevel = null;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			Random.state = new System.Random(1);
			PlayerPrefs.Load(prefsPath);
		}

		public static void Frame()
		{
			inFrame = true;
			// A fixed thirtieth of a second times timeScale, whatever real time has passed. Unity
			// measures each frame's actual duration.
			Time.deltaTime = FrameTime * Time.timeScale;
			Starts();
			if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
			Message("Update");
			Starts();
			foreach (Pending i in invokes.ToArray())
			{
				if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.rate < 0) invokes.Remove(i); else i.at += i.rate;
					i.owner.Call(i.method, null);
				}
			}
			foreach (Routine r in routines.ToArray())
				if (r.frame < frameCount && Time.time >= r.until && routines.Remove(r)) Resume(r);
			foreach (Component c in components.ToArray()) if (c.live) c.Tick(FrameTime);
			List<Camera> cameras = Camera.All();
			foreach (Renderer r in components.OfType<Renderer>().ToArray())
			{
				bool seen = r.live && r.enabled && cameras.Exists(c => c.Sees(r.transform.position));
				if (r.seen && !seen && r.live) r.gameObject.Send("OnBecameInvisible", null);
				r.seen = seen;
			}
			GUI.labels.Clear();
			Message("OnGUI");
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			Time.Advance();
			Input.EndFrame();
			frameCount++;
			inFrame = false;
			if (quit) Unload();
			else if (nextLevel != null) Load();
		}

		/// <summary>Sends a per-frame message to every started, active and enabled script.</summary>
		static void Message(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.live && b.enabled) b.Call(name, null);
		}

		static void Starts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.started && b.live && b.enabled) { b.started = any = true; b.Call("Start", null); }
			}
		}

		internal static void Resume(Routine r)
		{
			if (!r.owner.live || !r.body.MoveNext()) return;
			r.frame = frameCount;
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		internal static void Load()
		{
			string name = nextLevel;
			nextLevel = null;
			Unload();
			Time.timeSinceLevelLoad = 0;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (GameObject g in objects.ToArray()) if (g.active && !g.awake) g.Enable();
		}

		static void Unload()
		{
			foreach (GameObject g in objects.ToArray()) if (g.live) g.Disable();
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
			touching.Clear();
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.live) g.Disable();
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				g.transform.parent = null;
				foreach (Component c in g.components) Forget(c);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c.live) c.Deactivate();
				c.gameObject.components.Remove(c);
				Forget(c);
			}
			o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			if (c is MonoBehaviour b) { behaviours.Remove(b); invokes.RemoveAll(i => i.owner == b); routines.RemoveAll(r => r.owner == b); }
		}

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = (GameObject)src.Copy();
			g.components = new List<Component>();
			g.awake = g.prefab = false;
			objects.Add(g);
			map[src] = g;
			foreach (Component c in src.components)
			{
				Component copy = c.Clone();
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform t in src.transform.children)
			{
				Transform copy = CloneTree(t.gameObject, map).transform;
				copy.parent = g.transform;
				copy.localPosition = t.localPosition;
			}
			return g;
		}

		/// <summary>Points a cloned script's references to objects inside the original at their clones.</summary>
		internal static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object r && map.TryGetValue(r, out Object c)) f.SetValue(o, c);
					else if (v is Array a)
					{
						a = (Array)a.Clone();
						for (int i = 0; i != a.Length; i++)
							if (a.GetValue(i) is Object e && map.TryGetValue(e, out Object ce)) a.SetValue(ce, i);
						f.SetValue(o, a);
					}
				}
		}

		/// <summary>The components of that type on active objects of the running scene.</summary>
		public static List<T> Live<T>() where T : Component { return components.OfType<T>().Where(c => c.live).ToList(); }

		/// <summary>The pointer's state for the next frame, in screen pixels.</summary>
		public static void Pointer(float x, float y, bool held)
		{
			Vector3 p = new Vector3(x, y, 0);
			Input.delta = p - Input.mousePosition;
			Input.mousePosition = p;
			Input.down = held && !Input.held;
			Input.up = !held && Input.held;
			Input.held = held;
		}

		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

		internal static void Collide(List<Collider> all)
		{
			var now = new HashSet<(Collider, Collider)>();
			bool[] moving = all.Select(c => c.rigidbody != null).ToArray();
			for (int i = 0; i != all.Count; i++)
				if (moving[i])
					for (int j = 0; j != all.Count; j++)
						if (j != i && !(moving[j] && j < i) && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach (var (a, b) in now)
				if (!before.Contains((a, b)) && !before.Contains((b, a)))
				{
					a.gameObject.Send("OnTriggerEnter", b);
					b.gameObject.Send("OnTriggerEnter", a);
				}
		}
	}

	public static class Time
	{
		static double now, sinceLoad;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		public static float deltaTime = Engine.FrameTime;
		public static float timeScale = 1;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } internal set { sinceLoad = value; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		internal static void Advance() { now += deltaTime; sinceLoad += deltaTime; }
		internal static void Reset() { now = sinceLoad = 0; timeScale = 1; deltaTime = Engine.FrameTime; }
	}

	public enum KeyCode { None, Escape }

	public struct Touch { }

	/// <summary>Fed by the host through Engine.Pointer and Engine.KeyUp; no touches.</summary>
	public static class Input
	{
		internal static bool down, up, held;
		internal static Vector3 delta;
		internal static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get { return false; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static float GetAxis(string axis) { return axis == "Mouse X" ? delta.x : axis == "Mouse Y" ? delta.y : 0; }
		internal static void EndFrame() { down = up = false; delta = Vector3.zero; keysUp.Clear(); }
		internal static void Reset() { EndFrame(); held = false; mousePosition = Vector3.zero; }
	}

	public static class Application
	{
		/// <summary>Unloads the scene and builds the named one from the builder that the host registered.</summary>
		public static void LoadLevel(string name)
		{
			Engine.nextLevel = name;
			if (!Engine.inFrame) Engine.Load();
		}

		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480. Unity reports the real window or device size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Always false here, even where Unity would report support.
		/// </summary>
		public static bool supportsImageEffects { get { return false; } }
	}

	/// <summary>Non-kinematic rigidbodies move under gravity in small steps; overlapping colliders get OnTriggerEnter once.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const int Steps = 10;

		internal static void Step(float dt)
		{
			var bodies = Engine.components.OfType<Rigidbody>().Where(r => r.live).ToList();
			if (bodies.Count == 0) return;
			for (int s = 0; s != Steps; s++)
			{
				float h = dt / Steps;
				foreach (Rigidbody r in bodies)
					if (!r.isKinematic && r.live)
					{
						// Bodies only fall and pass through each other; overlaps merely raise
						// OnTriggerEnter. Unity also resolves contacts between non-trigger
						// colliders.
						r.velocity += gravity * h;
						r.transform.position += r.velocity * h;
					}
				Engine.Collide(Engine.components.OfType<Collider>().Where(c => c.live && c.enabled).ToList());
			}
		}
	}

	/// <summary>Ints and strings in one plain file, one "key\tkind\tvalue" line each, written when changed.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3) values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
			}
		}

		static void Write()
		{
			File.WriteAllLines(path, values.Select(v => v.Key + (v.Value is int ? "\ti\t" : "\ts\t") + v.Value));
		}

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each change is written to the file at once. Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Write(); }
		public static void SetString(string key, string value) { values[key] = value; Write(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Write(); }
	}

	/// <summary>Records labels for the host's screen print.</summary>
	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();
		/// <summary>
		/// Only the text is kept; the position is ignored and nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text) { labels.Add(text); }
	}

	/// <summary>Starts from a fixed seed, so a run with the same input repeats.</summary>
	public static class Random
	{
		internal static System.Random state = new System.Random(1);
		public static float value { get { return (float)state.NextDouble(); } }
		/// <summary>
		/// The max is never returned here, whereas Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
