using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part, as Unity's player would play it: runs the build list frame by frame and passes
// typed commands to the scripts. An optional first argument names the PlayerPrefs file.
public static class Program
{
	public static void Main (string[] args)
	{
		if (args.Length > 0)
			PlayerPrefs.Open (args [0]);
		Engine.Boot (Scenes.buildList);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			try {
				Do (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
	}

	// click Type.Method [arg], tilt X, wait SECONDS, show
	public static void Do (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		if (w [0] == "click")
			Click (w [1], w.Length > 2 ? w [2] : null);
		else if (w [0] == "tilt")
			Input.acceleration = new Vector3 (float.Parse (w [1], CultureInfo.InvariantCulture), 0, 0);
		else if (w [0] == "wait")
			Engine.Run (float.Parse (w [1], CultureInfo.InvariantCulture));
		else if (w [0] == "show")
			Show ();
		else
			Console.WriteLine ("commands: click Type.Method [arg], tilt X, wait SECONDS, show");
	}

	// A button press: the public method on the active script of that type.
	static void Click (string target, string arg)
	{
		string[] name = target.Split ('.');
		Type type = typeof (StartGame).Assembly.GetType (name [0]);
		MethodInfo method = type?.GetMethod (name [1]);
		UnityEngine.Object script = type == null ? null : UnityEngine.Object.FindObjectOfType (type);
		if (method == null || script == null) {
			Console.WriteLine ("no active " + target);
			return;
		}
		ParameterInfo[] p = method.GetParameters ();
		method.Invoke (script, p.Length == 0 ? null : new[] { Convert.ChangeType (arg, p [0].ParameterType, CultureInfo.InvariantCulture) });
	}

	static void Show ()
	{
		Console.WriteLine ("scene: " + Engine.buildList [Application.loadedLevel].name + " (" + Application.loadedLevel + ")");
		List<string> open = new List<string> ();
		foreach (GameObject go in Scenes.shown)
			if (go.activeInHierarchy)
				open.Add (go.name);
		Console.WriteLine ("open: " + string.Join (", ", open));
		foreach (GameObject go in Engine.objects)
			if (go.activeInHierarchy && go.GetComponent<Text> () != null)
				Console.WriteLine ("text " + go.name + ": " + go.GetComponent<Text> ().text);
		List<string> prefs = new List<string> ();
		foreach (var pair in PlayerPrefs.saved)
			prefs.Add (pair.Key + "=" + Convert.ToString (pair.Value, CultureInfo.InvariantCulture));
		Console.WriteLine ("prefs: " + string.Join (", ", prefs));
	}
}
