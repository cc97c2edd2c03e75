// Stand-in for Unity's physics and navigation (not Unity's code), plain: a collider is a box (BoxCollider) around its
// transform; raycasts and sphere overlaps test those boxes; triggers get OnTriggerEnter when a pair begins to
// overlap; a non-kinematic Rigidbody falls, takes forces and stops at the first collider it touches.
// NavMesh paths are straight lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal Vector3 Size => ((BoxCollider)this).size;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = (Size + other.Size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 min = transform.position - Size / 2, max = transform.position + Size / 2;
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal Vector3 velocity;

        /// <summary>
        /// Mass is ignored, as if every body weighed 1; Unity's default force mode divides the
        /// force by the Rigidbody's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Physics.FixedTime; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal const float FixedTime = 0.02f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Host.SceneComponents(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            // Colliders the ray starts inside count as hits here, whereas Unity's raycasts skip
            // them, and no point or distance is filled in.
            return Colliders().Where(c => Hits(c, ray, maxDistance)).Select(c => new RaycastHit { collider = c }).ToArray();
        }

        // A ray that starts inside a box hits it at once (the game's rays filter out their own character).
        static bool Hits(Collider c, Ray ray, float maxDistance)
        {
            float near = 0, far = maxDistance;
            Vector3 min = c.transform.position - c.Size / 2, max = c.transform.position + c.Size / 2;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in Host.SceneComponents(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => !r.isKinematic))
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    touching.Add((a, b));
                    if (_touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        // Sent for any overlapping pair with a trigger; Unity also needs a
                        // Rigidbody on one of the two.
                        a.gameObject.Message("OnTriggerEnter", b);
                        b.gameObject.Message("OnTriggerEnter", a);
                    }
                    else if (Falling(a) | Falling(b))
                    {
                        a.gameObject.Message("OnCollisionEnter", new Collision { collider = b });
                        b.gameObject.Message("OnCollisionEnter", new Collision { collider = a });
                    }
                }
            _touching = touching;
        }

        static bool Falling(Collider c)
        {
            Rigidbody rb = c.GetComponent<Rigidbody>();
            if (rb == null || rb.isKinematic) return false;
            rb.velocity = Vector3.zero;
            return true;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour { }
}
