// Stand-in for UnityEngine's PlayerPrefs (Unity engine): kept in memory and in the file the host names, for running Black Ice without Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string filePath;

		// The file that keeps the prefs between runs (null: memory only); setting it reads the file.
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				prefs.Clear();
				if (value == null || !File.Exists(value))
					return;
				foreach (string line in File.ReadAllLines(value))
				{
					string[] p = line.Split('\t');
					string text = Uri.UnescapeDataString(p[2]);
					prefs[Uri.UnescapeDataString(p[1])] = p[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
						: p[0] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
				}
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, object value)
		{
			prefs[key] = value;
			// Every Set writes the whole file at once. Unity keeps changes in memory until Save is
			// called or the application quits.
			Save();
		}

		public static void Save()
		{
			if (filePath == null)
				return;
			File.WriteAllLines(filePath, prefs.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		internal static void Clear()
		{
			filePath = null;
			prefs.Clear();
		}
	}
}
