using UnityEngine;

public class GRCamRotate : MonoBehaviour {
	// Update is called once per frame
	void Update () {
        // Turns 0.3 degrees about the local up axis each frame, so the turn speed follows the
        // frame rate rather than real time.
        transform.Rotate(Vector3.up * 0.3f);
    }
}
