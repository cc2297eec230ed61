// Stand-in of the Unity engine (no Unity here): an agent walks straight to its destination on the
// ground plane, no navigation mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool moving;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
        }

        /// <summary>
        /// Moves at speed toward the destination, y kept, facing where it goes; stops there.
        /// </summary>
        internal void Step(float deltaTime)
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            if (!moving || way.magnitude == 0)
            {
                return;
            }
            transform.rotation = Quaternion.LookRotation(way);
            moving = way.magnitude > speed * deltaTime;
            transform.position += moving ? way.normalized * (speed * deltaTime) : way;
        }
    }
}
