using UnityEngine;

public class loopRotate : MonoBehaviour {
    public bool x, y, z;
    public float xRotation, yRotation, zRotation;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.Rotate(xRotation, yRotation, zRotation);
    }
}
