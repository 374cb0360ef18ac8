// Stand-ins for UnityEngine's Debug (a line on standard output), PlayerPrefs (in memory),
// Application (OpenURL logs the address and opens nothing), Gizmos (draws nothing) and
// HideInInspector.
using System;
using System.Collections.Generic;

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
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static void DeleteAll() { prefs.Clear(); }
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
