using UnityEngine;

public class loopRotate : MonoBehaviour {
    public bool x, y, z;
    public float xRotation, yRotation, zRotation;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Each frame adds rotation equal to the current x and z angles plus yRotation, so x and z
        // spin faster as they grow.
        Vector3 L1 = transform.localEulerAngles;
        transform.Rotate(L1.x, yRotation, L1.z);
    }
}
