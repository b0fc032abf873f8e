// Stand-in for the Unity engine: objects, components and the scene hierarchy, with only the members
// that the game's scripts and the player host call.
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string object_name;
		internal bool destroyed;

		public virtual string name {
			get { return object_name; }
			set { object_name = value; }
		}

		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Casts to GameObject, so in this stub a component passed here throws an
		/// InvalidCastException, whereas Unity destroys just that component.
		/// </summary>
		public static void Destroy (Object o) {
			Player.to_destroy.Add ((GameObject)o);
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal bool kept;
		bool active = true;
		readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public int layer;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		public static GameObject Find (string name) {
			foreach (GameObject g in Player.objects)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		internal Component[] all_components () {
			return components.ToArray ();
		}

		public void SetActive (bool value) {
			active = value;
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Camera camera {
			get { return GetComponent<Camera> (); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		// Instantiate: a copy of this object with its children and components
		internal GameObject copy (Transform parent) {
			GameObject g = new GameObject (name);
			g.active = active;
			g.layer = layer;
			g.transform.position = transform.position;
			g.transform.localScale = transform.localScale;
			g.transform.rotation = transform.rotation;
			g.transform.parent = parent;
			foreach (Component c in components)
				if (!(c is Transform))
					g.components.Add (c.copy (g));
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.copy (g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public Camera camera {
			get { return gameObject.camera; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		internal virtual Component copy (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// In this stub, position is stored as given and does not follow the parent, unlike Unity,
		/// where children move with their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// In this stub, localRotation is the same value as rotation, unlike Unity, where it is
		/// relative to the parent.
		/// </summary>
		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public Transform parent {
			get { return parent_transform; }
			set {
				if (parent_transform != null)
					parent_transform.children.Remove (this);
				parent_transform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Transform FindChild (string name) {
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component copy (GameObject owner) {
			MonoBehaviour b = (MonoBehaviour)base.copy (owner);
			b.started = false;
			return b;
		}
	}
}
