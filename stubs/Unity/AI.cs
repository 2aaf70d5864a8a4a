// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent, NavMeshObstacle). There is no baked nav mesh:
// the whole ground the agent stands on is walkable and an agent walks straight to its destination (at its own
// height) at its speed, facing where it goes, and stops within its stopping distance (Engine.Tick moves it each frame).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
        public bool updatePosition = true, updateRotation = true, isStopped;
        Vector3 target;

        public bool hasPath { get; private set; }
        public bool isOnNavMesh => live;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!live) return false;
            this.target = new Vector3(target.x, transform.position.y, target.z);
            hasPath = true;
            velocity = Heading() * speed;
            return true;
        }

        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

        Vector3 Heading() => (target - transform.position).normalized;

        internal override void Switched() { if (!live) ResetPath(); }

        internal override void EngineUpdate()
        {
            Vector3 from = transform.position, heading = Heading();
            if (!hasPath || isStopped || Vector3.Distance(from, target) <= stoppingDistance) { velocity = Vector3.zero; return; }
            Vector3 to = Vector3.MoveTowards(from, target - heading * stoppingDistance, speed * Time.deltaTime);
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            if (updatePosition) transform.position = to;
            var flat = new Vector3(heading.x, 0, heading.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 center, size = Vector3.one;
    }
}
