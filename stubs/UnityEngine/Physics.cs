// Stand-in for the Unity engine: plain 2D physics. Bodies fall and stop against solid colliders
// (every shape taken as its box), triggers send enter, stay and exit, and line casts find colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>A force acts for one physics step.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Engine.FixedStep; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 HalfSize => Vector2.zero;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 HalfSize
        {
            get
            {
                // Uses only the x scale and a square box; Unity's circle is round and scales its
                // radius by the larger of the x and y scales.
                float r = Math.Abs(radius * transform.lossyScale.x);
                return new Vector2(r, r);
            }
        }
    }

    /// <summary>
    /// Empty here, and Step sends no OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D
    /// messages, which Unity sends for solid contacts.
    /// </summary>
    public class Collision2D { }

    /// <summary>
    /// Only collider is kept; Unity's hit also reports point, normal, distance and fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<int> ignored = new HashSet<int>();
        internal static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static int Key(int a, int b) => Math.Min(a, b) * 32 + Math.Max(a, b);

        /// <summary>Switches contacts and triggers between two layers off or on.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Key(layer1, layer2));

        /// <summary>The nearest collider on a layer in layerMask that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = SegmentHits(start, end, c.Center - c.HalfSize, c.Center + c.HalfSize);
                if (t >= 0 && t < bestT) { bestT = t; best = c; }
            }
            return new RaycastHit2D { collider = best };
        }

        static float SegmentHits(Vector2 p, Vector2 q, Vector2 min, Vector2 max)
        {
            float t0 = 0, t1 = 1;
            float[] from = { p.x, p.y }, d = { q.x - p.x, q.y - p.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (from[i] < lo[i] || from[i] > hi[i]) return -1;
                    continue;
                }
                float a = (lo[i] - from[i]) / d[i], b = (hi[i] - from[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
                if (t0 > t1) return -1;
            }
            return t0;
        }

        static List<Collider2D> Colliders() =>
            Engine.Components<Collider2D>().Where(c => c.enabled).ToList();

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 depth)
        {
            Vector2 d = a.Center - b.Center, reach = a.HalfSize + b.HalfSize;
            depth = new Vector2(reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y));
            return depth.x > 0 && depth.y > 0;
        }

        static bool Meet(Collider2D a, Collider2D b) =>
            !ignored.Contains(Key(a.gameObject.layer, b.gameObject.layer));

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = all.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (Rigidbody2D body in Engine.Components<Rigidbody2D>().ToList())
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D own in all.Where(c => !c.isTrigger && bodyOf[c] == body))
                    foreach (Collider2D other in all)
                    {
                        if (other.isTrigger || bodyOf[other] == body || !Meet(own, other)) continue;
                        if (!Overlap(own, other, out Vector2 depth)) continue;
                        // Only this body is moved out and its velocity on that axis zeroed; the
                        // other collider stays put even when it has a body of its own, where Unity
                        // would move both.
                        Vector2 away = own.Center - other.Center;
                        if (depth.x < depth.y)
                        {
                            float push = away.x >= 0 ? depth.x : -depth.x;
                            body.transform.position += new Vector3(push, 0, 0);
                            if (body.velocity.x * push < 0) body.velocity.x = 0;
                        }
                        else
                        {
                            float push = away.y >= 0 ? depth.y : -depth.y;
                            body.transform.position += new Vector3(0, push, 0);
                            if (body.velocity.y * push < 0) body.velocity.y = 0;
                        }
                    }
            }

            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D a in all.Where(c => bodyOf[c] != null))
                foreach (Collider2D b in all)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger) || bodyOf[a] == bodyOf[b]) continue;
                    if (!Meet(a, b) || !Overlap(a, b, out _)) continue;
                    var pair = a.GetHashCode() < b.GetHashCode()
                        ? new KeyValuePair<Collider2D, Collider2D>(a, b) : new KeyValuePair<Collider2D, Collider2D>(b, a);
                    now.Add(pair);
                }
            foreach (var pair in now) Notify(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts)
                if (!now.Contains(pair) && !pair.Key.destroyed && !pair.Value.destroyed && Meet(pair.Key, pair.Value))
                    Notify(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Notify(KeyValuePair<Collider2D, Collider2D> pair, string message)
        {
            Tell(pair.Key, pair.Value, message);
            Tell(pair.Value, pair.Key, message);
        }

        /// <summary>The scripts on the collider's object, and on its body's object when that is another.</summary>
        static void Tell(Collider2D own, Collider2D other, string message)
        {
            if (own.destroyed || other.destroyed) return;
            var targets = new List<GameObject> { own.gameObject };
            Rigidbody2D body = own.attachedRigidbody;
            if (body != null && body.gameObject != own.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(mb, message, other);
        }
    }
}
