using UnityEngine;

public class keyboardControl : MonoBehaviour {
    public GameObject awi;
    public static GameObject awi1;

    void Awake() {
        // Copies the inspector object to a static so other scripts can reach it without a
        // reference.
        awi1 = awi;
    }
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Branches are empty, so reading the axes here has no effect.
        if (Input.GetAxis("Horizontal") != 0) {
        }
        if (Input.GetAxis("Vertical") >= 0) {
        }
        if (Input.GetAxis("Vertical") < 0) {
        }
    }
}
