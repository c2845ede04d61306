// Stand-in for the Unity engine: time, screen, input, GUI, player prefs, resources, sound, physics
// settings and the application. What a player would see or hear goes to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {

		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public static class Screen {

		public static int width { get; internal set; }

		public static int height { get; internal set; }
	}

	public static class Input {

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Host.tap != null;
		}
	}

	public class GUIStyle {

		public int fontSize;

		public static GUIStyle none {
			get { return new GUIStyle(); }
		}
	}

	public static class GUI {

		/// <summary>
		/// The first button of the frame whose area holds the frame's tap takes it.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			if (Host.guiTap == null || !position.Contains(Host.guiTap.Value)) {
				return false;
			}
			Host.guiTap = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Host.label = text;
		}
	}

	/// <summary>
	/// Kept in a small text file beside the program, a "key=value" line each.
	/// </summary>
	public static class PlayerPrefs {

		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs() {
			if (prefs == null) {
				prefs = !File.Exists(file) ? new Dictionary<string, int>() :
					File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
			}
			return prefs;
		}

		public static int GetInt(string key) {
			int value;
			Prefs().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			if (GetInt(key) != value) {
				prefs[key] = value;
				Save();
			}
		}

		public static void DeleteAll() {
			Prefs().Clear();
			Save();
		}

		static void Save() {
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources {

		/// <summary>
		/// An AudioClip named after the file Resources/path.* beside the program, or null.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) {
				return null;
			}
			return new AudioClip { name = name };
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			if (clip != null) {
				Console.WriteLine("sound " + clip.name);
			}
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class TextMesh : Component {

		public string text;
	}

	public class Rigidbody : Component {

		public Vector3 velocity;
	}

	/// <summary>
	/// A box: centre relative to its object, and size.
	/// </summary>
	public class Collider : Component {

		public Vector3 center;
		public Vector3 size;
		public bool isTrigger;

		internal Vector3 min {
			get { return transform.position + center - size * 0.5f; }
		}

		internal Vector3 max {
			get { return transform.position + center + size * 0.5f; }
		}

		internal bool Holds(Vector3 p) {
			return p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && p.y >= min.y && p.y <= max.y;
		}

		internal bool Meets(Collider other) {
			return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y
				&& min.z < other.max.z && other.min.z < max.z;
		}
	}

	public static class Physics {

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	/// <summary>
	/// Starts from a fixed seed, so that the same taps give the same road.
	/// </summary>
	public static class Random {

		static System.Random numbers = new System.Random(1);

		public static void InitState(int seed) {
			numbers = new System.Random(seed);
		}

		public static int Range(int min, int max) {
			return numbers.Next(min, max);
		}
	}

	public static class Application {

		public static void LoadLevel(string name) {
			Host.loading = name;
			Console.WriteLine("load " + name);
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		public static void Quit() {
			Host.quit = true;
			Console.WriteLine("quit");
		}
	}
}
