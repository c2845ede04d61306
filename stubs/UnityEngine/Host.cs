// Stand-in for the Unity engine: the player loop, with a plain box physics step, taps and scene
// loading. The start drives it through this class; there is no renderer, audio device or physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject target, float at)> doomed = new List<(GameObject, float)>();
		internal static Vector3? tap;
		internal static Vector3? guiTap;
		internal static string loading;
		static List<(MonoBehaviour owner, IEnumerator steps, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Queue<Vector3> taps = new Queue<Vector3>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool quit;

		/// <summary>
		/// The text of the last GUI.Label drawn in this frame.
		/// </summary>
		public static string label;

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>
		/// Queues a tap at pixel (x, y), counted from the top left, for the next frame without one.
		/// </summary>
		public static void Tap(float x, float y) {
			taps.Enqueue(new Vector3(x, y, 0));
		}

		/// <summary>
		/// Empties the scene and the clock.
		/// </summary>
		public static void Clear() {
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			taps.Clear();
			loading = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
		}

		internal static GameObject[] Live() {
			return objects.Where(o => o.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// One frame of 1/60 s times Time.timeScale: Start, physics, Update, coroutines, OnGUI, then
		/// the destroyed objects and a level load.
		/// </summary>
		public static void Frame() {
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			tap = taps.Count > 0 ? taps.Dequeue() : (Vector3?)null;
			guiTap = tap;
			label = null;
			Send("Start");
			Simulate();
			Send("Update");
			foreach (var r in routines.ToArray()) {
				if (Time.time >= r.at || r.owner.gameObject.destroyed) {
					routines.Remove(r);
					if (!r.owner.gameObject.destroyed) {
						Step(r.owner, r.steps);
					}
				}
			}
			Send("OnGUI");
			foreach (var d in doomed.ToArray()) {
				if (Time.time >= d.at) {
					doomed.Remove(d);
					Remove(d.target);
				}
			}
			if (loading != null) {
				foreach (GameObject o in objects.ToArray()) {
					if (!Kept(o)) {
						Remove(o);
					}
				}
				string name = loading;
				loading = null;
				scenes[name]();
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator steps) {
			if (steps.MoveNext()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add((owner, steps, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		static bool Kept(GameObject o) {
			return o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));
		}

		static void Remove(GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			foreach (Transform child in o.transform.children) {
				Remove(child.gameObject);
			}
		}

		/// <summary>
		/// Calls the message on the active behaviours; Start once, before a behaviour's first Update.
		/// </summary>
		static void Send(string message) {
			foreach (GameObject o in Live()) {
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) {
					if (!o.activeInHierarchy || o.destroyed || b.started == (message == "Start")) {
						continue;
					}
					b.started = true;
					Call(b, message);
				}
			}
		}

		static void Call(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(b, args);
			}
		}

		/// <summary>
		/// A Rigidbody over a solid box, at or below its top, rests on the top; otherwise it falls
		/// under gravity. Its box coming into a trigger box sends OnTriggerEnter to both objects.
		/// </summary>
		static void Simulate() {
			GameObject[] live = Live();
			Collider[] boxes = live.SelectMany(o => o.components.OfType<Collider>()).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (GameObject o in live) {
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body == null) {
					continue;
				}
				Vector3 p = o.transform.position;
				Collider floor = boxes.FirstOrDefault(c => !c.isTrigger && c.gameObject != o && c.Holds(p));
				if (floor != null) {
					p.y = floor.max.y;
					body.velocity.y = 0;
				} else {
					body.velocity += Physics.gravity * Time.deltaTime;
				}
				o.transform.position = p + body.velocity * Time.deltaTime;
				Collider own = o.GetComponent<Collider>();
				foreach (Collider trigger in boxes) {
					if (own == null || !trigger.isTrigger || trigger.gameObject == o || !own.Meets(trigger)) {
						continue;
					}
					now.Add((own, trigger));
					if (!touching.Contains((own, trigger))) {
						Tell(trigger.gameObject, own);
						Tell(o, trigger);
					}
				}
			}
			touching = now;
		}

		static void Tell(GameObject o, Collider other) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) {
				Call(b, "OnTriggerEnter", other);
			}
		}
	}
}
