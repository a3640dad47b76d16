// Stand-in of the Unity engine, not Unity itself: renderers, colliders, sound and placeholder art.
namespace UnityEngine {

	public class Renderer : Behaviour {
		// OnBecameVisible reaches the object's scripts when the renderer turns enabled.
		public override bool enabled {
			get { return base.enabled; }
			set {
				bool shown = value && !base.enabled;
				base.enabled = value;
				if (shown && gameObject != null && gameObject.activeSelf)
					gameObject.Send ("OnBecameVisible");
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class MeshRenderer : Renderer {
	}

	public class Animator : Behaviour {
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {
	}

	public class AudioSource : Behaviour {
		public bool loop;
		// Seconds of the placeholder clip; a sound that does not loop ends after them.
		public float length = 1;
		private bool playing;
		private float startTime;

		public bool isPlaying { get { return playing && (loop || Time.time - startTime < length); } }

		public void Play () {
			playing = true;
			startTime = Time.time;
		}

		public void Stop () {
			playing = false;
		}
	}

	// Blank placeholder art, known by its name.
	public class Sprite {
		public string name;

		public Sprite (string name) {
			this.name = name;
		}
	}

	public class Texture2D {
	}
}
