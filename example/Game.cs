/*
 * Turns standard input into play. Main opens the saved preferences, registers the scenes, boots
 * the menu and runs one frame. It then hands each line to Command until it meets a quit line, the
 * end of input or Engine.quit, and finally writes the preferences back. Input set by mouse, axis,
 * tilt or touch stays until another command changes it. Among the commands, only frames and back
 * call Engine.Frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It registers the scenes, loads the menu and runs frames of 1/30 s
/// on the player's commands, one a line.
/// </summary>
public static class Game
{
	const float frameTime = 1 / 30f;
	public static bool mobile;

	/// <summary>Standard input gives the commands; the file that PLAYERPREFS names, or PlayerPrefs.txt, keeps the saved game.</summary>
	public static void Main(string[] args)
	{
		Start(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt", args.Contains("mobile"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
		PlayerPrefs.Save();
	}

	public static void Start(string prefsFile, bool mobileControls)
	{
		// mobile and the preferences must be ready before Boot, because Boot builds the menu and
		// calls Awake and Main on its behaviours straight away.
		mobile = mobileControls;
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Engine.Boot(1);
		Engine.Frame(frameTime);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string verb = words[0], rest = line.Trim().Substring(verb.Length).Trim();
		try
		{
			// A command with arguments maps to its verb plus _, so frames 5 becomes frames _. Back
			// 2, or a bare frames, matches no case and is reported as unknown.
			switch (words.Length == 1 ? verb : verb + " _")
			{
				case "frames _":
					for (int i = int.Parse(rest); i > 0 && !Engine.quit; i--)
						Engine.Frame(frameTime);
					return;
				case "back":
					// Engine.Frame clears keyDown at its end, so Escape is seen in exactly this
					// one frame.
					Input.keyDown = KeyCode.Escape;
					Engine.Frame(frameTime);
					return;
				case "mouse _":
					if (rest != "down" && rest != "up")
						break;
					Input.mouseButton = rest == "down";
					return;
				case "axis _":
					Input.horizontal = Number(rest);
					return;
				case "tilt _":
					Input.acceleration = new Vector3(Number(rest), 0, 0);
					return;
				case "touch _":
					Input.touch = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) };
					// A zero delta means no touch, so touch 0 0 releases it.
					Input.touchCount = Input.touch.deltaPosition.x == 0 && Input.touch.deltaPosition.y == 0 ? 0 : 1;
					return;
				case "show":
					Console.WriteLine("level " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\" time " + Text(Time.time)
						+ " timeScale " + Text(Time.timeScale) + " fog " + Text(RenderSettings.fogDensity) + " speed " + Text(TranslateA.speed));
					return;
				case "tap _":
				case "send _":
				case "show _":
					// For send, the last word is the message and everything before it is the
					// object name. A send with only one argument has no space, so Substring throws
					// and the catch below reports the command as unknown.
					string name = verb == "send" ? rest.Substring(0, rest.LastIndexOf(' ')).Trim() : rest;
					GameObject target = Engine.Find(name);
					if (!target)
						Console.WriteLine("no object " + name);
					else if (verb == "show")
						Show(target);
					else if (!target.activeInHierarchy)
						Console.WriteLine(name + " is not active");
					else
						target.SendMessage(verb == "tap" ? "OnMouseDown" : words[words.Length - 1]);
					return;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
		}
		Console.WriteLine("unknown command: " + line);
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static string Text(object value)
	{
		UnityEngine.Object o = value as UnityEngine.Object;
		if (!ReferenceEquals(o, null))
			return o ? o.name : "null";
		if (value is float)
			return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is ICollection)
			return "[" + ((ICollection)value).Count + "]";
		return value == null ? "null" : value.ToString();
	}

	/// <summary>Active state and transform, then each component's fields.</summary>
	static void Show(GameObject o)
	{
		Console.WriteLine(o.name + (o.activeSelf ? " active" : " inactive") + " position " + o.transform.position
			+ " rotation " + o.transform.rotation.eulerAngles + " scale " + o.transform.localScale);
		foreach (Component c in o.GetComponents(typeof(Component)).Where(c => !(c is Transform)))
		{
			string fields = "";
			// Walks from the component's own class up to, but not including, Component, taking
			// each class's fields once, private ones included, so fields of the base classes
			// follow the derived ones.
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					fields += " " + f.Name + "=" + Text(f.GetValue(c));
			Console.WriteLine("  " + c.GetType().Name + ":" + fields);
		}
	}
}
