// Stand-in for the Unity engine: the components, values and services the scripts call, with no
// physics, rendering or sound behind them.
using System;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector3 velocity;
		public float angularVelocity;
	}

	public class Collider2D : Component {
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		/// <summary>
		/// Writes the clip's name to the console instead of playing audio as Unity does.
		/// </summary>
		public void Play() {
			Console.WriteLine("Playing " + clip.name);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Camera : Component {
		public static Camera main {
			// With no object tagged MainCamera this throws, while Unity's Camera.main gives null.
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}

		/// <summary>
		/// A plain fixed scale: a hundred screen pixels to a world unit.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3(position.x / 100, position.y / 100, position.z);
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Load(name);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static float value {
			get { return (float)random.NextDouble(); }
		}

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}
}
