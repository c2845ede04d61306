/*
 * One track tile: it picks its road art from its own direction and the previous tile's, and once
 * touched it hands off to the Spawner and sinks away.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class Block : MonoBehaviour {


	private bool down;
	private float TimpAuxDistrugere;

	public int direct; // 1 = x -1 = z

	public List<GameObject> roads ;

	public GameObject diamond;

	public Spawner spawner;

	void Start () {
		down = false;

		// Range(0, 5) returns 0 to 4, so about one tile in five carries a diamond.
		if (UnityEngine.Random.Range (0, 5) == 3) {
			diamond.SetActive (true);
		}
	}

	public void SetRoad(int dir) {
		roads [0].SetActive (false);
		roads [1].SetActive (false);
		roads [2].SetActive (false);
		roads [3].SetActive (false);

		// Same direction as the previous tile gives a straight piece (0 for x, 1 for z); a change
		// gives a corner, 2 onto z or 3 onto x.
		if (direct == dir) {
			if( direct == 1) {
				roads[0].SetActive(true);
			} else {
				roads[1].SetActive(true);
			}
		}else if (direct == -1) {
			roads[2].SetActive(true);
		} else {
			roads[3].SetActive(true);
		}
	} 
	
	void Update () {
		if (down) {
			transform.Translate(0,-1*Time.deltaTime,0);
		}
	}

	/// <summary>
	/// Each touch swaps this tile for a new one ahead; 3 seconds later it sinks at 1 unit per
	/// second and is destroyed 3 seconds after that.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		spawner.blocks.Remove (this);
		spawner.AddRandom ();

		StartCoroutine (Down ());
	}

	IEnumerator Down() {
		yield return new WaitForSeconds(3); 
		down = true;
		Destroy (gameObject, 3);
	}
}
