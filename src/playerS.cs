/*
 * Moves this object forward 0.1 units per physics step, scaled by timeScale, and turns it by the
 * input axes.
 */
using UnityEngine;

public class playerS : MonoBehaviour {
	
	void Start () {
	
	}
	
	void FixedUpdate () {
        gameObject.transform.Translate(Vector3.forward * Time.timeScale * 0.1f);
        // Vertical input takes priority: yaw from Horizontal applies only while Vertical is zero.
        if (Input.GetAxis("Vertical") != 0)
        {// head up down
            gameObject.transform.Rotate(Vector3.right * Time.timeScale * Input.GetAxis("Vertical") * 0.001f);
        }else if(Input.GetAxis("Horizontal") != 0)
        {// left right
            gameObject.transform.Rotate(Vector3.up * Time.timeScale * Input.GetAxis("Horizontal") * 0.001f);
        }
        
    }
}
