/*
 * Every 30th frame while playerMode is 2, shows the flying-enemy package when this object is above
 * 40 units and hides it below 20. Between 20 and 40 nothing changes, so small height changes
 * around one threshold do not toggle it.
 */
using UnityEngine;

public class enemiesInSky : MonoBehaviour {

	// Use this for initialization
	public bool enemy_toggle;
	public GameObject fly_enemy_pkg;
	void Start () {
		
	}

	int count;
	int vals;
	// Update is called once per frame
	void Update () {
		count++;
		if (count % 30 == 0) {
			if (GamePlayUIController.playerMode == 2 && this.gameObject.transform.position.y > 40f) {
				ComeEnemy ();
			} else if (GamePlayUIController.playerMode == 2 && this.gameObject.transform.position.y < 20f) {
				
				dontComeEnemy ();
			}
		}
	}

	void ComeEnemy()
	{
		enemy_toggle = true;
		fly_enemy_pkg.SetActive (true);
		
		// Later checks overwrite earlier ones, so vals ends as the highest enabled attacker type.
		// The integer Random.Range excludes its upper bound, so pickEnemy lies between 1 and vals.
		if (GamePlayController.attackersBIKE) {
			vals = 1;
		}
		if (GamePlayController.attackersCAR) {
			vals = 2;
		}
		if (GamePlayController.attackersBUS) {
			vals = 3;
		}
		int pickEnemy = Random.Range (1, vals + 1);
		callThisEnemy (pickEnemy);


	}
	void dontComeEnemy()
	{
		enemy_toggle = false;
		fly_enemy_pkg.SetActive (false);
	}

	void callThisEnemy(int num)
	{
	}
}
