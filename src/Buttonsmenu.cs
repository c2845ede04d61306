/*
 * Menu buttons rise at 20 units per second up to y 2.7 in phase 1, then drop at 40 per second
 * without limit once play starts.
 */
using UnityEngine;


public class Buttonsmenu : MonoBehaviour {
	
	void Start () {
		
	}
	

	void Update () {
	
		if (Ball.Phase == 1) {
			if(transform.position.y < 2.7f){
				transform.position += new Vector3 (0, 20 * Time.deltaTime, 0);
			}
		}

		if (Ball.Phase >= 2) {
				transform.position -= new Vector3 (0, 40 * Time.deltaTime, 0);
		}
	}
}
