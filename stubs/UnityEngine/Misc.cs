// Stand-in for the Unity engine: time, screen, scenes, resources, saved preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>host: the screen size in pixels.</summary>
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>host: where PlayerPrefs keeps its file.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "colour-game");
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
		}
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.LoadAsync(index).frames = 24; }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadAsync(index); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Material)); }
		/// <summary>What the host registered; else a text file under Resources/; else a blank placeholder of the type asked, named by its path.</summary>
		public static Object Load(string path, Type type)
		{
			if (Engine.assets.TryGetValue(path, out Object a)) return a;
			if (loaded.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) o = new TextAsset { text = File.ReadAllText(file) };
			else if (type == typeof(GameObject)) return null;
			else o = (Object)Activator.CreateInstance(type);
			o.name = path;
			loaded[path] = o;
			return o;
		}
	}

	/// <summary>Kept in a file in Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		internal static void Reset() { values = null; }
		static Dictionary<string, string> all
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { return all.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return all.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { all[key] = value.ToString(); Save(); }
		/// <summary>
		/// Line breaks are replaced with spaces so that each entry stays on one line of the file,
		/// unlike Unity, which keeps the string as given.
		/// </summary>
		public static void SetString(string key, string value) { all[key] = value.Replace("\n", " "); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in all) lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(file, lines);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int index) { return Engine.LoadAsync(index); }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.LoadAsync(Engine.IndexOf(name)); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Application.loadedLevel }; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string name, IDictionary<string, object> data)
		{
			List<string> parts = new List<string>();
			if (data != null) foreach (KeyValuePair<string, object> p in data) parts.Add(p.Key + p.Value);
			Debug.Log("Analytics: " + name + " " + string.Join(", ", parts));
		}
	}
}
