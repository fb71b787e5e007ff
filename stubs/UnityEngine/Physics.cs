// Stand-in for Unity's engine, not Unity's code: plain 2D physics. Colliders are axis-aligned shapes at
// their object's world position; bodies move by their velocity; overlaps send the trigger and collision
// messages. Nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Describes each collider to Physics2D by a centre, a half size and a radius, where a radius
    /// below zero marks a box. Each step moves bodies, takes every centre once, tests pairs of
    /// enabled colliders and compares the overlaps with the last step's to send enter, stay and
    /// exit messages.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The world centre, taken once at the start of each physics step.</summary>
        internal Vector2 Center;
        internal virtual Vector2 HalfSize => Vector2.zero;
        internal virtual float Radius => -1;

        /// <summary>The body on its object or the nearest parent's.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size / 2;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// A capsule counts as a plain box of its size, unlike Unity, which rounds its ends.
        /// </summary>
        internal override Vector2 HalfSize => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfSize => new Vector2(radius, radius);
        internal override float Radius => radius;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Moved by its scripts only: two solid colliders meet only if one has a body that is not kinematic.</summary>
        public bool isKinematic;
        float angle;

        /// <summary>Degrees about z, not wrapped; setting it turns the object.</summary>
        public float rotation
        {
            get => angle;
            set { angle = value; transform.rotation = Quaternion.Euler(0, 0, value); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    internal static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            foreach (Rigidbody2D rb in Host.Live<Rigidbody2D>().Cast<Rigidbody2D>().ToList())
                if (rb.velocity != Vector2.zero) rb.transform.position += (Vector3)(rb.velocity * Host.DeltaTime);

            List<Collider2D> colliders = Host.Live<Collider2D>().Cast<Collider2D>().Where(c => c.enabled).ToList();
            foreach (Collider2D c in colliders) c.Center = (Vector2)c.transform.position + c.offset;
            var bodies = colliders.Select(c => c.Body).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    if (!colliders[i].isTrigger && !colliders[j].isTrigger
                        && (bodies[i] == null || bodies[i].isKinematic) && (bodies[j] == null || bodies[j].isKinematic)) continue;
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
                }

            var before = contacts;
            contacts = now;
            foreach (var (a, b) in before.Where(p => !now.Contains(p)).ToList())
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            foreach (var (a, b) in now.ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (before.Contains((a, b)))
                {
                    // Solid contacts get only OnCollisionEnter2D and no further message, unlike
                    // Unity, which also sends OnCollisionStay2D and OnCollisionExit2D.
                    if (!trigger) continue;
                    Send(a, "OnTriggerStay2D", b);
                    Send(b, "OnTriggerStay2D", a);
                }
                else if (trigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b });
                }
            }
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (!to.destroyed && to.gameObject.activeInHierarchy) Host.SendAll(to.gameObject, message, arg);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center;
            if (a.Radius >= 0 && b.Radius >= 0) return Vector2.Distance(ca, cb) < a.Radius + b.Radius;
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Collider2D circle = a.Radius >= 0 ? a : b, box = circle == a ? b : a;
                Vector2 c = circle.Center, bc = box.Center, h = box.HalfSize;
                var nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
                return Vector2.Distance(c, nearest) < circle.Radius;
            }
            Vector2 ha = a.HalfSize, hb = b.HalfSize;
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }
    }
}
