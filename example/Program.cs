// The host's part of the game: builds in code the "Gameplay" scene that Unity would load, and runs
// it on the engine's stand-in with taps and time read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {

	static int frames;

	/// <summary>
	/// Arguments: the screen's width and height in pixels (480 800 unless given).
	/// </summary>
	public static void Main(string[] args) {
		Open(args.Length > 1 ? int.Parse(args[0]) : 480, args.Length > 1 ? int.Parse(args[1]) : 800);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Makes the ad object, whose Start keeps it across loads, then registers and loads Gameplay.
	/// </summary>
	public static void Open(int width, int height) {
		Host.Clear();
		Host.SetScreen(width, height);
		Host.AddScene("Gameplay", Gameplay);
		new GameObject("Ads").AddComponent<GoogleMobileAdsScript>();
		Host.Frame();
		Application.LoadLevel("Gameplay");
		Host.Frame();
		frames = 0;
	}

	/// <summary>
	/// "tap X Y" taps pixel (X, Y) from the top left in the next frame; "wait S" runs S seconds of
	/// frames, then prints the time, Phase, Score, the best score and the car's position.
	/// </summary>
	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 3 && words[0] == "tap") {
			Host.Tap(Number(words[1]), Number(words[2]));
			Run(1);
		} else if (words.Length == 2 && words[0] == "wait") {
			Run((int)Math.Round(Number(words[1]) * 60));
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F2} s: Phase {1}, Score {2}, best {3}, car at {4}",
				frames / 60f, Ball.Phase, Ball.Score, PlayerPrefs.GetInt("best"), GameObject.FindObjectOfType<Ball>().transform.position));
		} else if (words.Length > 0) {
			Console.WriteLine("unknown command: " + line);
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Run(int count) {
		for (int i = 0; i < count && !Host.quit; i++) {
			Host.Frame();
			frames++;
		}
	}

	/// <summary>
	/// The scene, each object wired the way the scripts read it.
	/// </summary>
	static void Gameplay() {
		// The car rests at y = 2.5 on the start block, whose top is level with the tiles'.
		Solid(new GameObject("Start block"));
		GameObject car = new GameObject("Ball");
		car.transform.position = new Vector3(0, 2.5f, 0);
		car.AddComponent<Rigidbody>();
		Box(car, new Vector3(0, 0.25f, 0), new Vector3(0.5f, 0.5f, 0.5f), false);
		Ball ball = car.AddComponent<Ball>();
		ball.car = Child("car", car, Vector3.zero).transform;
		ball.carModel = Child("carModel", car, Vector3.zero).transform;
		ball.SoundOn = Child("SoundOn", car, Vector3.zero);
		ball.SoundOff = Child("SoundOff", car, Vector3.zero);
		ball.colorRef = Child("colorRef", car, Vector3.zero);
		ball.soundStart = Source(car, "start");
		ball.soundGo = Source(car, "go");
		ball.soundSkid = Source(car, "skid");
		ball.soundBreak = Source(car, "break");
		ball.scor = new GUIStyle();

		// The tile prefab, kept out of play. Particule and Cifra are the diamond's siblings, as the
		// digit goes on rising after the diamond hides itself.
		GameObject cub = new GameObject("Cub");
		Solid(cub);
		Box(cub, new Vector3(0, 3, 0), new Vector3(2, 1, 2), true);
		Block block = cub.AddComponent<Block>();
		block.roads = new List<GameObject>();
		for (int i = 0; i < 4; i++) {
			block.roads.Add(Child("road" + i, cub, Vector3.zero));
		}
		block.diamond = Child("diamond", cub, new Vector3(0, 3, 0));
		Box(block.diamond, Vector3.zero, new Vector3(1, 1, 1), true);
		Diamond diamond = block.diamond.AddComponent<Diamond>();
		diamond.Particule = Child("Particule", cub, new Vector3(0, 3, 0));
		diamond.Cifra = Child("Cifra", cub, new Vector3(0, 3.5f, 0));
		diamond.Cifra.AddComponent<Cifra>();
		foreach (GameObject hidden in new[] { block.diamond, diamond.Particule, diamond.Cifra, cub }) {
			hidden.SetActive(false);
		}
		GameObject spawner = new GameObject("Spawner");
		spawner.transform.position = new Vector3(2, 0, 0);
		spawner.AddComponent<Spawner>().Cub = cub;

		GameObject sounds = new GameObject("Sounds");
		Sounds player = sounds.AddComponent<Sounds>();
		player.Sursa1 = Source(sounds, null);
		player.Sursa2 = Source(sounds, null);
		player.Sursa3 = Source(sounds, null);
		player.Sursa4 = Source(sounds, null);
		player.Sursa5 = Source(sounds, null);
		player.Sursa6 = Source(sounds, null);

		CameraMovement camera = new GameObject("Camera").AddComponent<CameraMovement>();
		camera.BALL = car;
		camera.target = new GameObject("Camera target").transform;

		Child("Menu", null, new Vector3(0, -5, 0)).AddComponent<Buttonsmenu>();
		Child("Remove ads", null, new Vector3(0, -10, 0)).AddComponent<RestoreAndRemove>();
		Child("Last", null, new Vector3(9, 0, 0)).AddComponent<GameOverMovement>().Limit = 0;
		GameObject best = new GameObject("Best score");
		best.AddComponent<TextMesh>();
		best.AddComponent<BestScoreText>().textt = "Best: ";
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent == null ? null : parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// A solid 2 x 2 block with its top at 2.5.
	/// </summary>
	static void Solid(GameObject owner) {
		Box(owner, new Vector3(0, 1.25f, 0), new Vector3(2, 2.5f, 2), false);
	}

	static void Box(GameObject owner, Vector3 center, Vector3 size, bool isTrigger) {
		Collider box = owner.AddComponent<Collider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
	}

	static AudioSource Source(GameObject owner, string clip) {
		AudioSource source = owner.AddComponent<AudioSource>();
		if (clip != null) {
			source.clip = new AudioClip { name = clip };
		}
		return source;
	}
}
