/*
 * Runs one play of the game around a phase value shared as a static: 1 is the start menu, 2 is
 * driving, 3 is game over, and other scripts read Ball.Phase and Ball.Score to react. In phase 2,
 * Update moves the object each frame along x or z by the parity of Score. Each tap adds one point,
 * which flips that heading. Falling below y -14 ends the run, calls GoogleMobileAdsScript.Show and
 * switches the engine sound for the crash sound. OnGUI draws invisible buttons over the menu and
 * game-over art, and sound on or off is stored in PlayerPrefs "Sound" as 0 or 1.
 */
using UnityEngine;


public class Ball : MonoBehaviour {


	/// <summary>
	/// Taps plus diamond points; its parity sets the heading, so only odd additions turn the car.
	/// </summary>
	public static int Score;
	/// <summary>
	/// Forward speed in units per second: 5 at start plus 0.05 for each second of driving, so 8
	/// after a minute.
	/// </summary>
	public static float speedBall;
	/// <summary>
	/// Copied from the transform every frame.
	/// </summary>
	public static Vector3 position;
	public Transform car;
	public Transform carModel;

	public GameObject colorRef;
	public GameObject SoundOn;
	public GameObject SoundOff;

	/// <summary>
	/// Set to 1 by Start and to 0 at each 50-point color step.
	/// </summary>
	public static float Tranzistor;
	public static Color CuloareNoua;

	public static int Phase;
	public GUIStyle scor;

	public AudioSource soundStart;
	public AudioSource soundGo;
	public AudioSource soundSkid;
	public AudioSource soundBreak;

	public bool sound;
	private bool auxSound;
	private bool auxSoundHighScore;
	/// <summary>
	/// Best score read at Start, kept because "best" itself is overwritten while the run is still
	/// going.
	/// </summary>
	private int oldBest;

	/// <summary>
	/// Next score at which the color step fires; it starts at 50 and rises by 50 each time, so 50,
	/// 100, 150 each trigger it once.
	/// </summary>
	private int colorchangeint;
	private bool colorchangebool;


	private bool adsShowed;

	/// <summary>
	/// Static fields keep their values across Application.LoadLevel, so each scene load must reset
	/// score, speed, phase and time scale here; GameOverMovement sets the time scale to 0 at game
	/// over.
	/// </summary>
	void Start () {
		speedBall = 5;
		Score = 0;
		// Gravity of 200 units per second squared, about twenty times Earth's, so a car that
		// leaves the track falls fast.
		Physics.gravity = new Vector3 (0, -200, 0);

		colorchangeint = 50;

		Phase = 1;

		Tranzistor = 1;

		Time.timeScale = 1;

		auxSound = true;
		auxSoundHighScore = true;
		oldBest = PlayerPrefs.GetInt ("best");
		// The score font scales with screen width: 10% of it, e.g. 108 px on a screen 1080 wide.
		scor.fontSize = (int)(Screen.width * 0.1f);

		colorchangebool = false;

		// "Sound" 0 means on and 1 off; PlayerPrefs returns 0 for a missing key, so sound starts
		// on.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			sound = true;
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
			soundStart.Play();
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			sound = false;
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
	}


	private bool _hasFriends = false;
	private bool _hasLeaderboardData = false;
	private bool _hasAchievementData = false;

