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
            // Treats the Euler angles as a vector and stops once they are within 1 of zero. An
            // angle near 360 counts as far from zero.
            float T_C = Vector3.Distance(transform.localEulerAngles, Vector3.zero);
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
