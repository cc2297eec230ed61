// Stand-in of the Unity engine (no Unity here): box colliders as world-axis boxes (rotation ignored),
// raycasts against them and the trigger and collision messages of overlapping pairs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Bounds here come from position, center and size alone, ignoring the transform's rotation
        /// and scale, unlike Unity, where a box collider turns and scales with its transform.
        /// </summary>
        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;

        internal bool Contains(Vector3 point)
        {
            return Overlaps(point, point);
        }

        internal bool Overlaps(Vector3 min, Vector3 max)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (max[axis] < Min[axis] || min[axis] > Max[axis])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The distance at which the ray enters the box, or -1 when it misses or starts inside.
        /// </summary>
        internal float Entry(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis];
                if (d == 0)
                {
                    if (o < Min[axis] || o > Max[axis])
                    {
                        return -1;
                    }
                    continue;
                }
                float a = (Min[axis] - o) / d, b = (Max[axis] - o) / d;
                near = System.Math.Max(near, System.Math.Min(a, b));
                far = System.Math.Min(far, System.Math.Max(a, b));
            }
            return near <= far && !Contains(ray.origin) ? near : -1;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                // Trigger boxes are always skipped here, whereas Unity's default query settings
                // let raycasts hit triggers.
                float distance = box.isTrigger ? -1 : box.Entry(ray);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance);
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        /// <summary>
        /// Each overlapping pair of active boxes, one of them with a Rigidbody, gets Enter, then Stay,
        /// and Exit once it no longer overlaps.
        /// </summary>
        internal static void Contacts()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Any Rigidbody counts here, kinematic or not, and overlapping solid boxes are
                    // only reported, never pushed apart; in Unity solid colliders are separated,
                    // and a kinematic body touching a static collider gets no collision message.
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b.Min, b.Max))
                    {
                        now.Add((a, b));
                        Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
                    }
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in touching)
            {
                if (!now.Contains((a, b)))
                {
                    Send(a, b, "Exit");
                }
            }
            touching = now;
        }

        static void Send(BoxCollider a, BoxCollider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                SendAll(a.gameObject, "OnTrigger" + phase, b);
                SendAll(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                SendAll(a.gameObject, "OnCollision" + phase, new Collision(b.gameObject));
                SendAll(b.gameObject, "OnCollision" + phase, new Collision(a.gameObject));
            }
        }

        static void SendAll(GameObject target, string message, object argument)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && target.activeInHierarchy)
                {
                    PlayerLoop.Send(behaviour, message, argument);
                }
            }
        }
    }
}
