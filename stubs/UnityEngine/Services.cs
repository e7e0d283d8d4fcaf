// Stand-in for the Unity engine: saved preferences, scene loads, waits and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// In memory; the host may name a file that is read at start and written on each set.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object> ();
		static string file;

		public static void Open (string path)
		{
			file = path;
			saved.Clear ();
			if (File.Exists (path))
				foreach (string line in File.ReadAllLines (path)) {
					string[] f = line.Split ('\t');
					saved [f [1]] = f [0] == "int" ? int.Parse (f [2]) : f [0] == "float" ? float.Parse (f [2], CultureInfo.InvariantCulture) : (object)f [2];
				}
		}

		public static void DeleteAll ()
		{
			file = null;
			saved.Clear ();
		}

		public static int GetInt (string key) { return saved.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { return saved.TryGetValue (key, out object v) && v is float f ? f : 0; }
		public static string GetString (string key) { return saved.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }

		static void Set (string key, object value)
		{
			saved [key] = value;
			if (file == null)
				return;
			List<string> lines = new List<string> ();
			foreach (var pair in saved)
				lines.Add ((pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + pair.Key + "\t"
					+ Convert.ToString (pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines (file, lines);
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// Both take effect at the end of the frame.
		public static void LoadLevel (int index)
		{
			Engine.loadPending = index;
		}

		public static AsyncOperation LoadLevelAsync (string levelName)
		{
			LoadLevel (Array.FindIndex (Engine.buildList, s => s.name == levelName));
			return new AsyncOperation ();
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}
	}

	// The load replaces the coroutine that waits on it, so none sees it done.
	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		// A texture where Resources/NAME.png lies beside the program, else null.
		public static Object Load (string path)
		{
			return File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Only named by the scripts' using.
	class Named
	{
	}
}

namespace UnityEngine.Advertisements
{
	// Only named by the scripts' using.
	class Named
	{
	}
}
