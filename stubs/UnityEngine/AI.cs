// A stand-in for the Unity engine: a nav agent that walks straight to its destination (no nav mesh).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get => hasTarget ? target : transform.position;
            set { target = value; hasTarget = true; }
        }

        internal void Tick()
        {
            Vector3 way = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
        }
    }
}
