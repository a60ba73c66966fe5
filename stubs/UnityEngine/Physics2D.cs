// Stand-in for Unity's 2D physics: box and circle colliders (sizes scaled by the transform,
// rotation ignored), Rigidbody2D velocity and gravity, OnTriggerEnter2D/Exit2D when two enabled
// colliders start or stop overlapping and one is a trigger, and Physics2D.CircleCast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        /// <summary>Half extents of the collider's box in world units (a circle's bounding box).</summary>
        internal virtual Vector2 HalfSize
        {
            get { return Vector2.zero; }
        }

        internal virtual float Radius
        {
            get { return -1f; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 HalfSize
        {
            get { return new Vector2(Radius, Radius); }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Live()
        {
            return EngineLoop.FindObjects(typeof(Collider2D), false).Cast<Collider2D>().Where(c => c.enabled);
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.Center - b.Center;
            if (a.Radius >= 0 && b.Radius >= 0) return d.magnitude < a.Radius + b.Radius;
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Collider2D circle = a.Radius >= 0 ? a : b, box = circle == a ? b : a;
                Vector2 h = box.HalfSize, c = circle.Center, bc = box.Center;
                Vector2 nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
                return (c - nearest).magnitude < circle.Radius;
            }
            Vector2 ha = a.HalfSize, hb = b.HalfSize;
            return Mathf.Abs(d.x) < ha.x + hb.x && Mathf.Abs(d.y) < ha.y + hb.y;
        }

        /// <summary>One physics step: moves the bodies, then sends the trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            // No collision response here: non-trigger colliders pass through each other and get no
            // OnCollision messages, unlike Unity, which keeps dynamic bodies apart and sends them.
            foreach (Rigidbody2D body in EngineLoop.FindObjects(typeof(Rigidbody2D), false).Cast<Rigidbody2D>())
            {
                if (body.isKinematic) { body.transform.position += (Vector3)(body.velocity * dt); continue; }
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            List<Collider2D> all = Live().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            // A pair counts even if neither collider has a Rigidbody2D, unlike Unity, which only
            // sends trigger messages when one of the two has one.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Send(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                Send(pair, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now.Where(p => !p.Item1.destroyed && !p.Item2.destroyed));
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a.destroyed || pair.b.destroyed) return;
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour m && m.enabled && !m.destroyed) Messages.Send(m, message, other);
        }

        internal static void Forget(Component c)
        {
            if (c is Collider2D col) touching.RemoveWhere(p => p.Item1 == col || p.Item2 == col);
        }

        /// <summary>The first collider in the layer mask that a circle swept from origin along direction meets.</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestDistance = float.MaxValue;
            foreach (Collider2D c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 to = c.Center - origin;
                // Unlike Unity's cast, distance is the center's projection on the path, and point
                // is the path point nearest the center rather than the contact point. A box counts
                // as a circle of its larger half extent.
                float along = Mathf.Clamp(Vector2.Dot(to, dir), 0f, distance);
                Vector2 closest = origin + dir * along;
                Vector2 h = c.HalfSize;
                float reach = radius + Mathf.Max(h.x, h.y);
                if ((c.Center - closest).magnitude <= reach && along < bestDistance)
                {
                    bestDistance = along;
                    best = new RaycastHit2D { collider = c, point = closest, distance = along };
                }
            }
            return best;
        }
    }
}
