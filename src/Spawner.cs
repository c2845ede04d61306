/*
 * Lays the track as a chain of tiles 2 units apart. The spawner's own transform marks the next
 * build spot, and each new tile moves it 2 units along x or z. Start builds 20 tiles, and each
 * touched Block calls AddRandom for one more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Spawner : MonoBehaviour {

	public GameObject Cub;

	public List<Block> blocks;

	public static int Counter = 0;

	private Vector3 CurrentPosition;

	void Start () {
		blocks = new List<Block> ();

		Counter = 0;


		for (int i=0; i<20; i++) {

			AddRandom();
			Counter++;
		}
	}
	

	void Update () {

	}

	void AddX() {
		GameObject tile = (GameObject)Instantiate (Cub, transform.position, transform.rotation);
		Block block = tile.GetComponent<Block>();
		block.direct = 1;
		block.spawner = this;

		// The first tile has no tile before it, so SetRoad is skipped for it.
		if (blocks.Count > 0) {
			block.SetRoad (this.blocks [blocks.Count - 1].direct);
		}
		blocks.Add (block);

		transform.position += new Vector3 (2, 0, 0);
	}

	void AddZ() {
		GameObject tile = (GameObject)Instantiate (Cub, transform.position, transform.rotation);
		Block block = tile.GetComponent<Block>();
		block.direct = -1;
		block.spawner = this;
		
		if (blocks.Count > 0) {
			block.SetRoad (this.blocks [blocks.Count - 1].direct);
		}
		blocks.Add (block);
		
		transform.position += new Vector3 (0, 0, 2);
	}

	public void AddRandom() {
		// A coin flip picks the axis, but if one axis already leads the other by 5 or more the
		// other axis is used, keeping the path near x = z; at x 6, z 0 it always adds along z.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			if ((transform.position.x - transform.position.z) < 5)
				AddX ();
			else
				AddZ ();

		} else {
			if ((transform.position.z - transform.position.x) < 5)
				AddZ ();
			else
				AddX ();
		}
	}
}
