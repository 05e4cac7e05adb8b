// A plain stand-in for the Unity engine, written from what the game's scripts call: the frame loop
// and time, invokes and coroutines, scenes, Resources, PlayerPrefs, input and Random. Not Unity's own
// code. Engine and the members marked "host" are what the example (the host program) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Frame = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		public static readonly List<Exception> errors = new List<Exception>();
		static (string name, Action build)[] scenes;
		internal static bool building;
		internal static double time;
		internal static int pending = -1;

		internal class Timer { public MonoBehaviour owner; public string method; public double due; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double resume; }

		public static string SceneName { get { return scenes[Application.loadedLevel].name; } }
		public static List<GameObject> ActiveObjects { get { return objects.Where(g => g.activeInHierarchy).ToList(); } }

		// host: registers the scenes by build index, clears what a previous run left, loads scene 0.
		public static void Start(params (string name, Action build)[] list)
		{
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList())
				Object.Destroy(g);
			invokes.Clear();
			routines.Clear();
			errors.Clear();
			Physics2D.contacts.Clear();
			Input.held.Clear();
			time = 0;
			Time.timeScale = 1;
			pending = -1;
			scenes = list;
			Load(0);
		}

		// host: marks an object built in code as an asset (prefab): out of the scene, sent no message.
		public static GameObject Prefab(GameObject go)
		{
			foreach (var g in go.Tree())
			{
				g.asset = true;
				objects.Remove(g);
			}
			return go;
		}

		internal static int IndexOf(string name)
		{
			return Array.FindIndex(scenes, s => s.name == name);
		}

		static void Load(int index)
		{
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
				Object.Destroy(g);
			Application.loadedLevel = index;
			int first = objects.Count;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
				Wake(g);
		}

		internal static void Wake(GameObject go)
		{
			foreach (var g in go.Tree().ToList())
				foreach (var c in g.components.ToList())
					Wake(c);
		}

		// Awake once and OnEnable for what is active; a scene being built is woken once it is whole.
		internal static void Wake(Component c)
		{
			if (building || c.destroyed || !c.gameObject.activeInHierarchy)
				return;
			if (!c.awake)
			{
				c.awake = true;
				c.Send("Awake");
			}
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
				b.Switch(true);
		}

		internal static void Forget(Component c)
		{
			invokes.RemoveAll(t => t.owner == c);
			routines.RemoveAll(r => r.owner == c);
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		internal static List<T> Live<T>() where T : Component
		{
			return ActiveObjects.SelectMany(g => g.components.OfType<T>()).Where(Live).ToList();
		}

		internal static void Resume(Routine r)
		{
			bool more;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { errors.Add(e); Console.Error.WriteLine(e.GetType().Name + " in a coroutine: " + e.Message); more = false; }
			if (!more)
				routines.Remove(r);
			else
				r.resume = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		}

		// host: one frame of 1/60 s of game time, scaled by Time.timeScale.
		public static void Step()
		{
			Time.deltaTime = Frame * Time.timeScale;
			time += Time.deltaTime;
			StartNew();
			if (Time.deltaTime > 0)
				Physics2D.Simulate();
			foreach (var c in Live<MonoBehaviour>())
				if (c.started && Live(c))
					c.Send("Update");
			foreach (var t in invokes.ToList())
				if (time >= t.due && invokes.Contains(t))
				{
					t.due = Math.Max(t.due + t.rate, time + 1e-9);
					t.owner.Send(t.method);
				}
			foreach (var r in routines.ToList())
				if (time >= r.resume && routines.Contains(r))
					Resume(r);
			foreach (var a in Live<Animator>())
				a.Advance(Time.deltaTime);
			Input.down.Clear();
			if (pending >= 0)
			{
				int index = pending;
				pending = -1;
				Load(index);
				StartNew();
			}
		}

		// Start, before a component's first Update and before a loaded scene is first seen.
		static void StartNew()
		{
			foreach (var c in Live<MonoBehaviour>())
				if (!c.started && Live(c))
				{
					c.started = true;
					c.Send("Start");
				}
		}

		// host: lets the game run for this many seconds of frames.
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
				Step();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { Engine.pending = Engine.IndexOf(name); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out var asset) ? asset : null;
		}

		// host: registers an asset under its Resources path.
		public static void Add(string path, Object asset) { assets[path] = asset; }
	}

	// Ints in a plain text file, "key value" a line, read at first use and written on each change.
	public static class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		// host: the file to use; read again at the next use.
		public static string file
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out var v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + " " + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.WriteAllLines(path, new string[0]);
		}
	}

	public enum KeyCode { A = 97, D = 100 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// host: a key goes down (GetKeyDown for the next frame) and is held until Release.
		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { held.Remove(key); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int RandomRange(int min, int max) { return min < max ? random.Next(min, max) : min; }
		public static void InitState(int seed) { random = new System.Random(seed); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
