// Stand-in for the vehicle follow camera asset's VehicleCamera (not in this repo): holds its target, called members only.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
}
