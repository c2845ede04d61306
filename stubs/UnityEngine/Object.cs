// Stand-in for the Unity engine: objects, components, behaviours and transforms, only as far as
// the scripts in src/ use them. There is no renderer; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		/// <summary>
		/// Removes the object and its children t seconds of game time later.
		/// </summary>
		public static void Destroy(Object obj, float t) {
			Host.doomed.Add(((GameObject)obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Host.Live().SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Copies the object with its children and components. A field that points into the
		/// original, alone or in a List, points into the copy. The copy is placed and active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (object o in copies.Values) {
				Repoint(o, copies);
			}
			copy.transform.up = null;
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.activeSelf = true;
			Console.WriteLine(copy.name + " made at " + position);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> copies) {
			GameObject copy = (GameObject)original.MemberwiseClone();
			copies[original] = copy;
			Host.objects.Add(copy);
			foreach (Component c in original.components) {
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour) {
					((MonoBehaviour)clone).started = false;
				}
				copies[c] = clone;
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copies);
			}
			return copy;
		}

		static void Repoint(object o, Dictionary<object, object> copies) {
			for (Type t = o.GetType(); t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(o);
					if (value is IList && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
						IList list = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value) {
							list.Add(item != null && copies.ContainsKey(item) ? copies[item] : item);
						}
						f.SetValue(o, list);
					} else if (value is Object && copies.ContainsKey(value)) {
						f.SetValue(o, copies[value]);
					}
				}
			}
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool destroyed;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			Host.Step(this, routine);
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A child's position and rotation are its parent's combined with its local ones.
	/// </summary>
	public class Transform : Component {

		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if (up != null) {
					up.children.Remove(this);
				}
				up = value;
				if (up != null) {
					up.children.Add(this);
				}
				position = p;
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Moves along the world axes: no object in the scene is turned, so they are its own axes too.
		/// </summary>
		public void Translate(float x, float y, float z) {
			position += new Vector3(x, y, z);
		}
	}
}
