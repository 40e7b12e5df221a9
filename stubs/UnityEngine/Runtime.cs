// Stand-in for UnityEngine's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// SystemInfo, WWW on local files.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>Touches and keys for the current frame; the host sets them before a frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		public static Vector3 mousePosition { get; set; }

		public static void PressKey(KeyCode key) { down.Add(key); }
		public static void PressMouse(int button, Vector3 position) { mousePosition = position; buttonsDown.Add(button); buttonsHeld.Add(button); }
		public static void ReleaseMouse(int button) { buttonsHeld.Remove(button); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
		internal static void EndFrame() { down.Clear(); buttonsDown.Clear(); }
		internal static void Clear() { EndFrame(); buttonsHeld.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed here, while Unity reports the real display or window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { Android = 11 }
	public enum NetworkReachability { NotReachable = 0 }

	public static class Application
	{
		/// <summary>The folder that holds BlackWing/ (the role of the project's Assets folder).</summary>
		public static string dataPath = Directory.GetCurrentDirectory();
		/// <summary>Where PlayerPrefs keeps its file.</summary>
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BlackWing");
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		/// <summary>
		/// Platform and reachability are fixed values here; Unity reports the device the player
		/// runs on and its actual network state.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static bool isQuitting { get; internal set; }
		public static void Quit() { PlayerLoop.Quit(); }
		/// <summary>
		/// Only logs the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 1024; } }
	}

	public static class Debug
	{
		/// <summary>Where log lines go (the host prints them; the tests may collect them).</summary>
		public static Action<string, string> logger = (kind, text) => Console.Error.WriteLine(kind + ": " + text);
		public static void Log(object message) { logger("log", message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { logger("warning", message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { logger("error", message == null ? "Null" : message.ToString()); }
		public static void LogException(Exception e) { logger("exception", e.ToString()); }
	}

	/// <summary>Saved keys, kept in one file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
						}
				}
				return values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static float GetFloat(string key, float defaultValue) { float v; return float.TryParse(GetString(key, ""), out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString()); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		// one key=value a line; only %, =, CR and LF are escaped
		static string Escape(string s) { return s.Replace("%", "%25").Replace("=", "%3D").Replace("\r", "%0D").Replace("\n", "%0A"); }
		static string Unescape(string s) { return Uri.UnescapeDataString(s); }
		/// <summary>Writes the keys to the file (every change is written through).</summary>
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>Reads local files: file:// URLs, and jar:file://PACKAGE!/assets/NAME, which is the
	/// package's StreamingAssets folder.</summary>
	public sealed class WWW : IDisposable
	{
		public string text { get; private set; }
		/// <summary>
		/// Reading finishes inside the constructor, so isDone is always true; Unity's WWW downloads
		/// in the background and is not done at once.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			string path = url;
			int bang = path.IndexOf("!/assets/");
			if (path.StartsWith("jar:file://") && bang > 0) path = Path.Combine(Application.streamingAssetsPath, path.Substring(bang + 9));
			else if (path.StartsWith("file://")) path = path.Substring(7);
			else { text = ""; return; }
			text = File.Exists(path) ? System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(path)) : "";
		}
		public void Dispose() { }
	}
}
