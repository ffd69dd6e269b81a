// Stand-in for the engine's runtime: scene loading, the frame loop on simulated time, prefs, resources, input and downloads. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string pendingLevel;
		static bool loading;
		static float fixedClock;
		static int frame;

		// The data folder (prefs and lap files): the GAME_DATA setting, else ./data.
		public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.GetFullPath("data");
		/// <summary>
		/// Every frame advances exactly 0.02 s of unscaled time, while the engine's frames last as
		/// long as they really take.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public int frame; }

		public static event Action<string> SceneLoaded;

		public static void Scene(string name, Action builder) { scenes[name] = builder; }

		public static void Prefab(string path, GameObject prefab)
		{
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
			resources[path] = prefab;
		}

		internal static Object Resource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

		// A fresh engine: no objects, nothing queued, clock at zero.
		public static void Reset()
		{
			Unload();
			pendingLevel = null;
			keys.Clear();
			Time.time = Time.realtimeSinceStartup = fixedClock = 0f;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			AudioListener.volume = 1f;
			AudioListener.pause = false;
		}

		/// <summary>
		/// Scripts get OnDisable here but never OnDestroy, which the engine sends to each destroyed
		/// script when a scene unloads.
		/// </summary>
		static void Unload()
		{
			foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy) Disable(g);
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
		}

		public static void Load(string name)
		{
			Unload();
			Application.loadedLevelName = name;
			loading = true;
			if (scenes.TryGetValue(name, out Action builder)) builder();
			loading = false;
			foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy) Wake(g);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		internal static List<GameObject> Active() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		public static void Press(KeyCode key) { keys.Add(key); }

		// Delivers a message such as OnCollisionStay to every script on the object.
		public static void Send(GameObject target, string message, object arg)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
		}

		/// <summary>
		/// Calls Start, FixedUpdate and Update only; there is no LateUpdate, which the engine calls
		/// after Update every frame.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;
			Time.time += dt;
			foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
			fixedClock += dt;
			while (Time.fixedDeltaTime > 0 && fixedClock >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "FixedUpdate");
			}
			Time.deltaTime = dt;
			foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame != frame && !(r.wait is WaitForSeconds && Time.time < r.until))
				{
					// Blocks the whole frame until the download ends, where the engine keeps
					// running frames and resumes the coroutine once the WWW is done.
					if (r.wait is WWW w) w.Wait();
					if (!Advance(r)) routines.Remove(r);
				}
			}
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.due) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
			keys.Clear();
			foreach (Object o in destroyQueue.ToList())
			{
				// Destroyed objects and components get OnDisable at most, never OnDestroy as in
				// the engine.
				if (o is GameObject g)
				{
					if (g.activeInHierarchy) ActiveChanged(g, false);
					g.transform.parent = null;
					Kill(g);
				}
				else if (o is Component c) { c.destroyed = true; c.owner.components.Remove(c); }
			}
			destroyQueue.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// Runs frames until the given span of game time (scaled) has passed, or the frame limit.
		public static void Run(float seconds, int maxFrames = 1000000)
		{
			float end = Time.time + seconds;
			for (int i = 0; i < maxFrames && Time.time < end; i++) Frame();
		}

		static List<MonoBehaviour> Live()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
		}

		static void Kill(GameObject g)
		{
			foreach (GameObject d in g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList())
			{
				d.destroyed = true;
				foreach (Component c in d.components) c.destroyed = true;
				objects.Remove(d);
			}
		}

		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (loading || !objects.Contains(g)) return;
			if (active) Wake(g);
			else Disable(g);
			foreach (Transform child in g.transform) if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		static void Disable(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (b.enabled && b.awoken) Call(b, "OnDisable");
		}

		// Awake (once) and OnEnable for each script of an object that has become active.
		static void Wake(GameObject g)
		{
			foreach (Component c in g.components.ToList()) Wake(c);
		}

		static void Wake(Component c)
		{
			if (!c.owner.activeInHierarchy) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken)
			{
				Wire(c, true);
				if (b == null) return;
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && c.owner.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (!g.components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(g, r.type);
			Component added = (Component)Activator.CreateInstance(type);
			added.owner = g;
			g.components.Add(added);
			if (!loading && objects.Contains(g)) Wake(added);
			return added;
		}

		// What a saved scene gives serialized fields: no null list, array or string, and an
		// unassigned object or component field refers to an object of its own (outside the scene).
		static void Wire(Component c, bool deep)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (deep && t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name, false));
				else if (deep && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
				{
					GameObject own = new GameObject(f.Name, false);
					f.SetValue(c, t == typeof(Transform) ? own.transform : AddComponent(own, t));
					foreach (Component part in own.components) Wire(part, false);
				}
			}
		}

		internal static Object Instantiate(Object original, Vector3? position = null, Quaternion? rotation = null)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			// Only public instance fields are copied to the clone; the engine also copies private
			// fields marked SerializeField, which stay at their constructed values here.
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component)
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (Transform t in copy.GetComponentsInChildren<Transform>(true)) objects.Add(t.gameObject);
			if (!loading && copy.activeInHierarchy) foreach (Transform t in copy.GetComponentsInChildren<Transform>(false)) Wake(t.gameObject);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.owner = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform) Clone(child.gameObject, map).transform.parent = g.transform;
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator e) StartCoroutine(b, e);
			}
			catch (TargetInvocationException ex) { Console.Error.WriteLine(b.GetType().Name + "." + name + ": " + ex.InnerException); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			if (Advance(r)) routines.Add(r);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Advance(Routine r)
		{
			r.frame = frame;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				try
				{
					if (!top.MoveNext()) { r.stack.Pop(); continue; }
				}
				catch (Exception ex) { Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + ex); return false; }
				if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
				r.wait = top.Current;
				if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
				return true;
			}
			return false;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	// Kept in prefs.json in the data folder, each value with its type.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key, string type)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith(type) ? v.Substring(2) : null;
		}

		static void Set(string key, string type, string value)
		{
			Values[key] = type + value;
			// Each change rewrites prefs.json at once, where the engine keeps changes in memory
			// until PlayerPrefs.Save or the application quits.
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key) { return Get(key, "s:") ?? ""; }
		public static int GetInt(string key) { string v = Get(key, "i:"); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { string v = Get(key, "f:"); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Set(key, "s:", value); }
		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Resource(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Only Escape exists here, unlike the engine's full key list.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET; the standard http_proxy setting applies.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string text = "";
		public string error;

		public WWW(string url) { task = Fetch(url); }

		async Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				if (response.IsSuccessStatusCode) text = await response.Content.ReadAsStringAsync();
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() { task.Wait(); }
	}
}
