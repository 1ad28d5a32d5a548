// Stand-in for Unity's UnityEngine.AI navigation (no Unity on these machines): no NavMesh and no path finding;
// an agent walks its transform straight to its destination at its speed, facing it, until within
// stoppingDistance, and SamplePosition answers the point it was given.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget, stopped;

        public float speed = 3.5f, stoppingDistance;

        // With no destination set, the agent's own position, as Unity reports it.
        public Vector3 destination { get { return hasTarget ? target : transform.position; } set { SetDestination(value); } }

        // Unity refuses these on an agent that is disabled or inactive, with this error.
        bool Active(string call)
        {
            if (Running) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Active("SetDestination")) return false;
            this.target = target;
            hasTarget = true;
            return true;
        }

        public void Stop(bool stopUpdates = false) { if (Active("Stop")) stopped = true; }
        public void Resume() { if (Active("Resume")) stopped = false; }

        internal override void OnEngineUpdate()
        {
            if (!hasTarget || stopped) return;
            Vector3 to = target - transform.position;
            float dist = to.magnitude, step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
            if (step <= 0f) return;
            Vector3 dir = to / dist;
            transform.position += dir * step;
            if (dir.x != 0f || dir.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
        }
    }
}
