// Stand-in for the Control Freak 2 asset's CF2Input (not in this repo): keys as UnityEngine.Input reports them, called members only.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) { return Input.GetKey(key); }

        public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }

        public static bool GetKeyUp(KeyCode key) { return Input.GetKeyUp(key); }
    }
}
