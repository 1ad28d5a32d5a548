// Stand-in for Unity's colliders and CharacterController (no Unity on these machines): each collider only
// has an axis-aligned world box (scale counted, rotation ignored) for the queries and messages in Physics.cs.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool on = true;

        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger;
        internal override bool IsEnabled { get { return on; } }

        // The Rigidbody on this object or the nearest parent, as Unity attaches it.
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        // Centre in local space and half-size in world units for the given absolute world scale.
        internal virtual void Shape(Vector3 s, out Vector3 center, out Vector3 extents)
        {
            center = Vector3.zero;
            extents = s * 0.5f;
        }

        internal Bounds WorldBounds()
        {
            Vector3 ls = transform.lossyScale;
            Shape(new Vector3(Mathf.Abs(ls.x), Mathf.Abs(ls.y), Mathf.Abs(ls.z)), out Vector3 c, out Vector3 e);
            return new Bounds(transform.TransformPoint(c), e * 2f);
        }

        internal static Vector3 Capsule(Vector3 s, float radius, float height, int direction)
        {
            float along = direction == 0 ? s.x : direction == 2 ? s.z : s.y;
            float across = direction == 0 ? Mathf.Max(s.y, s.z) : direction == 2 ? Mathf.Max(s.x, s.y) : Mathf.Max(s.x, s.z);
            float r = radius * across, half = Mathf.Max(height * 0.5f * along, r);
            return new Vector3(direction == 0 ? half : r, direction == 1 ? half : r, direction == 2 ? half : r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Shape(Vector3 s, out Vector3 c, out Vector3 e)
        {
            c = center;
            e = Vector3.Scale(size, s) * 0.5f;
            e = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Shape(Vector3 s, out Vector3 c, out Vector3 e)
        {
            c = center;
            e = Vector3.one * (Mathf.Abs(radius) * Mathf.Max(s.x, s.y, s.z));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;

        internal override void Shape(Vector3 s, out Vector3 c, out Vector3 e)
        {
            c = center;
            e = Capsule(s, radius, height, direction);
        }
    }

    // A wheel is a ray under the car: it takes part in no query or message here.
    public class WheelCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;

        internal override void Shape(Vector3 s, out Vector3 c, out Vector3 e)
        {
            c = center;
            e = Capsule(s, radius, height, 1);
        }

        // Moves by speed per second on the ground plane (y ignored); no gravity fall here. Answers whether
        // the capsule's foot rests on a solid collider within Unity's default skin width (0.08).
        public bool SimpleMove(Vector3 speed)
        {
            if (!Running)
            {
                Debug.LogWarning("CharacterController.SimpleMove called on inactive controller");
                return false;
            }
            transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
            Bounds b = WorldBounds();
            b.center -= new Vector3(0f, 0.04f, 0f);
            b.extents += new Vector3(0f, 0.04f, 0f);
            return Physics.Touches(this, b);
        }
    }
}
