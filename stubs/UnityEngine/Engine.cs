// Stand-in for the engine's player loop (UnityEngine): scenes and prefab templates that the start
// registers, the frame (Awake, Start, Update, coroutines, 2D trigger contacts, destroys, scene
// change) and what the engine prints. Not the engine: only what the game and the start need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<Action> later = new List<Action> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		internal static string nextScene;
		public static string sceneName;
		public static bool quit;
		public static readonly List<string> printed = new List<string> ();

		// Everything a player would see or hear change goes through here.
		public static void Print (string line) {
			printed.Add (line);
			Console.WriteLine (line);
		}

		public static void AddScene (string name, Action build) {
			scenes [name] = build;
		}

		// Takes an object tree out of the scene, to serve as a prefab.
		public static GameObject Template (GameObject go) {
			go.template = true;
			foreach (Transform child in go.transform.children)
				Template (child.gameObject);
			objects.Remove (go);
			return go;
		}

		// Runs an action at the start of the next frame, as a service's callback would arrive.
		public static void Later (Action action) {
			later.Add (action);
		}

		public static void Reset () {
			objects.Clear ();
			destroyQueue.Clear ();
			coroutines.Clear ();
			later.Clear ();
			contacts.Clear ();
			printed.Clear ();
			PlayerPrefs.DeleteAll ();
			InAppStore.paid = false;
			nextScene = sceneName = null;
			quit = false;
			Time.frameCount = 0;
		}

		internal static IEnumerable<GameObject> Live () {
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.destroyed && go.activeInHierarchy)
					yield return go;
			}
		}

		public static void LoadScene (string name) {
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && !go.keep)
					Kill (go);
			}
			contacts.Clear ();
			sceneName = name;
			Print ("scene: " + name);
			scenes [name] ();
		}

		static void Kill (GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray ())
				Kill (child.gameObject);
			objects.Remove (go);
		}

		internal static void Wake (GameObject root) {
			if (!root.activeInHierarchy || root.template)
				return;
			foreach (Component c in root.components.ToArray ()) {
				if (!c.awoken) {
					c.awoken = true;
					Call (c, "Awake");
				}
			}
			foreach (Transform child in root.transform.children.ToArray ())
				Wake (child.gameObject);
		}

		static void Call (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && !c.destroyed)
				m.Invoke (c, args);
		}

		static IEnumerable<Component> Behaviours () {
			foreach (GameObject go in Live ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy)
						yield return c;
				}
			}
		}

		public static void Frame (Touch[] touches = null, bool back = false) {
			Input.touches = touches ?? new Touch[0];
			Input.back = back;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			List<Action> due = later;
			later = new List<Action> ();
			foreach (Action a in due)
				a ();
			// Awake runs here, at the start of the next Frame, for objects created since the last
			// one. Unity calls Awake during Instantiate or scene load instead.
			foreach (GameObject go in Live ())
				if (go.transform.parent == null)
					Wake (go);
			// Disabled behaviours still get Start and Update here; Unity skips them.
			foreach (Component c in Behaviours ()) {
				if (!c.started) {
					c.started = true;
					Call (c, "Start");
				}
			}
			foreach (Component c in Behaviours ()) {
				if (c.started)
					Call (c, "Update");
			}
			RunCoroutines ();
			Triggers ();
			foreach (Object o in destroyQueue.ToArray ()) {
				if (o is GameObject go) {
					go.transform.parent = null;
					Kill (go);
				} else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			destroyQueue.Clear ();
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				LoadScene (name);
			}
		}

		static void RunCoroutines () {
			foreach (var routine in coroutines.ToArray ()) {
				if (routine.Key == null || !routine.Key.gameObject.activeInHierarchy) {
					coroutines.Remove (routine);
				} else if (!(routine.Value.Current is WWW www && !www.isDone) && !routine.Value.MoveNext ()) {
					coroutines.Remove (routine);
				}
			}
		}

		// Sends OnTriggerEnter2D to both sides when two circles begin to overlap.
		static void Triggers () {
			// Every overlapping pair of circles gets the call here. Unity also needs a trigger
			// collider and a Rigidbody2D, and it sends OnTriggerStay2D and OnTriggerExit2D, which
			// this stub never does.
			var colliders = new List<Collider2D> ();
			foreach (GameObject go in Live ()) {
				Collider2D c = go.GetComponent<Collider2D> ();
				if (c != null)
					colliders.Add (c);
			}
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					Vector3 d = a.transform.position - b.transform.position;
					d.z = 0;
					if (d.magnitude >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					if (contacts.Contains ((a, b)) || contacts.Contains ((b, a)))
						continue;
					foreach (Component c in a.gameObject.components.ToArray ())
						Call (c, "OnTriggerEnter2D", b);
					foreach (Component c in b.gameObject.components.ToArray ())
						Call (c, "OnTriggerEnter2D", a);
				}
			}
			contacts = now;
		}
	}
}
