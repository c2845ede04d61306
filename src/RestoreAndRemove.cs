/*
 * In phase 1, slides a panel up toward y 1 while activated, which Ball's menu button toggles, and
 * down toward -10 otherwise. Once play starts it drops at 40 per second, and while "noAds" is 10
 * it is pushed down to -10.
 */
using UnityEngine;


public class RestoreAndRemove : MonoBehaviour {

	public static bool activated;

	void Start () {
		// The static survives reloads, so each scene start closes the panel.
		activated = false;
	}
	

	void Update () {

		if (Ball.Phase == 1 && activated) {
			if(transform.position.y < 1f)
				transform.position += new Vector3 (0, 20 * Time.deltaTime, 0);

		} else if (Ball.Phase == 1 && !activated) {
			if(transform.position.y > -10f)
				transform.position -= new Vector3 (0, 20 * Time.deltaTime, 0);
		}

		
		if (Ball.Phase >= 2) {
			transform.position -= new Vector3 (0, 40 * Time.deltaTime, 0);
		}

		if (PlayerPrefs.GetInt ("noAds") == 10) {
			if(transform.position.y > -10f)
				transform.position -= new Vector3 (0, 20 * Time.deltaTime, 0);
		}
	}
}
