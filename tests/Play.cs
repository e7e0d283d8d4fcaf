using System;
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
}
