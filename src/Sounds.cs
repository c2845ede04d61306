using UnityEngine;


/// <summary>
/// Plays one-shot sounds that other scripts request by setting a static flag. A flag is cleared
/// when it plays, or at once while sound is off.
/// </summary>
public class Sounds : MonoBehaviour {
	
	public AudioSource Sursa1;
	public AudioSource Sursa2;
	public AudioSource Sursa3;
	public AudioSource Sursa4;
	public AudioSource Sursa5;
	public AudioSource Sursa6;

	public static bool playSwipe;
	public static bool playButton;
	public static bool playGameOver;
	public static bool playHighScore;
	public static bool playColor;
	public static bool playDiamond;

	void Start () {
		Sursa1.clip = Resources.Load ("Sound/swipe") as AudioClip;
		Sursa2.clip = Resources.Load ("Sound/button") as AudioClip;
		Sursa3.clip = Resources.Load ("Sound/game_over") as AudioClip;
		Sursa4.clip = Resources.Load ("Sound/highscore") as AudioClip;
		Sursa5.clip = Resources.Load ("Sound/new_color") as AudioClip;
		Sursa6.clip = Resources.Load ("Sound/diamond") as AudioClip;

		playSwipe = false;
		playButton = false;
		playGameOver = false;
		playHighScore = false;
		playColor = false;
		playDiamond = false;
	}
	

	void Update () {
		// When sound is off, set flags are cleared unplayed, so none plays late once sound is
		// turned back on.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if(playSwipe){
				Sursa1.Play ();
				playSwipe = false;
			}

			if(playButton){
				Sursa2.Play ();
				playButton = false;
			}

			if(playGameOver){
				Sursa3.Play ();
				playGameOver = false;
			}

			if(playHighScore){
				Sursa4.Play ();
				playHighScore = false;
			}

			if(playColor){
				Sursa5.Play ();
				playColor = false;
			}

			if(playDiamond){
				Sursa6.Play ();
				playDiamond = false;
			}

		} else {
			playSwipe = playButton = playGameOver = playHighScore = playColor = playDiamond = false;
		}
	}
}
