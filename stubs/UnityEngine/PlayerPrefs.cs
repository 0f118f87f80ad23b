// Stand-in for the Unity engine's PlayerPrefs (not the real engine): a JSON file named by GAME_PREFS, else game.prefs in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		internal static void Load()
		{
			path = Environment.GetEnvironmentVariable("GAME_PREFS");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "game.prefs");
			string text = File.Exists(path) ? File.ReadAllText(path) : "";
			values = text.Trim().Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, string>>(text) : new Dictionary<string, string>();
		}

		static string Get(string key, char kind)
		{
			if (values == null) Load();
			return values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
		}

		static void Set(string key, char kind, string value)
		{
			if (values == null) Load();
			values[key] = kind + ":" + value;
			// Each set writes the file at once, whereas Unity keeps changes in memory until Save
			// is called or the application quits.
			Save();
		}

		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, 's', value); }

		public static void Save()
		{
			if (values == null) Load();
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}
}
