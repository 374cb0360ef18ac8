// The start: does Unity's part for the game. It builds a scene of blank placeholders, runs frames
// of 1/30 s, turns typed commands into input and messages, and prints what changed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	// An object "Player" with PlayerControls, each public object field wired to a placeholder and
	// each NAME=VALUE setting given to its public field, as the Inspector would
	public static PlayerControls Build(params string[] settings)
	{
		// Clears all objects, queued Destroys and input first, so each Build starts from an empty
		// scene; every later Frame uses this 1/30 s step.
		Host.Reset();
		Time.deltaTime = 1 / 30f;
		GameObject go = new GameObject("Player");
		// While the object is inactive, the Awake that AddComponent would send waits; it runs at
		// SetActive(true) below, after the fields and settings are in place.
		go.SetActive(false);
		PlayerControls player = (PlayerControls)go.AddComponent(typeof(PlayerControls));
		Wire(player);
		player.isLoadLevelHambers = true;
		foreach (string setting in settings)
		{
			// Splits into at most two parts: "x=1=2" gives the name x and the value 1=2.
			string[] pair = setting.Split('=', 2);
			FieldInfo field = typeof(PlayerControls).GetField(pair[0], BindingFlags.Public | BindingFlags.Instance);
			// A word with no '=', a name that is not a public instance field, or a field of
			// another type (an object, an array, a struct) is reported and skipped.
			if (pair.Length < 2 || field == null || !(field.FieldType.IsPrimitive || field.FieldType == typeof(string)))
			{
				Console.WriteLine("not a setting of PlayerControls: " + setting);
				continue;
			}
			try
			{
				// Parsed with the invariant culture, so decimals take a dot whatever the locale;
				// after a failed parse the field keeps its value.
				field.SetValue(player, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
			}
			catch (Exception e) when (e is FormatException || e is OverflowException)
			{
				Console.WriteLine("cannot read: " + setting);
			}
		}
		go.SetActive(true);
		return player;
	}

	/// <summary>
	/// Gives fresh placeholders to each public field whose type is a UnityEngine.Object or an array
	/// of them; other fields keep their values.
	/// </summary>
	static void Wire(Component script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
			{
				// Arrays get six elements, or eight for UI_OpenBox_BoxResults, each named after
				// the field, as in PlatformPrefabs[0].
				Array items = Array.CreateInstance(type.GetElementType(), field.Name == "UI_OpenBox_BoxResults" ? 8 : 6);
				for (int i = 0; i < items.Length; i++) items.SetValue(Placeholder(field.Name + "[" + i + "]", type.GetElementType()), i);
				field.SetValue(script, items);
			}
			else if (typeof(Object).IsAssignableFrom(type))
			{
				field.SetValue(script, Placeholder(field.Name, type));
			}
		}
	}

	static Object Placeholder(string name, Type type)
	{
		// Assets such as clips or materials are built directly; anything that lives on a
		// GameObject gets a new object named after the field.
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject go = new GameObject(name);
		if (name == "MainCamera")
		{
			go.tag = "MainCamera";
			// Added before the GetComponent below, so a Camera field named MainCamera gets this
			// same camera; the tag lets Camera.main find it.
			go.AddComponent(typeof(Camera));
		}
		if (type == typeof(GameObject)) return go;
		Component component = go.GetComponent(type);
		if (type == typeof(PlatformCreator))
		{
			// Tagged for PlaceZombie's lookup and wired in turn, which fills its PlatformPrefabs
			// array; no other component is wired recursively.
			go.tag = "PlatformCreator";
			Wire(component);
		}
		return component;
	}

	// A zombie standing on the road, a child of the platform nearest to z; life 0 keeps its own MAXLIFE
	public static Zombie PlaceZombie(float z, float x, float life)
	{
		Platform road = null;
		foreach (Platform platform in GameObject.FindWithTag("PlatformCreator").GetComponentsInChildren<Platform>())
		{
			// Strict < keeps the first of two equally near platforms; with roads at z 0, 20 and
			// 40, a zombie at z 25 picks the road at 20.
			if (road == null || Math.Abs(platform.transform.position.z - z) < Math.Abs(road.transform.position.z - z)) road = platform;
		}
		if (road == null) return null;
		GameObject go = new GameObject("zombie");
		// The object is new, so GetComponent adds a Zombie; its Start, which copies MAXLIFE into
		// Life, waits for the next frame, so the MAXLIFE set below still counts.
		Zombie zombie = (Zombie)go.GetComponent(typeof(Zombie));
		if (life > 0) zombie.MAXLIFE = life;
		go.transform.position = new Vector3(x, 0, z);
		// The parent setter keeps the world position: with the road at z 20, z 25 becomes
		// localPosition.z 5, and the zombie then moves along with the road.
		go.transform.parent = road.transform;
		return zombie;
	}
}

public static class Program
{
	/// <summary>
	/// Holds each object's state at the previous Look and is replaced wholesale each time, so
	/// objects that are gone drop out.
	/// </summary>
	static Dictionary<Object, string> seen = new Dictionary<Object, string>();

