// Stand-in for Unity 5's navigation (NavMeshAgent, NavMeshPath): there is no navmesh, so every
// point is reachable in a straight line and the agent walks straight to it.
namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        internal Vector3[] points = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    // Walks its object toward destination at speed each frame while enabled, not stopped and
    // farther than stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 destination
        {
            get { return target; }
            set { SetDestination(value); }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public bool SetDestination(Vector3 point)
        {
            if (!isActiveAndEnabled) return false;
            target = point;
            hasPath = true;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.points = new Vector3[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (!isActiveAndEnabled || path.status == NavMeshPathStatus.PathInvalid || path.points.Length == 0) return false;
            return SetDestination(path.points[path.points.Length - 1]);
        }

        public void Move(Vector3 offset) { transform.position += offset; }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        void Update()
        {
            if (!hasPath || stopped) return;
            Vector3 to = target - transform.position;
            float dist = to.magnitude;
            if (dist <= stoppingDistance) return;
            float step = System.Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
            transform.position += to * (step / dist);
        }

        // Disabling takes the agent off the navmesh and drops its path, as in Unity.
        void OnDisable() { hasPath = false; }
    }
}