	void Update () {
		position = transform.position;

		if (Score == 50) {
		}

		if (Score == 125) {
		}

		if (Score == 250) {
		}

		if (Score == 1000) {
		}

		if (PlayerPrefs.GetInt ("gameplayed") == 1000) {
		}
	
		if (Phase == 2) {
			// Odd score heads along +z with the car turned -90 degrees, even score along +x; Score
			// 0 starts on x and the first tap turns onto z.
			if(Score % 2 == 1){
				transform.position += new Vector3(0,0,speedBall * Time.deltaTime);
				car.localRotation = Quaternion.Euler(0,-90,0);
			}
			
			if(Score % 2 == 0){
				transform.position += new Vector3(speedBall * Time.deltaTime,0,0);
				car.localRotation = Quaternion.Euler(0,0,0);
			}
			
			// The model eases toward the car's new rotation at a rate of 5 per second instead of
			// snapping to it.
			carModel.rotation = Quaternion.Lerp(carModel.rotation,car.rotation,Time.deltaTime * 5f);
		}
		
		// Setting Phase to 3 makes this block run once, since its condition needs Phase 2.
		if (transform.position.y < -14 && Phase == 2) 
		{
			Phase = 3;

			GoogleMobileAdsScript.Show();
			
			if (sound) {
				soundBreak.Play ();
			}
			soundGo.Stop ();

		}
		
		
		// auxSound lets the game-over sound request fire once per run, on the first frame the
		// object is below y 2, whatever the phase.
		if (transform.position.y < 2 && auxSound == true) {
			Sounds.playGameOver = true;
			auxSound = false;
		}
		
		// Score stays on a multiple of 50 for many frames; colorchangeint lets this fire on the
		// first of them only, before the step below moves it on.
		if (Score % 50 == 0 && Score > 5 && Score >= colorchangeint) {
			Sounds.playColor = true;

			Tranzistor = 0.0f;

		}

		// This also fires when Score jumps past a multiple of 50, e.g. a diamond taking 49 to 51,
		// which the check above does not catch.
		if (Score >= colorchangeint) {
			Sounds.playColor = true;
			Tranzistor = 0.0f;
			colorchangeint += 50;
		}

		// The best score is written live during the run. The high-score sound waits for Phase 3
		// and plays at most once, when the run beat the best that it started with.
		if (Score >= PlayerPrefs.GetInt("best")) {
			PlayerPrefs.SetInt("best", Score);
		
			if (auxSoundHighScore && Phase == 3 && Score > oldBest) {
				Sounds.playHighScore = true;
				auxSoundHighScore = false;
			}
		}
		
		if (Phase == 2) {
			speedBall += 0.05f * Time.deltaTime;
			if (Input.GetMouseButtonDown (0)) {
				rigidbody.velocity = Vector3.zero;
				// Engine pitch follows speed: 1 at the starting 5, 1.6 at speed 8.
				soundGo.pitch = speedBall/5;
				
				if (sound) {
					soundSkid.Play ();
				}
				
				Score += 1;
			}
		}
		
		
	}

