// Stand-in for the Unity engine: physics, animation, audio, cameras and terrain components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		/// <summary>
		/// Boxes here ignore the transform's rotation and scale, unlike Unity's box colliders.
		/// </summary>
		internal bool Overlaps (BoxCollider o)
		{
			Vector3 d = transform.position + center - o.transform.position - o.center;
			return Math.Abs (d.x) * 2 < size.x + o.size.x && Math.Abs (d.y) * 2 < size.y + o.size.y && Math.Abs (d.z) * 2 < size.z + o.size.z;
		}
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// Keeps the parameters set, for the host to read.
	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();

		/// <summary>
		/// Parameters are only recorded here; Unity's Animator would also run its states and
		/// transitions.
		/// </summary>
		public void SetTrigger (string name) { parameters [name] = true; }
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Play only sets the flag and makes no sound, unlike Unity.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5, aspect = 1.5f;

		// The first enabled camera tagged MainCamera.
		public static Camera main {
			get { return (Camera)Engine.objects.Find (g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera> ()?.enabled == true)?.GetComponent<Camera> (); }
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class Texture2D : Object
	{
	}

	public class SplatPrototype
	{
		public Texture2D texture;
	}

	public class TerrainData : Object
	{
		public SplatPrototype[] splatPrototypes;
		public float[,,] alphamaps = new float[0, 0, 0];

		public int alphamapWidth { get { return alphamaps.GetLength (1); } }
		public int alphamapHeight { get { return alphamaps.GetLength (0); } }

		public float[,,] GetAlphamaps (int x, int y, int width, int height)
		{
			float[,,] part = new float[height, width, alphamaps.GetLength (2)];
			for (int i = 0; i < height; i++)
				for (int j = 0; j < width; j++)
					for (int k = 0; k < part.GetLength (2); k++)
						part [i, j, k] = alphamaps [y + i, x + j, k];
			return part;
		}

		public void SetAlphamaps (int x, int y, float[,,] map)
		{
			for (int i = 0; i < map.GetLength (0); i++)
				for (int j = 0; j < map.GetLength (1); j++)
					for (int k = 0; k < map.GetLength (2); k++)
						alphamaps [y + i, x + j, k] = map [i, j, k];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		// The first active terrain.
		public static Terrain activeTerrain {
			get { return (Terrain)Object.FindObjectOfType (typeof (Terrain)); }
		}
	}
}
