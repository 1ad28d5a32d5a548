// Stand-in for Unity's RectTransform members and RectTransformUtility (no Unity on these machines):
// the size the layout gave it, as set, and a camera's perspective projection onto the fixed screen.
namespace UnityEngine
{
    public partial class RectTransform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public static class RectTransformUtility
    {
        // Without a camera the point is taken as already on screen, as Unity does for overlay canvases.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (worldPoint - cam.transform.position);
            float h = p.z * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
            return new Vector2((p.x / w + 1f) * 0.5f * Screen.width, (p.y / h + 1f) * 0.5f * Screen.height);
        }
    }
}
