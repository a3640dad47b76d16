// Stand-in of the Unity engine, not Unity itself: game objects, components and scripts, with only
// the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Only the flag changes here, whereas Unity would also call OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Awake waits for the next Host.Frame here, whereas Unity calls it during AddComponent on
		/// an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name) {
			return Host.objects.Find (o => o.active && o.name == name);
		}

		/// <summary>
		/// Any tag string is accepted here, whereas Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.FindAll (o => o.active && o.tag == tag).ToArray ();
		}

		// Calls the message on every script of this object.
		internal void Send (string method, params object[] args) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				script.Call (method, args);
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string name { get { return gameObject.name; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// A message that no script takes is silently dropped here, whereas Unity by default logs
		/// an error.
		/// </summary>
		public void SendMessageUpwards (string methodName) {
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.Send (methodName);
		}
	}

	public class Behaviour : Component {
		public virtual bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Host.Resume (new Host.Routine { steps = routine });
		}

		public void StopCoroutine (IEnumerator routine) {
			Host.routines.RemoveAll (r => r.steps == routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}

		// Calls a message such as Update or OnTriggerEnter2D where the script declares it.
		internal void Call (string method, object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent;

		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 (Wrap (eulerAngles.x + x), Wrap (eulerAngles.y + y), Wrap (eulerAngles.z + z));
		}

		// A step in local space; of the turns only the one about Y, the one the scripts make, applies.
		public void Translate (float x, float y, float z) {
			double a = eulerAngles.y * System.Math.PI / 180;
			position.x += (float)(x * System.Math.Cos (a) + z * System.Math.Sin (a));
			position.y += y;
			position.z += (float)(z * System.Math.Cos (a) - x * System.Math.Sin (a));
		}

		private static float Wrap (float angle) {
			return (angle % 360 + 360) % 360;
		}
	}
}