	public static void Main(string[] args)
	{
		PlayerControls player = Scene.Build(args);
		// The first Look only records; one frame then runs the Starts, and the second Look prints
		// what that frame changed.
		Look(false);
		Host.Frame();
		Look(true);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// Echoed only when input comes from a file or pipe, so a transcript pairs each command
			// with its output.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
			try
			{
				Run(player, words);
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
			{
				Console.WriteLine("cannot read: " + line.Trim());
			}
			// Runs after every command, because a message can change things at once, while input
			// commands take effect only in the next frame.
			Look(true);
		}
		// The game closes: it hears so, and the prefs are kept for the next start
		player.gameObject.SendMessage("OnApplicationQuit", null);
		PlayerPrefs.Save();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Run(PlayerControls player, string[] words)
	{
		switch (words[0])
		{
		case "frames":
			for (int i = int.Parse(words[1]); i > 0; i--) Host.Frame();
			return;
		case "key":
			// Only enum names are accepted: "UpArrow" works, but its number does not.
			if (Enum.IsDefined(typeof(KeyCode), words[1])) Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			else Console.WriteLine("unknown key: " + words[1]);
			return;
		case "swipe":
			Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) });
			return;
		case "release":
			Input.touches.Add(new Touch { phase = TouchPhase.Ended });
			return;
		case "tap":
			Input.mouseButtonDown = true;
			return;
		case "tilt":
			// Unlike keys, touches and taps, which last one frame, the tilt stays until the next
			// tilt command.
			Input.acceleration = new Vector3(Number(words[1]), 0, 0);
			return;
		case "zombie":
			if (Scene.PlaceZombie(Number(words[1]), Number(words[2]), words.Length > 3 ? Number(words[3]) : 0) == null) Console.WriteLine("no road to stand on");
			return;
		case "Money_EndBuy":
			Console.WriteLine("Money_EndBuy is the store's callback, not a button");
			return;
		}
		MethodInfo method = Array.Find(typeof(PlayerControls).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == words[0]);
		// Only methods that PlayerControls itself declares are accepted, taking the first of that
		// name; inherited ones such as GetComponent are refused.
		if (method == null || method.DeclaringType != typeof(PlayerControls))
		{
			Console.WriteLine("unknown command or method: " + words[0]);
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		if (parameters.Length > 1)
		{
			Console.WriteLine(words[0] + " takes " + parameters.Length + " arguments; a message carries one");
			return;
		}
		// A value-type parameter needs a word, but a reference-type one, such as a Collider, may
		// be sent as null.
		if (parameters.Length == 1 && words.Length < 2 && parameters[0].ParameterType.IsValueType)
		{
			Console.WriteLine(words[0] + " needs a " + parameters[0].ParameterType.Name);
			return;
		}
		object value = parameters.Length == 1 && words.Length > 1 ? Argument(parameters[0].ParameterType, words[1]) : null;
		player.gameObject.SendMessage(words[0], value);
	}

	// A collider is a placeholder of that name
	static object Argument(Type type, string word)
	{
		// For example, Coin gives a new active object named Coin, to which GetComponent adds the
		// parameter's type; other types are parsed from the word with the invariant culture.
		if (typeof(Component).IsAssignableFrom(type)) return new GameObject(word).GetComponent(type);
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	// The parts of a state that changed
	static string Changed(string[] before, string[] now)
	{
		List<string> changed = new List<string>();
		for (int i = 0; i < now.Length; i++)
		{
			// Both arrays come from the same "state, volume V" format, so their parts line up:
			// "started, volume 1" then "started, volume 0.5" gives volume 0.5.
			if (now[i] != before[i]) changed.Add(now[i]);
		}
		return string.Join(", ", changed);
	}

	// Prints what a screen and speakers would show changing since the last look
	static void Look(bool print)
	{
		string shown = "";
		List<string> lines = new List<string>();
		Dictionary<string, int> shots = new Dictionary<string, int>();
		Dictionary<Object, string> now = new Dictionary<Object, string>();
		foreach (Object obj in Resources.FindObjectsOfTypeAll(typeof(Object)))
		{
			string state, before;
			if (obj is GameObject)
			{
				state = ((GameObject)obj).activeSelf ? "+" : "-";
			}
			else if (obj is UILabel)
			{
				state = ((UILabel)obj).text;
			}
			else if (obj is AudioSource)
			{
				AudioSource source = (AudioSource)obj;
				state = (source.isPlaying ? "started" : "stopped") + ", volume " + source.volume;
				// Shots are counted before the seen check, so a new source's shots print too, and
				// they are cleared on every Look, even a silent one, so each is reported once.
				foreach (AudioClip clip in source.oneShots)
				{
					string name = clip == null ? "(no clip)" : clip.name;
					shots[name] = shots.ContainsKey(name) ? shots[name] + 1 : 1;
				}
				source.oneShots.Clear();
			}
			else continue;
			now[obj] = state;
			if (!seen.TryGetValue(obj, out before) || before == state) continue;
			if (obj is GameObject) shown += " " + state + obj.name;
			else if (obj is UILabel) lines.Add(obj.name + ": " + state);
			else lines.Add(obj.name + ": " + Changed(before.Split(", "), state.Split(", ")));
		}
		seen = now;
		if (!print) return;
		if (shown != "") Console.WriteLine(shown.Substring(1));
		foreach (string line in lines) Console.WriteLine(line);
		if (shots.Count == 0) return;
		List<string> played = new List<string>();
		foreach (KeyValuePair<string, int> shot in shots) played.Add(shot.Key + (shot.Value > 1 ? " x" + shot.Value : ""));
		Console.WriteLine("sounds: " + string.Join(", ", played));
	}
}
