// Stand-in for the Unity engine's API, written from the scripts' calls: objects, components, scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Objects live in Host.scene, which each GameObject joins when built; Instantiate builds
	/// clones through Copy.
	/// </summary>
	public class Object {

		public string name;

		// A live copy of a GameObject at position; only the identity rotation is ever passed
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			if (original == null)
				throw new ArgumentException ("The Object you want to instantiate is null.");
			// Only a GameObject can be copied here, and the rotation argument is ignored, while
			// Unity also clones components and applies the rotation.
			GameObject clone = ((GameObject)original).Copy (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.eulerAngles = new Vector3 (0, 0, 0);
			return clone;
		}

		// The object and its children leave the scene at the end of the frame
		public static void Destroy (Object obj) {
			// A component passed here fails the cast, whereas Unity removes just that component.
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			foreach (Transform child in gameObject.transform)
				Destroy (child.gameObject);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.scene.Find (gameObject => gameObject.tag == tag);
		}

		// Each component copied field by field, children too
		internal GameObject Copy (string name) {
			GameObject clone = new GameObject (name);
			clone.tag = tag;
			clone.layer = layer;
			clone.components.Clear ();
			foreach (Component component in components)
				clone.components.Add (component.Copy (clone));
			clone.transform = clone.GetComponent<Transform> ();
			foreach (Transform child in transform)
				child.gameObject.Copy (child.gameObject.name).transform.parent = clone.transform;
			return clone;
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem> (); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		internal virtual Component Copy (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		// Calls the method by name after time seconds of game time
		public void Invoke (string methodName, float time) {
			Host.invokes.Add (new Host.Pending { target = this, method = methodName, due = Host.time + time, rate = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Host.invokes.Add (new Host.Pending { target = this, method = methodName, due = Host.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component, IEnumerable {

		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		private Vector3 localPosition;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform> ();

		// World position, following the parent
		public Vector3 position {
			// Only the parent's position is added; unlike Unity, its rotation and scale have no
			// effect.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = eulerAngles + eulers;
		}

		// A copy of the list, so a child may be destroyed while the loop runs
		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}

		internal override Component Copy (GameObject owner) {
			Transform copy = (Transform)base.Copy (owner);
			copy.parentTransform = null;
			copy.children = new List<Transform> ();
			return copy;
		}
	}
}
