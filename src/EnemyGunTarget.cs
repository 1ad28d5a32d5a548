/*
 * Each frame, turns this object toward the car target or the robot target, depending on which
 * player object is active. The choice is refreshed after the turn, so a switch between them takes
 * effect one frame later.
 */
using UnityEngine;

public class EnemyGunTarget : MonoBehaviour {
	
	public GameObject targetCar,targetRobo;
	public GameObject Robot;
	public GameObject Car;
	bool isRobo, isCar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isCar) {
			transform.LookAt (targetCar.transform);
		} else if (isRobo) {
			transform.LookAt (targetRobo.transform);
		}

		if (Robot.activeSelf) {
			isRobo = true;
			isCar =false;
		} else if (Car.activeSelf) {
			isCar = true;
			isRobo = false;
		}
	}
}
