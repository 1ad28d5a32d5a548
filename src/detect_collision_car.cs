using UnityEngine;

public class detect_collision_car : MonoBehaviour {

    bool toLerp;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Straightening starts 1 s after every collision.
    /// </summary>
    public void OnCollisionEnter(Collision other) {
        Invoke("lerpStraight", 1.000f);

    }

    void lerpStraight() {
        toLerp = true;
    }

	// Update is called once per frame
	void Update () {
	    if (toLerp)
        {
            // Stops once the rotation is within 1 degree of straight.
            float T_C = Quaternion.Angle(transform.localRotation, Quaternion.identity);
            if (T_C > 1)
            {
                // Keeping w while zeroing x, y and z moves the rotation towards identity by 8% per
                // frame.
                transform.localRotation = Quaternion.Lerp(transform.localRotation, new Quaternion(0, 0, 0, transform.localRotation.w), 0.08f);
            }
            else {
                toLerp = false;
            }
        }

	}
}
