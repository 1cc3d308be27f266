// A stand-in for the Unity engine, not the engine: the frame loop that runs the scripts, scene
// loading, time, input and saved preferences. The host registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 64;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int? pendingLevel;
		static int frame;

		class Timer { public MonoBehaviour owner; public string method; public float due, rate; }
		class Routine { public MonoBehaviour owner; public string method; public IEnumerator body; public float resumeAt; public int frame; public bool stopped; }

		/// <summary>Registers a scene by build index and name, with the method that builds it.</summary>
		public static void AddScene(int index, string name, Action build)
		{
			sceneNames[index] = name;
			sceneBuilders[index] = build;
		}

		/// <summary>Every live object in the scene and kept across loads, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
			objects.Remove(prefab);
			return prefab;
		}

		/// <summary>Forgets every object, timer, input and preference: a new start of the game.</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			timers.Clear();
			routines.Clear();
			pendingLevel = null;
			frame = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear(true);
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Loads a scene at once: every object not kept goes, then the scene is built and awoken.</summary>
		public static void Load(int index)
		{
			foreach (GameObject obj in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Remove(obj);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			int first = objects.Count;
			sceneBuilders[index]();
			Awake(objects.Skip(first).ToList());
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Ceiling(seconds / FrameTime)); i++) Step();
		}

		/// <summary>
		/// One frame: Start for each behaviour that has not started, then FixedUpdate and Update, then
		/// the due Invokes and coroutines; the frame's input ends and a requested level loads.
		/// </summary>
		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour behaviour in behaviours)
					if (Runs(behaviour) && behaviour.started) Call(behaviour, method);
			foreach (Timer timer in timers.ToList())
				if (timer.due <= Time.time && !timer.owner.gameObject.destroyed)
				{
					if (timer.rate < 0) timers.Remove(timer); else timer.due += timer.rate;
					Call(timer.owner, timer.method);
				}
			foreach (Routine routine in routines.ToList())
				if (!routine.stopped && frame > routine.frame && Time.time >= routine.resumeAt && !routine.owner.gameObject.destroyed) Advance(routine);
			routines.RemoveAll(r => r.stopped || r.owner.gameObject.destroyed);
			timers.RemoveAll(t => t.owner.gameObject.destroyed);
			Input.Clear(false);
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				Load(level);
			}
		}

		/// <summary>Sends a message, such as OnTriggerEnter2D, to every behaviour of an object.</summary>
		public static void Send(GameObject target, string method, object value)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, method, value);
		}

		internal static int IndexOf(string name) { return sceneNames.First(s => s.Value == name).Key; }

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		internal static void Awake(IEnumerable<GameObject> created)
		{
			foreach (GameObject obj in created)
				if (obj.activeInHierarchy)
					foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>()) Call(behaviour, "Awake");
		}

		internal static void Remove(GameObject obj)
		{
			foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
			obj.destroyed = true;
			objects.Remove(obj);
		}

		internal static void AddTimer(MonoBehaviour owner, string method, float time, float rate)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, rate = rate });
		}

		internal static void CancelTimers(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && t.method == method);
		}

		internal static void StartRoutine(MonoBehaviour owner, string method, object value)
		{
			var routine = new Routine { owner = owner, method = method, body = (IEnumerator)Call(owner, method, value) };
			routines.Add(routine);
			Advance(routine);
		}

		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (Routine routine in routines)
				if (routine.owner == owner && (method == null || routine.method == method)) routine.stopped = true;
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour.enabled && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		static void Advance(Routine routine)
		{
			routine.frame = frame;
			if (!routine.body.MoveNext())
			{
				routine.stopped = true;
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
		}

		// Methods are called by name whatever their access, as the engine does.
		static object Call(object target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info == null ? null : info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// The load happens at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = Engine.IndexOf(name); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>Keys and buttons set by the host last one frame; axes hold until set again.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }

		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }
		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void Clear(bool withAxes)
		{
			keysUp.Clear();
			buttonsDown.Clear();
			if (withAxes) axes.Clear();
		}
	}

	/// <summary>
	/// Saved preferences, kept in memory; Save writes them to the file that Open named and read
	/// back, one "type, key, value" line each.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Value.GetType().Name + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		/// <summary>Forgets what is in memory and reads the file, if there is one; null keeps nothing on disk.</summary>
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
				values[line[1]] = line[0] == "Int32" ? int.Parse(line[2], CultureInfo.InvariantCulture)
					: line[0] == "Single" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
		}
	}
}
