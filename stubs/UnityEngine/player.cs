// Stand-in for the Unity engine: time, screen, input, log, scene loading and the frame loop. The host
// (the player) sets time, screen and input before each frame, registers how each scene is built and
// runs the frames.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float fixedTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static readonly bool[] mouse_button = new bool[3];
		public static bool escape;

		public static bool GetMouseButton (int button) {
			return mouse_button[button];
		}

		public static bool GetKey (KeyCode key) {
			return escape;
		}
	}

	public static class Debug {
		// the player log
		public static void Log (object message) {
			System.Console.Error.WriteLine (message);
		}
	}

	public static class Application {
		public static bool quit;

		public static void LoadLevel (string scene) {
			Player.scene_to_load = scene;
		}

		public static void Quit () {
			quit = true;
		}
	}

	public static class Player {
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> to_destroy = new List<GameObject> ();
		internal static string scene_to_load;
		public static int exceptions;

		// a prefab: made outside the scene, only copied into it
		public static GameObject prefab (GameObject g) {
			objects.Remove (g);
			foreach (Transform child in g.transform.children)
				prefab (child.gameObject);
			return g;
		}

		static void remove (GameObject g) {
			g.destroyed = true;
			objects.Remove (g);
			foreach (Transform child in g.transform.children)
				remove (child.gameObject);
		}

		// removes every object not kept by DontDestroyOnLoad and builds the scene
		public static void load (string scene) {
			scene_to_load = null;
			foreach (GameObject g in objects.ToArray ())
				if (g.transform.parent == null && !g.kept)
					remove (g);
			scenes[scene] ();
		}

		public static void frame (float delta_time) {
			Time.deltaTime = delta_time;
			Time.fixedTime += delta_time;
			GameObject[] scene = objects.ToArray ();
			foreach (GameObject g in scene)
				foreach (Component c in g.all_components ())
					if (c is MonoBehaviour b && g && g.activeInHierarchy && !b.started) {
						b.started = true;
						call (b, "Start");
					}
			foreach (GameObject g in scene)
				foreach (Component c in g.all_components ())
					if (c is MonoBehaviour b && g && g.activeInHierarchy && b.started)
						call (b, "Update");
			foreach (GameObject g in to_destroy) {
				if (g.transform.parent != null)
					g.transform.parent.children.Remove (g.transform);
				remove (g);
			}
			to_destroy.Clear ();
			if (scene_to_load != null)
				load (scene_to_load);
		}

		// as in Unity, an exception in a script is logged and the frame goes on
		static void call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (b, null);
			} catch (TargetInvocationException e) {
				exceptions++;
				Debug.Log (e.InnerException);
			}
		}
	}
}
