// Stand-in for Unity's Standard Assets WaypointCircuit (not in this repo): only found by type, called members only.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour { }
}
