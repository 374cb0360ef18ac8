// Stand-ins for UnityEngine's Debug (a line on standard output), PlayerPrefs (a text file),
// Application (OpenURL logs the address and opens nothing), Gizmos (draws nothing) and
// HideInInspector.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		// Read from PlayerPrefs.txt in the current directory, where there is one, when first asked for
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(path)) return prefs;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t', 3);
					prefs[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void DeleteAll() { prefs = new Dictionary<string, object>(); }

		// One line a pref: key, type and value, tab-separated
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in Prefs) lines.Add(pref.Key + "\t" + (pref.Value is int ? "int" : "string") + "\t" + pref.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
