// Stand-in for the Unity engine: the little engine work the scripts rely on (the scene, Awake, Start,
// Update, trigger messages, scene loads) and the hooks by which a host drives it. Not Unity's own surface.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// The live objects, children included; prefabs stay out of it.
		/// </summary>
		public static List<GameObject> Scene = new List<GameObject>();
		public static string SceneName;

		/// <summary>
		/// Set by the host: lays out the scene of the given name.
		/// </summary>
		public static Action<string> LayOut;

		public static void Join(GameObject gameObject) {
			Scene.Add(gameObject);
			foreach (MonoBehaviour script in Scripts(gameObject)) {
				Call(script, "Awake");
			}
			foreach (Transform child in gameObject.transform.children) {
				Join(child.gameObject);
			}
		}

		internal static void Leave(GameObject gameObject) {
			Scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children) {
				Leave(child.gameObject);
			}
		}

		public static void Frame() {
			foreach (GameObject gameObject in Scene.ToList()) {
				foreach (MonoBehaviour script in Scripts(gameObject)) {
					if (!script.started) {
						script.started = true;
						Call(script, "Start");
					}
					Call(script, "Update");
				}
			}
		}

		/// <summary>
		/// Sends OnTriggerEnter2D to the object's scripts with the other object's collider.
		/// </summary>
		public static void Trigger(GameObject gameObject, GameObject other) {
			if (Scene.Contains(other)) {
				foreach (MonoBehaviour script in Scripts(gameObject)) {
					Call(script, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
				}
			}
		}

		internal static void Load(string name) {
			foreach (GameObject gameObject in Scene.Where(root => !root.kept && root.transform.parent == null).ToList()) {
				Object.Destroy(gameObject);
			}
			SceneName = name;
			LayOut(name);
		}

		/// <summary>
		/// The enabled scripts of an object, for as long as it stays in the scene.
		/// </summary>
		private static IEnumerable<MonoBehaviour> Scripts(GameObject gameObject) {
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (Scene.Contains(gameObject) && script.enabled) {
					yield return script;
				}
			}
		}

		private static void Call(MonoBehaviour script, string method, params object[] arguments) {
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}
}
