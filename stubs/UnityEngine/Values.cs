// Stand-in for the Unity engine: vectors, maths, colours, time, input and the log.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : new Vector3 (); } }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}
	}

	public static class Mathf
	{
		public static float Clamp01 (float t)
		{
			return t < 0 ? 0 : t > 1 ? 1 : t;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float Max (float a, float b)
		{
			return Math.Max (a, b);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		// The max is excluded.
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so this stub never returns max, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		// 0.02 scaled by timeScale; the fixed 0.02 inside FixedUpdate.
		public static float deltaTime { get { return Engine.inFixed ? 0.02f : 0.02f * timeScale; } }
	}

	public enum KeyCode
	{
		Space
	}

	// The host sets the tilt; it has no keyboard.
	public static class Input
	{
		public static Vector3 acceleration;

		/// <summary>
		/// This stub ignores the axis name and always returns 0, while Unity reads the named input
		/// axis.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			return 0;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return false;
		}
	}
}
