// Stand-in for Unity's Rigidbody, ForceMode, RigidbodyConstraints and joints (no Unity on these machines):
// forces change velocity by ForceMode and mass; each fixed step Physics moves a non-kinematic body by its
// velocity and turns it by its angular velocity. No gravity fall, no contact response; joints only hold values.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        const float MaxAngularVelocity = 7f;  // Unity's default maxAngularVelocity, in radians per second
        Vector3 spin;

        public Vector3 velocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // The velocity change a force makes over one fixed step. Kinematic bodies take no forces.
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            switch (mode)
            {
                case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }

        // No inertia tensor here: mass stands in for it in the Force and Impulse modes.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            spin = Vector3.ClampMagnitude(spin + Change(torque, mode), MaxAngularVelocity);
        }

        // Pushes away from the centre (moved down by upwardsModifier for the direction), falling off linearly
        // to zero at the radius; a radius of 0 gives the full force at any distance.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 p = position;
            float d = Vector3.Distance(p, explosionPosition);
            if (explosionRadius > 0f && d > explosionRadius) return;
            float f = explosionRadius > 0f ? explosionForce * (1f - d / explosionRadius) : explosionForce;
            AddForce((p - (explosionPosition - new Vector3(0f, upwardsModifier, 0f))).normalized * f, mode);
        }

        Vector3 Free(Vector3 v, int shift)
        {
            int c = (int)constraints >> shift;
            return new Vector3((c & 2) != 0 ? 0f : v.x, (c & 4) != 0 ? 0f : v.y, (c & 8) != 0 ? 0f : v.z);
        }

        internal void Advance(float dt)
        {
            velocity = Free(velocity * Mathf.Clamp01(1f - drag * dt), 0);
            spin = Free(spin * Mathf.Clamp01(1f - angularDrag * dt), 3);
            if (velocity != Vector3.zero) transform.position += velocity * dt;
            if (spin != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(spin.magnitude * dt * Mathf.Rad2Deg, spin.normalized) * transform.rotation;
        }
    }

    public class Joint : Component
    {
        public bool enableCollision, enablePreprocessing = true;
    }

    public class CharacterJoint : Joint
    {
        public bool enableProjection;
    }
}
