// Engine stand-in: 2D physics in plain form: bodies under gravity, circle and box colliders, trigger and collision messages, ray and overlap queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0 }

    public static class Physics2D
    {
        /// <summary>Colliders this close count as touching (the engine's default contact offset).</summary>
        const float ContactOffset = 0.01f;

        /// <summary>The pairs touching after the last step, and whether each touches as a trigger.</summary>
        static readonly Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        /// <summary>The nearest collider on the ray within the distance whose object's layer is in the mask (a collider holding the origin is hit at 0).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Hits(origin, direction, distance, layerMask).FirstOrDefault();
        }

        /// <summary>Every collider on the ray, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return Hits(origin, direction, float.PositiveInfinity, ~0).ToArray();
        }

        /// <summary>The colliders touching the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            Shape circle = new Shape { c = point, ax = Vector2.right, ay = Vector2.up, r = radius };
            return Live().Where(c => Shape.Of(c).Depth(circle, out _) >= 0f).ToArray();
        }

        static IEnumerable<Collider2D> Live() { return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled); }

        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            return Live().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0)
                .Select(c => new RaycastHit2D { collider = c, distance = Shape.Of(c).Ray(origin, d) })
                .Where(h => h.distance >= 0f && h.distance <= distance)
                .Select(h => { h.point = origin + d * h.distance; return h; })
                .OrderBy(h => h.distance);
        }

        internal static void Reset() { touching.Clear(); gravity = new Vector2(0f, -9.81f); }

        /// <summary>
        /// One fixed step: moves the bodies, then sends the contact messages and stops bodies at solid colliders
        /// (the colliders' shapes are taken once, after the move).
        /// </summary>
        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            Collider2D[] colliders = Live().ToArray();
            Rigidbody2D[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            Shape[] shapes = colliders.Select(Shape.Of).ToArray();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // As in the engine, solid colliders only meet when a body in the pair is moved by the engine.
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    float depth = shapes[i].Depth(shapes[j], out Vector2 normal);
                    if (depth < -ContactOffset) continue;
                    var key = (a, b);
                    now[key] = touching.TryGetValue(key, out bool was) ? was : trigger;
                    if (!trigger) Separate(ra, rb, normal, depth);
                    if (touching.ContainsKey(key)) continue;
                    if (trigger) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); continue; }
                    Vector2 point = shapes[i].Support(-normal);
                    Send(a, "OnCollisionEnter2D", Hit(b, point, normal));
                    Send(b, "OnCollisionEnter2D", Hit(a, point, -normal));
                }
            foreach (var ended in touching.Where(p => p.Value && !now.ContainsKey(p.Key)).Select(p => p.Key).ToArray())
            {
                Send(ended.Item1, "OnTriggerExit2D", ended.Item2);
                Send(ended.Item2, "OnTriggerExit2D", ended.Item1);
            }
            touching.Clear();
            foreach (var p in now) touching[p.Key] = p.Value;
        }

        /// <summary>Pushes the moving bodies out along the normal (from b toward a) and drops their velocity into the surface.</summary>
        static void Separate(Rigidbody2D ra, Rigidbody2D rb, Vector2 normal, float depth)
        {
            bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
            float share = Mathf.Max(depth, 0f) / (moveA && moveB ? 2f : 1f);
            if (moveA) Stop(ra, normal, share);
            if (moveB) Stop(rb, -normal, share);
        }

        static void Stop(Rigidbody2D body, Vector2 normal, float push)
        {
            body.transform.position += (Vector3)(normal * push);
            float into = Vector2.Dot(body.velocity, normal);
            if (into < 0f) body.velocity -= normal * into;
        }

        static Collision2D Hit(Collider2D other, Vector2 point, Vector2 normal)
        {
            GameObject go = other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject;
            return new Collision2D { gameObject = go, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
        }

        /// <summary>Sends the message to the collider's object and to its body's object, once each, if they are live.</summary>
        static void Send(Collider2D from, string message, object value)
        {
            var targets = new List<GameObject> { from.gameObject };
            if (from.attachedRigidbody != null && from.attachedRigidbody.gameObject != from.gameObject) targets.Add(from.attachedRigidbody.gameObject);
            foreach (GameObject go in targets)
                if (go != null && go.activeInHierarchy) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>A collider in world space: an oriented box (centre, unit axes, half extents) grown by a radius; a circle is a box of no extent.</summary>
        internal struct Shape
        {
            public Vector2 c, ax, ay;
            public float hx, hy, r;

            public static Shape Of(Collider2D collider)
            {
                Transform t = collider.transform;
                Vector3 scale = t.lossyScale;
                float angle = t.eulerAngles.z * Mathf.Deg2Rad;
                var s = new Shape { c = t.TransformPoint(collider.offset), ax = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)), ay = new Vector2(-Mathf.Sin(angle), Mathf.Cos(angle)) };
                if (collider is CircleCollider2D circle) s.r = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                if (collider is BoxCollider2D box) { s.hx = Mathf.Abs(box.size.x * scale.x) / 2f; s.hy = Mathf.Abs(box.size.y * scale.y) / 2f; }
                return s;
            }

            float Extent(Vector2 n) { return hx * Mathf.Abs(Vector2.Dot(ax, n)) + hy * Mathf.Abs(Vector2.Dot(ay, n)) + r; }

            /// <summary>The point of the box (without the radius) nearest to p.</summary>
            public Vector2 Closest(Vector2 p)
            {
                Vector2 d = p - c;
                return c + ax * Mathf.Clamp(Vector2.Dot(d, ax), -hx, hx) + ay * Mathf.Clamp(Vector2.Dot(d, ay), -hy, hy);
            }

            /// <summary>The shape's point furthest along the direction (a face's middle when the face is square to it).</summary>
            public Vector2 Support(Vector2 dir)
            {
                float x = Vector2.Dot(ax, dir), y = Vector2.Dot(ay, dir);
                return c + ax * (Mathf.Abs(x) < 1e-4f ? 0f : hx * Mathf.Sign(x)) + ay * (Mathf.Abs(y) < 1e-4f ? 0f : hy * Mathf.Sign(y)) + dir * r;
            }

            /// <summary>
            /// Separating-axis test: the penetration depth (negative: the gap along the best axis) and the unit
            /// normal pointing from the other shape toward this one.
            /// </summary>
            public float Depth(Shape o, out Vector2 normal)
            {
                // The boxes' axes, and for a circle the way from the other's nearest point to its centre.
                var axes = new List<Vector2> { ax, ay, o.ax, o.ay, r > 0f ? c - o.Closest(c) : Vector2.zero, o.r > 0f ? o.c - Closest(o.c) : Vector2.zero };
                float best = float.PositiveInfinity;
                normal = Vector2.up;
                foreach (Vector2 axis in axes.Where(a => a.sqrMagnitude > 1e-12f).Select(a => a.normalized))
                {
                    Vector2 n = Vector2.Dot(c - o.c, axis) >= 0f ? axis : -axis;
                    float depth = Extent(n) + o.Extent(n) - Vector2.Dot(c - o.c, n);
                    if (depth < best) { best = depth; normal = n; }
                }
                return best;
            }

            /// <summary>The distance along the unit direction to the shape (0 from inside), or -1 if the ray misses it.</summary>
            public float Ray(Vector2 origin, Vector2 dir)
            {
                Vector2 p = origin - c;
                if (r > 0f)
                {
                    float b = Vector2.Dot(p, dir), q = p.sqrMagnitude - r * r, disc = b * b - q;
                    return q <= 0f ? 0f : b > 0f || disc < 0f ? -1f : -b - Mathf.Sqrt(disc);
                }
                float near = 0f, far = float.PositiveInfinity;
                return Physics.Slab(Vector2.Dot(p, ax), Vector2.Dot(dir, ax), hx, ref near, ref far)
                    && Physics.Slab(Vector2.Dot(p, ay), Vector2.Dot(dir, ay), hy, ref near, ref far) ? near : -1f;
            }

            public bool Contains(Vector2 p) { return (p - Closest(p)).sqrMagnitude <= r * r; }
        }
    }

    /// <summary>A 2D collider; enabled colliders on active objects take part.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    /// <summary>A 2D body: unless kinematic, the engine moves it by its velocity and gravity each fixed step.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;

        /// <summary>A force applied over one fixed step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public struct RaycastHit2D
    {
        Collider2D m_Collider;

        public Collider2D collider { get { return m_Collider; } internal set { m_Collider = value; } }

        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }
}
