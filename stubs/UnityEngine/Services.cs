// Stand-in for the engine's input, camera, physics, rendering, sound, animation, storage and web
// classes (UnityEngine). Not the engine: only the members the game and the start call; nothing is
// drawn or heard, what would change is printed instead.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// The start sets the touches and the back key of each frame.
	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static bool back;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index) {
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key) {
			return back;
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return 1f / 60f; }
		}

		public static float time;
		public static int frameCount;
	}

	public static class Screen {
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	// Orthographic, looking along +z; orthographicSize is half the height in world units.
	public class Camera : Component {
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.Live ()) {
					if (go.tag == "MainCamera" && go.GetComponent<Camera> () != null)
						return go.GetComponent<Camera> ();
				}
				return null;
			}
		}

		float Unit {
			get { return orthographicSize * 2 / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray { origin = ScreenToWorldPoint (new Vector3 (p.x, p.y, nearClipPlane)), direction = Vector3.forward };
		}
	}

	// Stand-in for a box collider: a rectangle of size around the object, which rays hit.
	public class BoxCollider : Component {
		public Vector2 size = new Vector2 (1, 1);
	}

	// A circle of radius around the object, for 2D trigger contacts.
	public class Collider2D : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		// Hits the nearest active box that holds the ray's point, within maxDistance along z.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit ();
			float best = maxDistance;
			foreach (GameObject go in Engine.Live ()) {
				BoxCollider box = go.GetComponent<BoxCollider> ();
				Vector3 p = go.transform.position;
				float distance = p.z - ray.origin.z;
				if (box != null && distance >= 0 && distance <= best
					&& Math.Abs (ray.origin.x - p.x) <= box.size.x / 2 && Math.Abs (ray.origin.y - p.y) <= box.size.y / 2) {
					best = distance;
					hit.transform = go.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class AudioSource : Component {
		int playedFrame = -1;

		// Counts as playing during the frame it was started in.
		public bool isPlaying {
			get { return playedFrame == Time.frameCount; }
		}

		public void Play () {
			playedFrame = Time.frameCount;
			Engine.Print ("sound: " + gameObject.name);
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash;
	}

	// Keeps bools; the current state is Attack, Stop or Idle as they say.
	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public static int StringToHash (string name) {
			int hash = 17;
			foreach (char c in name)
				hash = hash * 31 + c;
			return hash;
		}

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			string state = GetBool ("Attack") ? "Attack" : GetBool ("Stop") ? "Stop" : "Idle";
			return new AnimatorStateInfo { fullPathHash = StringToHash ("Base Layer." + state) };
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString (string key, string value) {
			values [key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Resources {
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject> ();

		public static void Add (string path, GameObject template) {
			templates [path] = Engine.Template (template);
		}

		public static Object Load (string path) {
			return templates [path];
		}
	}

	public static class Application {
		public static string loadedLevelName {
			get { return Engine.sceneName; }
		}

		// Switches at the end of the frame.
		public static void LoadLevel (string name) {
			Engine.nextScene = name;
		}

		public static void OpenURL (string url) {
			Engine.Print ("url: " + url);
		}

		public static void Quit () {
			Engine.Print ("quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Print ("log: " + message);
		}

		public static void LogError (object message) {
			Engine.Print ("error: " + message);
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Environment.MachineName.ToLowerInvariant (); }
		}
	}

	// A real HTTP GET; a coroutine that yields it waits until it is done.
	public class WWW {
		readonly System.Threading.Tasks.Task<string> request;

		public WWW (string url) {
			request = new HttpClient ().GetStringAsync (url);
		}

		public bool isDone {
			get { return request.IsCompleted; }
		}

		public string text {
			get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; }
		}

		public string error {
			get { return request.IsFaulted ? request.Exception.InnerException.Message : null; }
		}
	}
}
