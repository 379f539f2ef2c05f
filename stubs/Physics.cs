// Stands in for the engine's physics: unrotated boxes, rays, and trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of the given size, centred on its object.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        /// <summary>
        /// Bounds come from position and size alone, ignoring rotation and scale; Unity's box
        /// colliders turn and scale with their transform.
        /// </summary>
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity;

        public void Move(Vector3 motion)
        {
            // Motion is added in full and passes through other colliders; Unity's
            // CharacterController.Move stops at them.
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

        /// <summary>The nearest box the ray enters within maxDistance; a box it starts in is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            Vector3 d = direction.normalized;
            foreach (Collider box in Active())
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                Vector3 min = box.min, max = box.max;
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int axis = 0; axis < 3; axis++)
                {
                    if (dir[axis] == 0)
                    {
                        if (o[axis] < lo[axis] || o[axis] > hi[axis]) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo[axis] - o[axis]) / dir[axis], t2 = (hi[axis] - o[axis]) / dir[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit { collider = box, point = origin + d * enter };
                }
            }
            return hit.collider is not null;
        }

        /// <summary>Sends OnTriggerEnter or OnCollisionEnter to both sides of each pair of boxes that began to overlap.</summary>
        internal static void Step()
        {
            List<Collider> boxes = Active();
            bool[] bodies = boxes.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A trigger pair is reported here even with no Rigidbody on either side; Unity
                    // needs a Rigidbody or CharacterController on at least one side. Boxes that
                    // only touch at a face do not count as overlapping.
                    if (a.destroyed || b.destroyed || a.gameObject == b.gameObject || !(trigger || bodies[i] || bodies[j]) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    // Only enter messages are sent; Unity also sends stay and exit messages.
                    foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                    {
                        foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        {
                            if (trigger) Engine.Send(script, "OnTriggerEnter", other);
                            else Engine.Send(script, "OnCollisionEnter", new Collision { collider = other });
                        }
                    }
                }
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        static bool Overlap(Collider a, Collider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
    }
}
