/*
 * Shows textt followed by the stored best score, set at start and rewritten every frame of phase 3
 * so a new record appears.
 */
using UnityEngine;


public class BestScoreText : MonoBehaviour {
	
	public string textt;

	void Start () {
		GetComponent<TextMesh> ().text = textt + PlayerPrefs.GetInt ("best");

	}
	

	void Update () {
	
		if (Ball.Phase == 3) {
			GetComponent<TextMesh> ().text = textt + PlayerPrefs.GetInt ("best");

		}
	}
}
