// Stand-in for Unity's physics and navigation: every collider is a sphere at its transform, bodies
// fall to the ground plane y = 0, and a NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode.Force)
                force *= Time.deltaTime;
            velocity += force / mass;
        }

        /// <summary>
        /// Pushes away from the blast, lifted by upwardsModifier, weaker towards the radius.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = position - Vector3.up * upwardsModifier;
            Vector3 dir = transform.position - from;
            // With radius 0 the falloff divides by zero and clamps to no force (NaN at the
            // centre), whereas Unity applies the full force at any distance when radius is 0.
            float falloff = Mathf.Clamp01(1 - (transform.position - position).magnitude / radius);
            AddForce(dir.normalized * force * falloff, mode);
        }

        internal void Move()
        {
            if (isKinematic)
                return;
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 p = transform.position + velocity * Time.deltaTime;
            if (p.y <= 0 && velocity.y <= 0)
            {
                p.y = 0;
                velocity = Vector3.zero;
            }
            transform.position = p;
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(int layerMask, bool triggers)
        {
            foreach (Component c in Engine.components.ToArray())
            {
                if (c is Collider col && col.enabled && !col.destroyed && col.gameObject.activeInHierarchy
                    && (layerMask & (1 << col.gameObject.layer)) != 0 && (triggers || !col.isTrigger))
                    yield return col;
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider col in Colliders(layerMask, query != QueryTriggerInteraction.Ignore))
            {
                if ((col.transform.position - position).magnitude <= radius + col.radius)
                    found.Add(col);
            }
            return found.ToArray();
        }

        /// <summary>
        /// The nearest solid collider along the ray; triggers and spheres holding the origin are passed through.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            // Triggers are always skipped, while Unity's Raycast hits triggers under the default
            // query setting.
            foreach (Collider col in Colliders(layerMask, false))
            {
                Vector3 oc = ray.origin - col.transform.position;
                float b = Vector3.Dot(oc, ray.direction);
                float c = oc.sqrMagnitude - col.radius * col.radius;
                float disc = b * b - c;
                if (c <= 0 || disc < 0)
                    continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= maxDistance && t < hit.distance)
                    hit = new RaycastHit { collider = col, distance = t, point = ray.origin + ray.direction * t };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask, QueryTriggerInteraction query)
        {
            // The query argument is ignored, so triggers are never hit even with Collide.
            return Raycast(new Ray(start, end - start), out hit, (end - start).magnitude, layerMask);
        }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            // The pair is only stored, and nothing in this class reads ignored, so the two
            // colliders still meet as before, unlike Unity, where IgnoreCollision stops collisions
            // between them.
            if (ignore)
                ignored.Add((a, b));
            else
                ignored.Remove((a, b));
        }

        /// <summary>
        /// Sends OnTriggerEnter/OnTriggerExit to both objects when a trigger starts or stops overlapping.
        /// </summary>
        internal static void UpdateTriggers()
        {
            List<Collider> all = new List<Collider>(Colliders(-1, true));
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is needed for trigger events here, unlike Unity, which sends
                    // them only when at least one of the pair has one.
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root
                        && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        now.Add((a, b));
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (!touching.Contains((a, b)))
                    Tell(a, b, "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)))
                    Tell(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (Component c in a.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && a.gameObject.activeInHierarchy)
                    Engine.Send(mb, message, b);
            }
            foreach (Component c in b.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && b.gameObject.activeInHierarchy)
                    Engine.Send(mb, message, a);
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool isStopped = true;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            isStopped = false;
            return true;
        }

        public void Resume()
        {
            isStopped = false;
        }

        public void Stop()
        {
            isStopped = true;
        }

        internal void Move()
        {
            if (isStopped)
                return;
            Vector3 target = destination;
            target.y = transform.position.y;
            Vector3 d = target - transform.position;
            if (d.magnitude == 0)
                return;
            // The agent faces its path at once, where Unity turns it at its angularSpeed.
            transform.rotation = Quaternion.LookRotation(d);
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
