// Stand-in for Unity's Application, PlayerPrefs and Resources (no engine, store or device is here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Russian
	}

	public static class Application
	{
		public static bool quitting;

		// Follows the machine's language: LANG=ru_RU.UTF-8 gives Russian.
		public static SystemLanguage systemLanguage =>
			(System.Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

		public static void OpenURL(string url) => Console.WriteLine("opens URL " + url);

		public static void Quit()
		{
			Console.WriteLine("quits");
			quitting = true;
		}
	}

	// Kept in one text file of key=value lines, named by the PLAYER_PREFS environment variable.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				string file = System.Environment.GetEnvironmentVariable("PLAYER_PREFS") ??
					Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "racing-game", "playerprefs.txt");
				if (file != path)
				{
					path = file;
					values = new Dictionary<string, int>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
							values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host registers what a path holds.
		public static void Add(string path, Object asset) => assets[path] = asset;
		public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object asset) ? asset as T : null;
	}
}
