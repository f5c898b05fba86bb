// Stand-in of the Unity engine written for this project: UnityEngine.AI.NavMeshAgent keeps its
// settings; there is no navigation mesh, so it does not move.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float radius { get; set; } = 0.5f;
        public bool isStopped { get; set; }

        public bool SetDestination(Vector3 target)
        {
            return true;
        }
    }
}
