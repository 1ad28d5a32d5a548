using UnityEngine;

/// <summary>
/// Keeps the object facing "CylinderMap"; in free mode it disables itself.
/// </summary>
public class lookAtS : MonoBehaviour {
    public Transform target;

    // Start is called before the first frame update
    void Start() {
        if (LevelSelection.freeMode) {
            gameObject.SetActive(false);
        }
        // Find runs even when the object was just deactivated; Update then no longer runs.
        target = GameObject.Find("CylinderMap").transform;
    }

    // Update is called once per frame
    void Update() {
        transform.LookAt(target);
    }
    public Color[] colors;
}
