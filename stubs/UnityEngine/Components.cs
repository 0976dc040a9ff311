// Stand-in for the Unity engine's API, written from the scripts' calls: the built-in components.
namespace UnityEngine {

	public class Renderer : Component {

		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {

		public Color color = new Color (1, 1, 1);
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class GUIText : Component {

		public string text;
	}

	// Its time advances while it plays
	public class AudioSource : Component {

		public float time;
		internal bool playing;

		public void Play () {
			playing = true;
		}
	}

	// Moves its object by velocity every frame
	public class Rigidbody2D : Component {

		public Vector2 velocity;
	}

	// A box around its object's position, of a size that the host sets
	public class Collider2D : Component {

		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (Collider2D other) {
			Vector3 distance = transform.position - other.transform.position;
			return Mathf.Abs (distance.x) * 2 < size.x + other.size.x && Mathf.Abs (distance.y) * 2 < size.y + other.size.y;
		}

		// Where along the ray, within distance, it first touches the box; -1 where it doesn't
		internal float Hit (Vector2 origin, Vector2 direction, float distance) {
			float near = 0;
			float far = distance;
			float[] from = { origin.x, origin.y };
			float[] along = { direction.x, direction.y };
			float[] centre = { transform.position.x, transform.position.y };
			float[] half = { size.x / 2, size.y / 2 };
			for (int i = 0; i < 2; i++) {
				if (along[i] == 0) {
					if (Mathf.Abs (from[i] - centre[i]) > half[i])
						return -1;
					continue;
				}
				float t1 = (centre[i] - half[i] - from[i]) / along[i];
				float t2 = (centre[i] + half[i] - from[i]) / along[i];
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class ParticleSystem : Component {
	}

	public struct RaycastHit2D {

		public Collider2D collider;
	}

	public static class Physics2D {

		// The first collider on a layer of the mask that the ray touches; a zero direction tests the origin alone
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			float length = (float)System.Math.Sqrt (direction.x * direction.x + direction.y * direction.y);
			if (length > 0)
				direction = new Vector2 (direction.x / length, direction.y / length);
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in Host.scene) {
				Collider2D collider = gameObject.GetComponent<Collider2D> ();
				if (collider == null || (layerMask & 1 << gameObject.layer) == 0)
					continue;
				float at = collider.Hit (origin, direction, distance);
				if (at >= 0 && at < nearest) {
					nearest = at;
					hit.collider = collider;
				}
			}
			return hit;
		}
	}
}
