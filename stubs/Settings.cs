// Plain stand-in for the Unity engine's static services (time, input of levels, settings, saved values), written for this project: not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime;
		public static float deltaTime { get; private set; }
		public static float time => (float)exactTime;
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Advance (float seconds)
		{
			deltaTime = seconds * timeScale;
			exactTime += deltaTime;
			frameCount++;
		}

		internal static void Reset ()
		{
			exactTime = 0;
			deltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The maximum is excluded.
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Scenes are not part of this project: a load records the level asked for.
	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";
		// The last level asked for (its index or its name), null when none was.
		public static string requestedLevel;
		public static bool quitRequested;

		public static void LoadLevel (int index) => Request (index.ToString ());
		public static void LoadLevel (string name) => Request (name);

		static void Request (string level)
		{
			requestedLevel = level;
			Console.WriteLine ("Level " + level + " asked for (scenes are not part of this project)");
		}

		public static void Quit () => quitRequested = true;

		internal static void Reset ()
		{
			loadedLevel = 0;
			loadedLevelName = "";
			requestedLevel = null;
			quitRequested = false;
		}
	}

	// Values are kept in memory; Save writes them to the file at path, read back on first use.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists (path)
			? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (kv => kv [0], kv => int.Parse (kv [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key) => Values.TryGetValue (key, out var v) ? v : 0;
		public static void SetInt (string key, int value) => Values [key] = value;
		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (path)));
			File.WriteAllLines (path, Values.Select (kv => kv.Key + "=" + kv.Value));
		}

		internal static void Reset () => values = null;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static float shadowDistance = 40;

		public static void SetQualityLevel (int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel () => level;

		internal static void Reset ()
		{
			level = 3;
			shadowDistance = 40;
		}
	}

	public static class GL
	{
		public static bool wireframe;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}

	public class ExecuteInEditModeAttribute : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) => Application.LoadLevel (sceneBuildIndex);
		public static void LoadScene (string sceneName) => Application.LoadLevel (sceneName);
	}
}
