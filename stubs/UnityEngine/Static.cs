// Stand-in for the Unity engine (not Unity's code): time, input, PlayerPrefs, the application and
// the console, set and read by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			timeScale = 1;
		}
	}

	/// <summary>The player's input, set by the host by the names the scripts ask for.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>();

		public static Vector3 acceleration;

		/// <summary>Holds an axis (or a button, when not 0) until changed.</summary>
		public static void SetAxis(string name, float value)
		{
			if (value != 0 && GetAxis(name) == 0)
				down.Add(name);
			axes[name] = value;
		}

		/// <summary>A button pressed for the next frame only.</summary>
		public static void Press(string name)
		{
			down.Add(name);
			pressed.Add(name);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetButton(string buttonName)
		{
			return pressed.Contains(buttonName) || GetAxis(buttonName) != 0;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return down.Contains(buttonName);
		}

		internal static void EndFrame()
		{
			down.Clear();
			pressed.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			acceleration = Vector3.zero;
		}
	}

	/// <summary>Saved settings, kept as key=value lines in the file UNITY_PLAYERPREFS names (default PlayerPrefs.txt).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							int value;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value))
								values[line.Substring(0, eq)] = value;
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Reset()
		{
			values = null;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
					return RuntimePlatform.WindowsPlayer;
				return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Output("Log: " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Two scripts import this namespace and use none of it; scenes load through Application.LoadLevel.</summary>
	public static class SceneManager
	{
	}
}
