// Stand-in for Unity's Input (no Unity on these machines): reports what the host sets; Down/Up hold for
// the one frame of the change.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Members are numbered from zero in order, so their integer values differ from Unity's key
    /// codes.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly Dictionary<string, bool> held = new Dictionary<string, bool>();
        static readonly HashSet<string> wasHeld = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void Reset()
        {
            held.Clear();
            wasHeld.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void Set(string control, bool down) { held[control] = down; }
        internal static void SetAxis(string axis, float value) { axes[axis] = value; }

        internal static void EndFrame()
        {
            wasHeld.Clear();
            foreach (var h in held) if (h.Value) wasHeld.Add(h.Key);
        }

        static bool Held(string c) { return held.TryGetValue(c, out bool h) && h; }
        static bool Down(string c) { return Held(c) && !wasHeld.Contains(c); }
        static bool Up(string c) { return !Held(c) && wasHeld.Contains(c); }

        internal static string Key(KeyCode key) { return "key " + key; }
        internal static string Button(string name) { return "button " + name; }
        internal static string Mouse(int button) { return Key(KeyCode.Mouse0 + button); }

        public static bool GetKey(KeyCode key) { return Held(Key(key)); }
        public static bool GetKeyDown(KeyCode key) { return Down(Key(key)); }
        public static bool GetKeyUp(KeyCode key) { return Up(Key(key)); }
        /// <summary>
        /// Unknown names give false or 0 here, while Unity throws an ArgumentException for a button
        /// or axis that its input settings don't define.
        /// </summary>
        public static bool GetButton(string buttonName) { return Held(Button(buttonName)); }
        public static bool GetButtonDown(string buttonName) { return Down(Button(buttonName)); }
        public static bool GetMouseButtonDown(int button) { return Down(Mouse(button)); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }
}
