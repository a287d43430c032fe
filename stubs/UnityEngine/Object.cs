// Stand-in for the Unity engine: objects, components and their hierarchy, only as the scripts use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Clones a prefab GameObject (its components with their field values, and its children) into the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			Engine.Join(copy);
			return copy;
		}

		/// <summary>
		/// Takes the object out of the scene at once, where Unity waits until after the current
		/// update; anything but a GameObject fails the cast here, though Unity also destroys
		/// components.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			Engine.Leave(gameObject);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>
		/// A new object stays out of the scene, as a prefab does, until Engine.Join.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(component => component.GetType().Name == type);
		}

		public static GameObject Find(string name) {
			return Engine.Scene.FirstOrDefault(gameObject => gameObject.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Scene.Where(gameObject => gameObject.tag == tag).ToArray();
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name) { tag = tag };
			copy.transform.position = transform.position;
			foreach (Component component in components) {
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy().transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Matches direct children by exact name only; Unity's also follows paths such as "a/b".
		/// </summary>
		public Transform Find(string name) {
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
}
