using UnityEngine;

/// <summary>
/// Draws a half-length forward ray and a cube of GSize in the Scene view so placed markers show
/// position, facing and scale.
/// </summary>
public class GizmoObject : MonoBehaviour {
    public Color GColor = Color.white;
    public float GSize = 1f;

    private void OnDrawGizmos()
    {
        Gizmos.color = GColor;
        // gizmo direction for game object
        Vector3 forwardDirection = transform.TransformDirection(Vector3.forward) / 2;

        Gizmos.DrawRay(transform.position, forwardDirection);

        // gizmo for whole object
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one * GSize);
        // The matrix carries rotation and scale, so the cube below is drawn as a unit cube at the
        // origin of that space.
        Gizmos.matrix = rotationMatrix;
        Gizmos.DrawCube(Vector3.zero, Vector3.one);
    }
}
