// Stand-in for the Unity engine: NavMeshAgent walks straight to its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath;
        public Vector3 destination { get { return target; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 target) { this.target = target; hasPath = true; return true; }
        internal void Move(float dt)
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
            if (transform.position == target) hasPath = false;
        }
    }
}
