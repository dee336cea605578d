// Stand-in for the Unity engine's player: the frame loop that calls the scripts, and the static
// services they read (Time, Input, Screen, Application, PlayerPrefs, Resources...). Not the real
// engine. The host registers a builder per level, sets the input before each Frame() and reads
// GUI.screen after it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		internal static List<GameObject> s_objects = new List<GameObject>();
		private static readonly Dictionary<int, Action> s_levels = new Dictionary<int, Action>();
		private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		private static bool s_loading;
		private static int s_pending_level = -1;

		internal static int LevelCount { get { int count = 0; foreach (int ix in s_levels.Keys) count = Math.Max(count, ix + 1); return count; } }

		public static void RegisterLevel(int ix, Action builder)
		{
			s_levels[ix] = builder;
		}

		/// <summary>Back to a new start: no levels, objects, input or GUI state. The frame count and
		/// time go on, so that nothing remembered from an earlier frame can match a new one.</summary>
		public static void Reset()
		{
			foreach (GameObject o in s_objects.ToArray())
				Kill(o);
			s_objects.Clear();
			s_levels.Clear();
			s_pending_level = -1;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.EndFrame();
			Input.mousePosition = Vector3.zero;
			GUI.Clear();
		}

		/// <summary>Destroys every object, then runs the level's builder and wakes what it made.</summary>
		public static void LoadLevel(int ix)
		{
			s_pending_level = -1;
			foreach (GameObject o in s_objects.ToArray())
				Kill(o);
			s_objects.Clear();
			Application.loadedLevel = ix;
			Print("load: level " + ix);
			Action builder;
			s_loading = true;
			try
			{
				if (s_levels.TryGetValue(ix, out builder))
					builder();
			}
			finally
			{
				s_loading = false;
			}
			foreach (GameObject o in s_objects.ToArray())
				if (o.active)
					Wake(o);
		}

		internal static void RequestLevel(int ix)
		{
			s_pending_level = ix;
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Each frame advances a fixed 1/30 s scaled by timeScale, unlike Unity, which measures
			// the real time since the last frame; at timeScale 0.5, deltaTime is 1/60 s.
			Time.deltaTime = Time.c_step * Time.timeScale;
			Time.s_time += Time.deltaTime;
			ForEachBehaviour(b => { if (!b.m_started) { b.m_started = true; Call(b, "Start", null); } }, false);
			ForEachBehaviour(b => Call(b, "Update", null), true);
			foreach (GameObject o in s_objects.ToArray())
				foreach (Component c in o.m_components.ToArray())
					if (c is MonoBehaviour b)
						foreach (Coroutine coroutine in b.m_coroutines.ToArray())
							if (o.active && coroutine.Ready)
								coroutine.Step();
			foreach (GameObject o in s_objects.ToArray())
				if (o.active)
					foreach (ParticleEmitter emitter in o.m_components.FindAll(c => c is ParticleEmitter))
						emitter.Simulate(Time.deltaTime);
			ForEachBehaviour(b => Call(b, "LateUpdate", null), true);
			GUI.BeginFrame();
			// Each behaviour's OnGUI runs once per frame here, unlike Unity, which calls it once
			// per GUI event (layout, repaint and each input event).
			ForEachBehaviour(b => { if (FindMethod(b.GetType(), "OnGUI") != null) { GUI.ResetState(); Call(b, "OnGUI", null); } }, true);
			GUI.EndFrame();
			Input.EndFrame();
			if (s_pending_level != -1)
				LoadLevel(s_pending_level);
		}

		private static void ForEachBehaviour(Action<MonoBehaviour> action, bool startedOnly)
		{
			foreach (GameObject o in s_objects.ToArray())
				foreach (Component c in o.m_components.ToArray())
					if (c is MonoBehaviour b && o.active && b.m_enabled && !b.m_destroyed && b.m_awoken && (b.m_started || !startedOnly))
						action(b);
		}

		private static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			s_methods[key] = found;
			return found;
		}

		/// <summary>Calls the named method if the behaviour has it; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo method = FindMethod(b.GetType(), name);
			if (method == null)
				return false;
			try
			{
				object result = method.Invoke(b, method.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (result is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		private static void Wake(GameObject o)
		{
			foreach (Component c in o.m_components.ToArray())
			{
				if (!o.active)
					break;
				if (c is MonoBehaviour b && !b.m_destroyed)
					WakeBehaviour(b);
			}
		}

		private static void WakeBehaviour(MonoBehaviour b)
		{
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Call(b, "Awake", null);
			}
			if (b.gameObject.active && b.m_enabled && !b.m_enable_called)
			{
				b.m_enable_called = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void OnComponentAdded(Component c)
		{
			if (!s_loading && c is MonoBehaviour b && c.gameObject.active)
				WakeBehaviour(b);
		}

		internal static void SetActive(GameObject o, bool value)
		{
			if (o.m_active == value || o.m_destroyed)
				return;
			o.m_active = value;
			if (s_loading)
				return;
			if (value)
			{
				Wake(o);
				return;
			}
			foreach (Component c in o.m_components.ToArray())
				if (c is MonoBehaviour b)
					Disable(b);
		}

		private static void Disable(MonoBehaviour b)
		{
			b.StopAllCoroutines();
			if (b.m_enable_called)
			{
				b.m_enable_called = false;
				Call(b, "OnDisable", null);
			}
		}

		internal static void SetEnabled(Behaviour behaviour, bool value)
		{
			if (behaviour.m_enabled == value)
				return;
			behaviour.m_enabled = value;
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || s_loading || !b.gameObject.active || !b.m_awoken)
				return;
			if (value && !b.m_enable_called)
			{
				b.m_enable_called = true;
				Call(b, "OnEnable", null);
			}
			else if (!value && b.m_enable_called)
			{
				b.m_enable_called = false;
				Call(b, "OnDisable", null);
			}
		}

		internal static void DestroyObject(Object o)
		{
			// Destruction happens at once here, unlike Unity, which destroys the object after the
			// current update loop; here a destroyed object already tests false later in the same
			// Update.
			if (!o)
				return;
			if (o is GameObject go)
			{
				Kill(go);
				s_objects.Remove(go);
			}
			else if (o is Component c)
			{
				// A destroyed MonoBehaviour component gets OnDisable but no OnDestroy here, unlike
				// Unity, which calls OnDestroy on it too.
				if (c is MonoBehaviour b)
					Disable(b);
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
			}
			else
				o.m_destroyed = true;
		}

		private static void Kill(GameObject o)
		{
			foreach (Component c in o.m_components.ToArray())
			{
				if (c is MonoBehaviour b)
				{
					Disable(b);
					Call(b, "OnDestroy", null);
				}
				c.m_destroyed = true;
			}
			o.m_destroyed = true;
		}

		internal static void Print(string line)
		{
			Out.WriteLine(line);
		}
	}

	public static class Time
	{
		internal const float c_step = 1f / 30f;
		internal static double s_time;
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)s_time; } }
		/// <summary>
		/// This is derived from the frame count at 30 frames a second, unlike Unity, which reports
		/// wall-clock time; at frame 90 it reads 3 s however long the host took.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)(frameCount / 30.0); } }
	}

	/// <summary>Set by the host before each frame; the per-frame parts clear after it.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static string inputString = "";
		private static bool s_down;
		private static bool s_held;
		private static bool s_up;
		internal static Vector3 s_press_position;
		private static readonly HashSet<string> s_keys = new HashSet<string>();

		/// <summary>
		/// Only button 0 is modelled, so buttons 1 and 2 always read false here, unlike Unity,
		/// which reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButton(int button) { return button == 0 && (s_down || s_held); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key.ToString()); }
		public static bool GetKeyDown(string name) { return s_keys.Contains(name); }

		/// <summary>For the host: the pointer in screen pixels (origin bottom left) and the button's state this frame.</summary>
		public static void SetMouse(float x, float y, bool down, bool held, bool up)
		{
			mousePosition = new Vector3(x, y, 0);
			s_down = down;
			s_held = held;
			s_up = up;
			if (down)
				s_press_position = mousePosition;
		}

		/// <summary>For the host: a KeyCode name or "joystick button N" goes down this frame.</summary>
		public static void PressKey(string name)
		{
			s_keys.Add(name);
		}

		internal static void EndFrame()
		{
			s_down = false;
			s_up = false;
			s_keys.Clear();
			inputString = "";
		}
	}

	public static class AndroidInput
	{
		public static bool secondaryTouchEnabled;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width = 320;
		public static int height = 480;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int levelCount { get { return Engine.LevelCount; } }
		public static int loadedLevel { get; internal set; }

		/// <summary>Done at the end of the frame.</summary>
		public static void LoadLevel(int ix)
		{
			Engine.RequestLevel(ix);
		}

		public static void OpenURL(string url)
		{
			// The address is only printed, unlike Unity, which opens it in the browser.
			Engine.Print("url: " + url);
		}
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	/// <summary>Placeholders that the host registered by name; nothing to free.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static void Register(Object asset)
		{
			s_assets[asset.name] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			return s_assets.TryGetValue(path, out asset) ? asset : null;
		}

		/// <summary>
		/// The body is empty and returns nothing, unlike Unity, which unloads unreferenced assets
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
		}

		public static void LogError(object message)
		{
			Engine.Print("error: " + message);
		}
	}

	/// <summary>A real key/value store, kept in memory and written to FilePath (when set) on every change.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		private static string s_path;

		/// <summary>For the host: the file to load now and to write on every change; null keeps the prefs in memory only.</summary>
		public static void Open(string path)
		{
			s_values.Clear();
			s_path = path;
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Uri.UnescapeDataString(parts[1]);
				string text = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "int")
					s_values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "float")
					s_values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else
					s_values[key] = text;
			}
		}

		private static void Save()
		{
			if (s_path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_values)
			{
				string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(s_path, lines);
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		private static void Set(string key, object value)
		{
			s_values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key)
		{
			if (s_values.Remove(key))
				Save();
		}
	}
}
