// Stand-in of the Unity engine, not Unity itself: values, time, keys, logging, GUI and levels,
// with only the members that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = System.Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Space, F, R, X, Z }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return held.Contains (key) && !last.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return !held.Contains (key) && last.Contains (key);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return System.Math.Abs (f);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			// Writes to standard output, where Unity writes to its console and log.
			System.Console.WriteLine (message);
		}
	}

	public static class GUI {
		// What was drawn in the last frame.
		public static List<string> drawn = new List<string> ();

		/// <summary>
		/// The position is ignored and the text only recorded for the frame, whereas Unity draws it
		/// on screen.
		/// </summary>
		public static void Label (Rect position, string text) {
			drawn.Add (text);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// Build order; -1 for a level with no registered scene.
		public static int loadedLevel { get { return Host.order.IndexOf (loadedLevelName); } }

		// The level changes at the end of the frame.
		public static void LoadLevel (string name) {
			Host.pending = name;
		}

		public static void LoadLevel (int index) {
			Host.pending = Host.order [index];
		}
	}
}
