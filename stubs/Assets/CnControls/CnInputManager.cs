// Stand-in for the CN Controls asset's CnInputManager (not in this repo): its touch controls feed the names UnityEngine.Input reports, called members only.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }

        public static bool GetButton(string buttonName) { return Input.GetButton(buttonName); }

        public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
    }
}
