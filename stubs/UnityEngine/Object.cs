// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, MonoBehaviour
// and Transform. Not the engine: only what the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static Object Instantiate (Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Value is Component c && !(c is Transform))
					Repoint (c, map);
			}
			Engine.Wake (copy);
			return original is GameObject ? copy : map [original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject (source.name);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				// MemberwiseClone copies every field, private and unserialized ones too, and the
				// copy shares the original's lists and its arrays of non-engine types. Engine
				// objects held in lists are also not repointed by Repoint. Unity copies only
				// serialized fields, gives the copy its own lists and arrays, and remaps
				// references inside lists.
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = go;
				clone.awoken = clone.started = false;
				go.components.Add (clone);
				map [c] = clone;
			}
			foreach (Transform child in source.transform.children.ToArray ())
				Copy (child.gameObject, go.transform, map);
			return go;
		}

		// Points the copy's references to objects inside the copied tree at their copies.
		static void Repoint (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (c);
					if (value is Object o && map.TryGetValue (o, out Object copy)) {
						f.SetValue (c, copy);
					} else if (value is Object[] array) {
						var copied = (Object[])array.Clone ();
						for (int i = 0; i < copied.Length; i++) {
							if (copied [i] is Object e && map.TryGetValue (e, out Object ec))
								copied [i] = ec;
						}
						f.SetValue (c, copied);
					}
				}
			}
		}

		public static void Destroy (Object obj) {
			Engine.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj) {
			(obj as GameObject ?? ((Component)obj).gameObject).keep = true;
		}

		// Returns an array of the given type, so "as GameObject[]" works on it.
		public static Object[] FindObjectsOfType (Type type) {
			var found = new List<Object> ();
			foreach (GameObject go in Engine.Live ()) {
				if (type.IsInstanceOfType (go))
					found.Add (go);
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType (c))
						found.Add (c);
				}
			}
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue (found [i], i);
			return (Object[])result;
		}

		public override string ToString () {
			// Gives the bare name here. Unity's ToString adds the type in parentheses.
			return name;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool keep;
		internal bool template;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			// Only the flag changes in this stub. Unity also calls OnEnable or OnDisable on the
			// object's scripts when this changes its active state.
			activeSelf = value;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			Engine.Wake (this);
			return c;
		}

		// Only active objects of the scene are found, as in the engine.
		public static GameObject Find (string name) {
			foreach (GameObject go in Engine.Live ()) {
				if (go.name == name)
					return go;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		// A component's name is its object's.
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Engine.coroutines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (this, routine));
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as in the engine.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform == null) {
					localPosition = value;
				} else {
					Vector3 d = Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
					Vector3 s = parentTransform.lossyScale;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
	}
}
