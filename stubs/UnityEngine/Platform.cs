// Stand-in for the Unity engine's Application, PlayerPrefs (kept in a file), Resources, Debug (to
// standard output) and Input (set by the host).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public static class Application {
		/// <summary>
		/// A fixed value; Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool quitRequested;
		public static string lastOpenedUrl;

		public static void LoadLevel(int index) { Engine.QueueLoad(index, false); }
		public static void LoadLevelAdditive(int index) { Engine.QueueLoad(index, true); }
		/// <summary>
		/// Only records and logs the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) {
			lastOpenedUrl = url;
			Debug.Log("Application > open URL " + url);
		}
		/// <summary>
		/// Only sets a flag for the host to read; Unity closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	/// <summary>
	/// Settings kept in a text file: the path in the PLAYERPREFS_FILE environment variable, else
	/// playerprefs.txt in the user's local application data folder. Written on every change.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> _values;
		private static string _path;

		private static string FilePath() {
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty(path)) {
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "drone-game", "playerprefs.txt");
			}
			return path;
		}

		private static Dictionary<string, object> Values() {
			string path = FilePath();
			if (_values != null && path == _path) return _values;
			_path = path;
			_values = new Dictionary<string, object>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[0]);
					if (parts[1] == "int") _values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else if (parts[1] == "float") _values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					else _values[key] = Unescape(parts[2]);
				}
			}
			return _values;
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		private static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static void Save() {
			StringBuilder b = new StringBuilder();
			foreach (var pair in Values()) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
			File.WriteAllText(_path, b.ToString());
		}

		/// <summary>
		/// Each change is written to the file at once; Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		private static void Set(string key, object value) { Values()[key] = value; Save(); }
		private static T Get<T>(string key, T defaultValue) {
			return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
	}

	/// <summary>
	/// Prefabs the host registers by path, and text assets from src/Resources/ (embedded in the
	/// assembly) by path without extension.
	/// </summary>
	public static class Resources {
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// <summary>Registers an object as an asset: a GameObject leaves the scene and gets no messages.</summary>
		public static void Register(string path, Object asset) {
			if (asset is GameObject go) {
				go.isAsset = true;
				Engine.RemoveRoot(go);
			}
			_assets[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) {
			if (_assets.TryGetValue(path, out Object asset)) return type.IsInstanceOfType(asset) ? asset : null;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			Assembly assembly = typeof(Resources).Assembly;
			string prefix = "Resources/" + path + ".";
			foreach (string name in assembly.GetManifestResourceNames()) {
				if (!name.StartsWith(prefix, StringComparison.Ordinal) || name.Substring(prefix.Length).Contains("/")) continue;
				using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name))) {
					return new TextAsset(reader.ReadToEnd()) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) {
			string[] stack = (e.StackTrace ?? "").Split('\n');
			// Only the first line of the stack trace is printed; Unity logs the whole trace.
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
		}
	}

	/// <summary>
	/// Only Stationary exists, so a default Touch has phase Stationary; in Unity the zero value of
	/// TouchPhase is Began.
	/// </summary>
	public enum TouchPhase { Stationary }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	/// <summary>Keys, axes, mouse, touches and acceleration are what the host (or a test) sets.</summary>
	public static class Input {
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		private static readonly List<Touch> _touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0f, 0f, -1f);

		public static void SetKey(KeyCode key, bool pressed) {
			if (pressed && _held.Add(key)) _down.Add(key);
			if (!pressed && _held.Remove(key)) _up.Add(key);
		}
		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }
		public static void SetTouches(params Touch[] touches) { _touches.Clear(); _touches.AddRange(touches); }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetMouseButton(int button) { return _held.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Gives the value the host set, with no smoothing or dead zone; Unity's axes follow the
		/// Input Manager settings.
		/// </summary>
		public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static int touchCount { get { return _touches.Count; } }
		public static Touch GetTouch(int index) { return _touches[index]; }

		internal static void EndFrame() { _down.Clear(); _up.Clear(); }
		internal static void Clear() {
			_held.Clear();
			EndFrame();
			_axes.Clear();
			_touches.Clear();
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0f, 0f, -1f);
		}
	}
}
