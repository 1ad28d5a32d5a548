// Stand-in for Unity's IMGUI (GUI, GUISkin, GUIStyle), Gizmos, Handheld and the Android Java bridge
// classes (no Unity on these machines): nothing is drawn, clicked, vibrated or called in Java.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; internal set; } = new GUISkin();
        // No clicks come through IMGUI here.
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
        public int fontSize { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class Handheld
    {
        internal static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public class AndroidJavaObject { }

    public class AndroidJavaClass : AndroidJavaObject { }

    // What the host clears between runs.
    internal static class RenderState
    {
        internal static void Reset()
        {
            RenderSettings.ambientLight = default(Color);
            Gizmos.color = Color.white;
            Gizmos.matrix = Matrix4x4.identity;
            GUI.skin = new GUISkin();
            Handheld.vibrations = 0;
        }
    }
}
