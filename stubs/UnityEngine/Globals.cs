// Stand-in for the Unity 4 engine's global services: Time, Input (state that the start sets from the
// player's commands), PlayerPrefs (a plain key=value file), Application and RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Engine.Frame advances it; time, deltaTime and timeSinceLevelLoad are scaled by timeScale.</summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public static class Input
	{
		public static bool mouseButton;
		public static float horizontal;
		public static Vector3 acceleration;
		public static int touchCount;
		public static Touch touch;
		/// <summary>Down for one frame.</summary>
		public static KeyCode keyDown;

		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
		public static Touch GetTouch(int index) { return touch; }
	}

	/// <summary>Kept in the file that Open names; written on Save.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue) { return values.ContainsKey(key) ? values[key] : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			Console.WriteLine("application quit");
			Engine.quit = true;
		}
	}

	public static class RenderSettings
	{
		public static float fogDensity;
	}
}
