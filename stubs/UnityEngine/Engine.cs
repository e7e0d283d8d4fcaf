// Stand-in for the Unity engine: the host's side of it, the build list, scene loads and the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static (string name, Action build)[] buildList;
		public static double time;
		public static long frame;
		public static bool quit;
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static bool inFixed;
		internal static int loadPending = -1;
		static bool building;
		static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Starts the program: engine state as new, then the scene at index 0 and its first frame.
		public static void Boot ((string name, Action build)[] scenes)
		{
			buildList = scenes;
			time = frame = 0;
			quit = false;
			Time.timeScale = 1;
			Input.acceleration = new Vector3 ();
			AudioListener.volume = 1;
			Load (0);
			Frame ();
		}

		// Every object of the scene is replaced with the builder's, then woken.
		internal static void Load (int index)
		{
			// Old objects are only flagged destroyed; OnDisable and OnDestroy, which Unity sends
			// on a scene load, are never called here.
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			loadPending = -1;
			Application.loadedLevel = index;
			building = true;
			buildList [index].build ();
			building = false;
			foreach (GameObject go in objects.ToArray ())
				Wake (go);
		}

		// Awake once, when an object is created or first made active.
		internal static void Wake (GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour b && !b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
			foreach (Transform child in go.transform.children.ToArray ())
				Wake (child.gameObject);
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / 0.02f) && !quit; i++)
				Frame ();
		}

		// One frame of 0.02 s.
		public static void Frame ()
		{
			frame++;
			// Every frame is a fixed 0.02 s, scaled, with one FixedUpdate; Unity's frames vary in
			// length and may run zero or several FixedUpdates.
			time += 0.02f * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours ())
				Begin (b);
			if (Time.timeScale > 0) {
				inFixed = true;
				Each ("FixedUpdate");
				inFixed = false;
				Physics ();
			}
			Each ("Update");
			foreach (MonoBehaviour b in Behaviours ())
				if (Live (b))
					b.Tick ();
			Each ("LateUpdate");
			foreach (GameObject go in doomed.ToArray ())
				Remove (go);
			doomed.Clear ();
			if (loadPending >= 0)
				Load (loadPending);
		}

		static void Remove (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				Remove (child.gameObject);
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
						all.Add (b);
			return all;
		}

		static void Each (string method)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (Live (b)) {
					Begin (b);
					Send (b, method);
				}
		}

		// Start once, before a behaviour's first update.
		static void Begin (MonoBehaviour b)
		{
			if (Live (b) && !b.started) {
				b.started = true;
				Send (b, "Start");
			}
		}

		internal static bool Live (Component c)
		{
			return c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		// Calls a method by name, private ones too, as Unity does; an error is printed and the game goes on.
		internal static void Send (MonoBehaviour b, string method, params object[] args)
		{
			var key = (b.GetType (), method);
			if (!methods.TryGetValue (key, out MethodInfo m))
				methods [key] = m = key.Item1.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		// Moves the bodies that are not kinematic, then sends a message once per new or ended contact.
		static void Physics ()
		{
			List<BoxCollider> boxes = new List<BoxCollider> ();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy)
					continue;
				Rigidbody body = go.GetComponent<Rigidbody> ();
				// Bodies move only by their velocity here, with no gravity and no push-back from
				// collisions, unlike Unity.
				if (body != null && !body.isKinematic)
					go.transform.position += body.velocity * 0.02f;
				foreach (Component c in go.components)
					if (c is BoxCollider box && box.enabled)
						boxes.Add (box);
			}
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody> () == null && b.GetComponent<Rigidbody> () == null || !a.Overlaps (b))
						continue;
					now.Add ((a, b));
					if (!contacts.Contains ((a, b)) && !doomed.Contains (a.gameObject) && !doomed.Contains (b.gameObject))
						Touch (a, b, "Enter");
				}
			foreach (var pair in contacts)
				if (!now.Contains (pair) && boxes.Contains (pair.Item1) && boxes.Contains (pair.Item2))
					Touch (pair.Item1, pair.Item2, "Exit");
			contacts = now;
		}

		static void Touch (BoxCollider a, BoxCollider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			if (trigger) {
				Message (a.gameObject, "OnTrigger" + phase, b);
				Message (b.gameObject, "OnTrigger" + phase, a);
			} else if (phase == "Enter") {
				Message (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				Message (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}

		static void Message (GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour b && Live (b))
					Send (b, method, arg);
		}
	}
}