	void OnGUI () {

		if (Phase == 1) {
		
			// The top 65% of the screen is one invisible start button; the menu buttons sit below
			// it.
			if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height*0.65f), "", GUIStyle.none)) {
					Sounds.playSwipe = true;
					Phase = 2;
				if (sound) {
					soundGo.Play ();
				}
			}
			
			// Two button layouts: one for aspect ratios between 0.74 and 0.76, such as 768x1024
			// (0.75), and one for all other screens.
			if (((float)Screen.width/Screen.height) > 0.74f &&
				((float)Screen.width/Screen.height) < 0.76f) {

				// Flips "Sound" between 0 and 1 and swaps the on and off icons to match.
				if (GUI.Button (new Rect (Screen.width*0.13f, Screen.height*0.66f, Screen.width*0.1f, Screen.width*0.1f), "", GUIStyle.none)) {
						Sounds.playButton = true;
					if (PlayerPrefs.GetInt ("Sound") == 0) {
						sound = false;
						SoundOn.SetActive (false);
						SoundOff.SetActive (true);
						PlayerPrefs.SetInt ("Sound", 1);

					} else if (PlayerPrefs.GetInt ("Sound") == 1) {
						sound = true;
						SoundOn.SetActive (true);
						SoundOff.SetActive (false);
						PlayerPrefs.SetInt ("Sound", 0);
					}
				}
	
				if (GUI.Button (new Rect (Screen.width*0.29f, Screen.height*0.71f, Screen.width*0.1f, Screen.width*0.1f), "", GUIStyle.none)) {
					// Opens or closes the RestoreAndRemove panel unless "noAds" is 10; then the
					// button does nothing.
					if (PlayerPrefs.GetInt ("noAds") != 10) {
						if (!RestoreAndRemove.activated) {
							RestoreAndRemove.activated = true;
						} else if (RestoreAndRemove.activated) {
							RestoreAndRemove.activated = false;
						}
						Sounds.playButton = true;
					}
				}

				if (GUI.Button (new Rect (Screen.width*0.45f, Screen.height*0.76f, Screen.width*0.1f, Screen.width*0.1f), "", GUIStyle.none)) {
						Sounds.playButton = true;
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.windingroad");
				}

				if (GUI.Button (new Rect (Screen.width*0.62f, Screen.height*0.71f, Screen.width*0.1f, Screen.width*0.1f), "", GUIStyle.none)) {

				}

				if (GUI.Button (new Rect (Screen.width*0.77f, Screen.height*0.66f, Screen.width*0.1f, Screen.width*0.1f), "", GUIStyle.none)) {
					Sounds.playButton = true;
					Application.Quit();
				}

			} else {

				if (GUI.Button (new Rect (Screen.width*0.02f, Screen.height*0.65f, Screen.width*0.15f, Screen.width*0.15f), "", GUIStyle.none)) {
					Sounds.playButton = true;
					if (PlayerPrefs.GetInt ("Sound") == 0) {
						sound = false;
						SoundOn.SetActive (false);
						SoundOff.SetActive (true);
						PlayerPrefs.SetInt ("Sound", 1);
						
					} else if (PlayerPrefs.GetInt ("Sound") == 1) {
						sound = true;
						SoundOn.SetActive (true);
						SoundOff.SetActive (false);
						PlayerPrefs.SetInt ("Sound", 0);
					}
				}
				
				if (GUI.Button (new Rect (Screen.width*0.2f, Screen.height*0.7f, Screen.width*0.15f, Screen.width*0.15f), "", GUIStyle.none)) {

				}
				
				if (GUI.Button (new Rect (Screen.width*0.42f, Screen.height*0.76f, Screen.width*0.15f, Screen.width*0.15f), "", GUIStyle.none)) {
					Sounds.playButton = true;
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.windingroad");
				}

				if (GUI.Button (new Rect (Screen.width*0.65f, Screen.height*0.7f, Screen.width*0.15f, Screen.width*0.15f), "", GUIStyle.none)) {

				}
				
				if (GUI.Button (new Rect (Screen.width*0.85f, Screen.height*0.65f, Screen.width*0.15f, Screen.width*0.15f), "", GUIStyle.none)) {
					Sounds.playButton = true;
					Application.Quit();
				}

			}
			
			// While that panel is up, two wide buttons cover its halves and only play the click.
			if (RestoreAndRemove.activated) {
				if (GUI.Button (new Rect (Screen.width*0.01f, Screen.height*0.83f, Screen.width*0.4f, Screen.height*0.09f), "", GUIStyle.none)) {
					Sounds.playButton = true;
				}
				
				if (GUI.Button (new Rect (Screen.width*0.61f, Screen.height*0.83f, Screen.width*0.4f, Screen.height*0.09f), "", GUIStyle.none)) {
					Sounds.playButton = true;
				}
				
			}


		} 
		
		if (Phase == 2) {
			
			GUI.Label(new Rect(Screen.width*-0.03f, 0, Screen.width, 0), "" + Score, scor);
			

		} 

		
		if (Phase == 3) {
			
			if (GUI.Button (new Rect (Screen.width*0.24f, Screen.height*0.41f, Screen.width*0.53f, Screen.height*0.1f), "", GUIStyle.none)) {
					Sounds.playButton = true;
					// Counts replays in PlayerPrefs and reloads the scene, after which Start
					// resets the statics for the new run.
					PlayerPrefs.SetInt("ReplayNumber", PlayerPrefs.GetInt("ReplayNumber") + 1);
					Application.LoadLevel("Gameplay");
			}

			if (GUI.Button (new Rect (Screen.width*0.24f, Screen.height*0.53f, Screen.width*0.53f, Screen.height*0.1f), "", GUIStyle.none)) {
				Sounds.playButton = true;
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.windingroad");
			}

			if (GUI.Button (new Rect (Screen.width*0.24f, Screen.height*0.65f, Screen.width*0.53f, Screen.height*0.1f), "", GUIStyle.none)) {
				Sounds.playButton = true;
				Application.OpenURL ("https://play.google.com/store/search?q=pub:Example%20Developer");
			}
			
			if (GUI.Button (new Rect (Screen.width*0.24f, Screen.height*0.77f, Screen.width*0.53f, Screen.height*0.1f), "", GUIStyle.none)) {
				
			}
			
		}
		
	}



}
