using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the program anew for a test: the scripts' static fields as at first load, the given saved
// PlayerPrefs, a seeded Random, then the example's build list from the menu.
static class Play
{
	public static void Start (params (string key, int value)[] prefs)
	{
		foreach (Type t in typeof (StartGame).Assembly.GetTypes ())
			if (typeof (MonoBehaviour).IsAssignableFrom (t))
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		StartGame.currentLevel = 2;
		StartGame.setting = true;
		PlayerPrefs.DeleteAll ();
		foreach (var p in prefs)
			PlayerPrefs.SetInt (p.key, p.value);
		UnityEngine.Random.InitState (1);
		Engine.Boot (Scenes.buildList);
	}

	// From the menu into Stage1: the mode's button, then for fuel and time the environment and level.
	public static PlayerMovement Level (string mode, int level = 1, int patch = 0, params (string, int)[] prefs)
	{
		Start (prefs);
		if (mode == "traffic")
			StartGame.sg.ModeTraffic ();
		else {
			if (mode == "fuel")
				StartGame.sg.ModeFuel ();
			else
				StartGame.sg.ModeTime ();
			Engine.Frame ();
			StartGame.sg.PatchSelection (patch);
			StartGame.sg.LevelSelection (level);
		}
		Engine.Run (3.6f);
		return PlayerMovement.pvm;
	}

	// What the action prints, the scripts' prints and the ad stand-ins' lines among it.
	public static string Printed (Action action)
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		action ();
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		return output.ToString ();
	}

	public static void Tilt (float x)
	{
		Input.acceleration = new Vector3 (x, 0, 0);
	}

	// Steers into the oncoming lane at x 4 and rides on until the crash.
	public static void Crash ()
	{
		PlayerMovement.pvm.Accelerate ();
		Engine.Run (2);
		Tilt (0.5f);
		while (PlayerMovement.pvm.transform.position.x < 3 && !PlayerMovement.Isdead)
			Engine.Frame ();
		Tilt (0);
		for (int i = 0; i < 1000 && !PlayerMovement.Isdead; i++)
			Engine.Frame ();
	}
}
