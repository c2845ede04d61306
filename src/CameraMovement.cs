/*
 * While driving, eases the camera target toward the ball projected onto the x = z diagonal; a ball
 * at x 10, z 4 gives x 7, z 7.
 */
using UnityEngine;


public class CameraMovement : MonoBehaviour {
	
	public GameObject BALL;
	
	
	
	public Transform target;
	

	void Start () {
		
	}
	

	void Update () {
	
		if (Ball.Phase == 2) {

			Vector3 p = BALL.transform.position;
			float coord = (p.x + p.z) / 2;
			p.x = coord;
			p.z = coord;

			target.transform.position = Vector3.Lerp(target.transform.position, p, Time.deltaTime);
		}
	}
}
