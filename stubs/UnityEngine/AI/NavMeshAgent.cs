// Stand-in of the Unity engine written for this project: UnityEngine.AI.NavMeshAgent keeps its
// settings; there is no navigation mesh, so it goes straight to its destination at its speed, as
// over open ground.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float radius { get; set; } = 0.5f;
        public bool isStopped { get; set; }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            Go();
            return true;
        }

        internal override void EngineUpdate(float deltaTime)
        {
            Vector3 way = m_Destination - transform.position;
            float step = speed * deltaTime;
            if (!isStopped)
            {
                transform.position = way.magnitude <= step ? m_Destination : transform.position + way.normalized * step;
            }
        }
    }
}
