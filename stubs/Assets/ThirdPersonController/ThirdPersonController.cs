// Stand-in for the third-person controller asset (not in this repo): orbit camera and player behaviours that hold what they are given, called members only.
using UnityEngine;

public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    public static ThirdPersonOrbitCamBasic instance;
    public Transform player;
    public float targetFOV;

    void Awake() { instance = this; }

    public void SetFOV(float fov)
    {
        targetFOV = fov;
        Camera cam = GetComponent<Camera>();
        if (cam) cam.fieldOfView = fov;
    }
}

public class BasicBehaviour : MonoBehaviour { }

public class MoveBehaviour : MonoBehaviour { }

public class FlyBehaviour : MonoBehaviour { }

public class AimBehaviourBasic : MonoBehaviour { }
