// Stand-in of the Unity engine, not Unity itself: the host's side, by which the example and the
// tests play Unity's part. Scenes are registered in build order and built in code; each frame runs
// Awake, Start, Update, the coroutines, the triggers and OnGUI, then a level that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Host {
		// The loaded scene's objects.
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<string> order = new List<string> ();
		internal static string pending;
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<Routine> routines = new List<Routine> ();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		internal class Routine {
			public IEnumerator steps;
			public float wakeTime;
		}

		public static void AddScene (string name, Action build) {
			if (!scenes.ContainsKey (name))
				order.Add (name);
			scenes [name] = build;
		}

		// A name with no registered scene gives an empty scene.
		public static void Load (string name) {
			objects = new List<GameObject> ();
			routines.Clear ();
			touching.Clear ();
			Application.loadedLevelName = name;
			if (scenes.ContainsKey (name))
				scenes [name] ();
		}

		public static void Frame (float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.last = Input.held;
			Input.held = new HashSet<KeyCode> (keys);
			foreach (MonoBehaviour script in Active<MonoBehaviour> ().Where (s => !s.awoken)) {
				script.awoken = true;
				script.Call ("Awake", null);
			}
			foreach (MonoBehaviour script in Active<MonoBehaviour> ().Where (s => s.enabled && !s.started)) {
				script.started = true;
				script.Call ("Start", null);
			}
			foreach (MonoBehaviour script in Active<MonoBehaviour> ().Where (s => s.enabled && s.started))
				script.Call ("Update", null);
			foreach (Routine routine in routines.Where (r => r.wakeTime <= Time.time).ToList ())
				if (routines.Contains (routine))	// not stopped by one resumed before it
					Resume (routine);
			Touch ();
			GUI.drawn.Clear ();
			foreach (MonoBehaviour script in Active<MonoBehaviour> ().Where (s => s.enabled))
				script.Call ("OnGUI", null);
			if (pending != null) {
				string name = pending;
				pending = null;
				Load (name);
			}
		}

		// Runs a coroutine to its next WaitForSeconds.
		internal static void Resume (Routine routine) {
			routines.Remove (routine);
			if (routine.steps.MoveNext ()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.wakeTime = Time.time + (wait == null ? 0 : wait.seconds);
				routines.Add (routine);
			}
		}

		// The components of the active objects.
		private static List<T> Active<T> () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		// OnTriggerEnter2D reaches both objects when two enabled boxes start to overlap.
		private static void Touch () {
			List<BoxCollider2D> boxes = Active<BoxCollider2D> ().FindAll (b => b.enabled);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Overlap (boxes [i].transform, boxes [j].transform)) {
						now.Add ((boxes [i], boxes [j]));
						if (!touching.Contains ((boxes [i], boxes [j]))) {
							boxes [i].gameObject.Send ("OnTriggerEnter2D", boxes [j]);
							boxes [j].gameObject.Send ("OnTriggerEnter2D", boxes [i]);
						}
					}
			touching = now;
		}

		private static bool Overlap (Transform a, Transform b) {
			return Math.Abs (a.position.x - b.position.x) * 2 < Math.Abs (a.localScale.x) + Math.Abs (b.localScale.x)
				&& Math.Abs (a.position.y - b.position.y) * 2 < Math.Abs (a.localScale.y) + Math.Abs (b.localScale.y);
		}
	}
}
