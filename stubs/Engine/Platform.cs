// Unity stand-in (stubs/): Time, Input, Screen, Application, PlayerPrefs, Random, Debug, Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time, s_unscaledTime;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			s_time += deltaTime;
			s_unscaledTime += dt;
		}
		internal static void Reset()
		{
			s_time = s_unscaledTime = 0; deltaTime = unscaledDeltaTime = 0f; timeScale = 1f;
		}
	}

	public static class Input
	{
		// Stand-in only: set by the host between frames.
		public static Vector3 simulatedMousePosition;
		public static bool simulatedMouseButton;
		static bool s_held, s_down, s_up;

		public static Vector3 mousePosition => simulatedMousePosition;
		/// <summary>
		/// Only button 0 is simulated here, so every other button always reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_up;

		internal static void UpdateEdges()
		{
			s_down = simulatedMouseButton && !s_held;
			s_up = !simulatedMouseButton && s_held;
			s_held = simulatedMouseButton;
		}
		internal static void Reset()
		{
			simulatedMousePosition = Vector3.zero; simulatedMouseButton = s_held = s_down = s_up = false;
		}
	}

	public static class Screen
	{
		// The setters are stand-in only.
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Application
	{
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Only prints the URL in this stub, while Unity opens it with the system's handler.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-stand-in");
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	// Kept in persistentDataPath/playerprefs.txt, one "kind<TAB>key<TAB>value" line per key (kind i, f or s).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_prefs != null) return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						var inv = CultureInfo.InvariantCulture;
						s_prefs[key] = p[0] == "i" ? int.Parse(v, inv) : p[0] == "f" ? float.Parse(v, inv) : (object)v;
					}
				return s_prefs;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each set rewrites the whole file at once in this stub, while Unity keeps changes in
		/// memory until Save or application quit.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
		internal static void DropCache() => s_prefs = null;
	}

	public static class Random
	{
		static System.Random s_rng = new System.Random();
		/// <summary>
		/// The same seed gives a different sequence here than in Unity, since this stub draws from
		/// System.Random.
		/// </summary>
		public static void InitState(int seed) => s_rng = new System.Random(seed);
		public static int Range(int min, int max) => max > min ? s_rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => (float)s_rng.Next(0, 16777217) / 16777216f;
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.WriteLine(message);
	}

	// Editor drawing: does nothing.
	public static class Gizmos
	{
		public static Color color { set { } }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
