/*
 * On level 5, casts a ray 2 units straight down each physics step. The first zWater hit calls
 * Failed and the first zTerrain hit calls Win; once stops repeats.
 */
using UnityEngine;

public class ray1 : MonoBehaviour {
	
	RaycastHit hit;
	bool once;

	void FixedUpdate()
	{
		if (playerPrefz.getCurrentLevel () == 5) {
			if (Physics.Raycast (transform.position, -Vector3.up, out hit, 2)) {
				if (hit.collider.tag == "zWater" && !once) {
					once = true;
					print ("WATER");
					GameObject.Find ("GameController").GetComponent<GamePlayController> ().Failed ("Player is drowned in the ocean! \n Start over by pressing the RESTART button");
				} else if (hit.collider.tag == "zTerrain" && !once) {
					once = true;
					print ("TERRAIN");
					GameObject.Find ("GameController").GetComponent<GamePlayController> ().Win ();
				}
			}
		}
	}
}
