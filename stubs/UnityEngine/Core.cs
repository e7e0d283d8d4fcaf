// Stand-in for the Unity engine: objects, components and behaviours, with their Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Instantiate ((Object)original);
		}

		// Copies a game object with its components and children; the copy is active.
		public static Object Instantiate (Object original)
		{
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name = original.name + "(Clone)";
			// The copy is always made active here, unlike Unity, where a clone keeps the
			// original's active state.
			copy.SetActive (true);
			return copy;
		}

		// The object goes at the end of the frame.
		public static void Destroy (Object obj)
		{
			// Only game objects are queued; destroying a component does nothing here, unlike
			// Unity, which removes it.
			if (obj is GameObject go && !Engine.doomed.Contains (go))
				Engine.doomed.Add (go);
		}

		// The first active and enabled component of that type (host side).
		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c) && Engine.Live (c))
						return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();
		internal bool destroyed;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only Awake can follow activation here; OnEnable and OnDisable, which Unity sends,
			// are never called.
			activeSelf = value;
			if (value)
				Engine.Wake (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject go = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			go.transform.SetParent (parent);
			go.transform.localPosition = transform.localPosition;
			go.transform.localEulerAngles = transform.localEulerAngles;
			go.transform.localScale = transform.localScale;
			for (int i = 1; i < components.Count; i++)
				go.components.Add (components [i].Clone (go));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Clone (GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		public List<Transform> children = new List<Transform> ();

		// The parent's position plus localPosition.
		public Vector3 position {
			// Parent rotation and scale are ignored here, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// Follows the yaw of localEulerAngles.
		public Vector3 forward {
			get {
				// Only yaw counts here; Unity's forward also follows pitch, roll and the parents'
				// rotation.
				double yaw = localEulerAngles.y * Math.PI / 180;
				return new Vector3 ((float)Math.Sin (yaw), 0, (float)Math.Cos (yaw));
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform Find (string n)
		{
			// Only direct children match by name; a path with slashes, which Unity's Find follows,
			// finds nothing here.
			return children.Find (c => c.gameObject.name == n);
		}

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine
		{
			public IEnumerator body;
			public long frame;
			public double due;
		}

		internal bool awoken, started;
		internal List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>> ();
		internal List<Routine> routines = new List<Routine> ();

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// Calls the method by name after that many seconds of scaled time.
		public void Invoke (string methodName, float time)
		{
			invokes.Add (new KeyValuePair<double, string> (Engine.time + time, methodName));
		}

		// Runs to the first yield now, then on later frames.
		public void StartCoroutine (IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			if (Resume (r))
				routines.Add (r);
		}

		static bool Resume (Routine r)
		{
			r.frame = Engine.frame;
			if (!r.body.MoveNext ())
				return false;
			r.due = Engine.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		// Due Invoke calls, then coroutines whose wait is over: the next frame, the seconds or the load.
		internal void Tick ()
		{
			foreach (var call in invokes.ToArray ())
				if (call.Key <= Engine.time && Engine.Live (this) && invokes.Remove (call))
					Engine.Send (this, call.Value);
			foreach (Routine r in routines.ToArray ())
				if (r.frame < Engine.frame && r.due <= Engine.time && !(r.body.Current is AsyncOperation op && !op.isDone)
					&& Engine.Live (this) && !Resume (r))
					routines.Remove (r);
		}

		internal override Component Clone (GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone (owner);
			b.awoken = b.started = false;
			b.invokes = new List<KeyValuePair<double, string>> ();
			b.routines = new List<Routine> ();
			return b;
		}
	}
}
