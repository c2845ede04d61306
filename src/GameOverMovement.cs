/*
 * At game over, slides left at 40 units per second until local x reaches Limit, then clamps there.
 * The object named "Last" then sets the time scale to 0, freezing deltaTime-driven motion until
 * Ball.Start restores it.
 */
using UnityEngine;


public class GameOverMovement : MonoBehaviour {
	
	public float Limit;
	
	void Start () {
		
	}
	

	void Update () {
		if (transform.localPosition.x > Limit && Ball.Phase == 3) {
			transform.localPosition -= new Vector3 (40*Time.deltaTime,0,0);
		}

		if (transform.localPosition.x < Limit && Ball.Phase == 3) {
			transform.localPosition = new Vector3(Limit, transform.localPosition.y, transform.localPosition.z);
			if(gameObject.name == "Last")
			{
				Time.timeScale = 0.0f;
			}
		}
	}
	
	void OnGUI () {
	
	}
}
