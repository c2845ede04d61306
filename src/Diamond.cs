/*
 * Spins at 50 degrees per second; on contact it shows its effects, adds 2 to Ball.Score and hides.
 * Adding 2 keeps Score's parity, so the heading does not change.
 */
using UnityEngine;


public class Diamond : MonoBehaviour {
	
	public GameObject Particule;
	public GameObject Cifra;

	void Start () {
	
	}
	

	void Update () {
		transform.eulerAngles +=new Vector3(0,0,50*Time.deltaTime);
	}

	void OnTriggerEnter(Collider other) {
		Sounds.playDiamond = true;
		Particule.SetActive (true);
		Cifra.SetActive (true);
		Ball.Score += 2;
		gameObject.SetActive (false);

	}
}
