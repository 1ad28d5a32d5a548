// Stand-in for Unity's Physics queries and messages (no Unity on these machines): raycasts, sphere casts and
// overlaps test the colliders' world boxes with layer masks; each fixed step moves the bodies and sends
// OnTrigger*/OnCollision* Enter/Stay/Exit for the pairs whose boxes start, keep or stop overlapping.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only collider, point, distance and transform exist here; Unity's hit also carries normal,
    /// rigidbody and more.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { Rigidbody rb = collider ? collider.Body : null; return rb ? rb.transform : collider ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>
    /// Unity's Collision also gives impulse, contactCount and GetContact; only these members exist
    /// here.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return rigidbody ? rigidbody.transform : collider.transform; } }
    }

    public static partial class Physics
    {
        /// <summary>
        /// Private here, while Unity exposes Physics.DefaultRaycastLayers publicly, so callers
        /// cannot name it against this stub.
        /// </summary>
        const int DefaultRaycastLayers = ~(1 << 2);  // every layer but "Ignore Raycast"

        // Pairs overlapping at the last step (lower instance id first) and whether they are trigger pairs.
        static Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static void Reset()
        {
            pairs.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        static bool Live(Collider c) { return c.Running && !(c is WheelCollider); }

        static IEnumerable<Collider> Query(int layerMask)
        {
            return Engine.components.OfType<Collider>().Where(c => Live(c) && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        static Vector3 Closest(Bounds b, Vector3 p)
        {
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }

        // A cast skips colliders that already hold the origin (the sphere, for a sphere cast), as Unity's do.
        static bool Cast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            if (ray.direction == Vector3.zero) return false;
            foreach (Collider c in Query(layerMask))
            {
                Bounds b = c.WorldBounds();
                if ((Closest(b, ray.origin) - ray.origin).magnitude <= radius) continue;
                // A sphere sweep is taken as a ray against the box grown by the radius on every
                // side, so near edges and corners it hits sooner than Unity's rounded sweep would.
                var grown = new Bounds(b.center, b.size + Vector3.one * (2f * radius));
                if (!grown.IntersectRay(ray, out float d) || d > best || found && d == best) continue;
                best = d;
                found = true;
                Vector3 centre = ray.GetPoint(d);
                hit = new RaycastHit { collider = c, distance = d, point = radius > 0f ? Closest(b, centre) : centre };
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(new Ray(origin, direction), radius, out hitInfo, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            return Query(layerMask).Where(c => (Closest(c.WorldBounds(), position) - position).magnitude <= radius).ToArray();
        }

        // Whether a box touches a solid collider other than those on self's object.
        internal static bool Touches(Collider self, Bounds box)
        {
            return Engine.components.OfType<Collider>().Any(c => c.gameObject != self.gameObject && !c.isTrigger && Live(c) && c.WorldBounds().Intersects(box));
        }

        static Vector3 Velocity(Rigidbody rb) { return rb ? rb.velocity : Vector3.zero; }

        static partial void Simulate()
        {
            foreach (Rigidbody rb in Engine.components.OfType<Rigidbody>().ToArray())
                if (rb.Running && !rb.isKinematic) rb.Advance(Time.fixedDeltaTime);

            var cols = new List<(Collider c, Bounds b, Rigidbody rb, bool mover)>();
            foreach (Collider c in Engine.components.OfType<Collider>())
            {
                if (!Live(c)) continue;
                Rigidbody rb = c.Body;
                if (rb && !rb.detectCollisions) continue;
                cols.Add((c, c.WorldBounds(), rb, rb || c is CharacterController));
            }

            // Triggers need a body or controller on one side; collisions a non-kinematic body, as Unity's matrix has it.
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i];
                    var b = cols[j];
                    if (!a.mover && !b.mover || a.c.gameObject == b.c.gameObject || a.rb && a.rb == b.rb) continue;
                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!trigger && !(a.rb && !a.rb.isKinematic) && !(b.rb && !b.rb.isKinematic) || !a.b.Intersects(b.b)) continue;
                    now[a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c)] = trigger;
                }

            var events = new List<(Collider a, Collider b, bool trigger, string phase)>();
            foreach (var p in pairs)
            {
                bool stays = now.TryGetValue(p.Key, out bool trigger) && trigger == p.Value;
                if (stays) events.Add((p.Key.Item1, p.Key.Item2, p.Value, "Stay"));
                else if (Live(p.Key.Item1) && Live(p.Key.Item2)) events.Add((p.Key.Item1, p.Key.Item2, p.Value, "Exit"));
            }
            foreach (var p in now)
                if (!pairs.TryGetValue(p.Key, out bool was) || was != p.Value) events.Add((p.Key.Item1, p.Key.Item2, p.Value, "Enter"));
            pairs = now;

            foreach (var e in events)
            {
                if (e.trigger)
                {
                    Deliver(e.a, "OnTrigger" + e.phase, e.b);
                    Deliver(e.b, "OnTrigger" + e.phase, e.a);
                    continue;
                }
                Rigidbody ra = e.a.Body, rb = e.b.Body;
                Vector3 point = Vector3.zero;
                if (e.phase != "Exit")
                {
                    // Gives one contact at the centre of the two boxes' overlap, where Unity
                    // reports points on the touching surfaces.
                    Bounds x = e.a.WorldBounds(), y = e.b.WorldBounds();
                    Vector3 lo = x.min, hi = x.max, ylo = y.min, yhi = y.max;
                    point = (new Vector3(Mathf.Max(lo.x, ylo.x), Mathf.Max(lo.y, ylo.y), Mathf.Max(lo.z, ylo.z))
                        + new Vector3(Mathf.Min(hi.x, yhi.x), Mathf.Min(hi.y, yhi.y), Mathf.Min(hi.z, yhi.z))) * 0.5f;
                }
                // Exit carries no contacts, as in Unity; relativeVelocity is the other's velocity minus one's own.
                ContactPoint[] contacts = e.phase == "Exit" ? new ContactPoint[0] : new[] { new ContactPoint { point = point } };
                Deliver(e.a, "OnCollision" + e.phase, new Collision { collider = e.b, rigidbody = rb, relativeVelocity = Velocity(rb) - Velocity(ra), contacts = contacts });
                Deliver(e.b, "OnCollision" + e.phase, new Collision { collider = e.a, rigidbody = ra, relativeVelocity = Velocity(ra) - Velocity(rb), contacts = (ContactPoint[])contacts.Clone() });
            }
        }

        // To the collider's own object; to its body's object when the collider's object has no receiver.
        static void Deliver(Collider to, string message, object arg)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            if (Engine.Send(to.gameObject, message, arg)) return;
            Rigidbody rb = to.Body;
            if (rb && rb.gameObject != to.gameObject) Engine.Send(rb.gameObject, message, arg);
        }
    }
}
