// Engine stand-in: 3D physics types: raycasts and sphere overlaps against the colliders, bodies whose forces change their velocity, and the mouse messages sent to the colliders under the pointer.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>The nearest box collider the ray enters within the distance whose object's layer is in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = Object.FindObjectsOfType<BoxCollider>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0)
                .Select(c => { float t = c.Ray(ray); return new RaycastHit { m_Collider = c, distance = t, point = ray.GetPoint(t) }; })
                .Where(h => h.distance >= 0f && h.distance <= maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.m_Collider != null;
        }

        /// <summary>Clips [near, far] to where a ray (origin o, direction d along one axis) lies within -half..half; false if empty.</summary>
        internal static bool Slab(float o, float d, float half, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f) return Mathf.Abs(o) <= half;
            float t1 = (-half - o) / d, t2 = (half - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }

        /// <summary>The colliders of active objects that touch the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.Touches(position, radius)).ToArray();
        }
    }

    public class Collider : Component
    {
        /// <summary>Whether the sphere reaches the collider's volume; a bare collider is the point at its object.</summary>
        internal virtual bool Touches(Vector3 point, float radius)
        {
            return Vector3.Distance(transform.position, point) <= radius;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The box's point nearest the sphere's centre, found in the box's own space, is within the radius.</summary>
        internal override bool Touches(Vector3 point, float radius)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            Vector3 half = size * 0.5f;
            Vector3 nearest = new Vector3(
                Mathf.Clamp(local.x, center.x - half.x, center.x + half.x),
                Mathf.Clamp(local.y, center.y - half.y, center.y + half.y),
                Mathf.Clamp(local.z, center.z - half.z, center.z + half.z));
            return Vector3.Distance(transform.TransformPoint(nearest), point) <= radius;
        }

        /// <summary>The distance along the ray to where it enters the box, or -1 (a ray from inside misses, as in the engine).</summary>
        internal float Ray(Ray ray)
        {
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center, d = toLocal.MultiplyVector(ray.direction);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
                if (!Physics.Slab(o[i], d[i], size[i] / 2f, ref near, ref far)) return -1f;
            return near >= 0f ? near : -1f;
        }
    }

    /// <summary>A 3D body's state; forces change its velocity at once (the body is not moved here).</summary>
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        /// <summary>
        /// A force pushing away from the explosion, falling off linearly to nothing at the radius (a radius
        /// of 0 reaches any distance), applied over one physics step. Kinematic bodies take no force.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            if (isKinematic) return;
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = distance > 0f ? away / distance : Vector3.up;
            velocity += direction * (explosionForce * falloff * Time.fixedDeltaTime / mass);
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider { get { return m_Collider; } }

        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }
    }

    public class Collision
    {
    }

    /// <summary>The engine's mouse messages, sent once a frame before Update to the object whose collider is under the pointer.</summary>
    internal static class MouseEvents
    {
        /// <summary>The collider the press landed on, while the button is held.</summary>
        static Component pressed;

        internal static void Reset() { pressed = null; }

        internal static void Send()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Under();
                if (pressed != null) pressed.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Component released = pressed;
                pressed = null;
                if (released && Under() == released) released.gameObject.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// The nearest collider on the main camera's ray through the pointer: a 3D one (any layer but Ignore
        /// Raycast), or a 2D one whose shape holds the point where the ray meets its object's z plane.
        /// </summary>
        static Component Under()
        {
            Camera camera = Camera.main;
            if (camera == null) return null;
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            float best = Physics.Raycast(ray, out RaycastHit hit, camera.farClipPlane, ~(1 << 2)) ? hit.distance : camera.farClipPlane;
            Component found = hit.collider;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.gameObject.layer != 2))
            {
                float t = Mathf.Abs(ray.direction.z) < 1e-8f ? -1f : (c.transform.position.z - ray.origin.z) / ray.direction.z;
                if (t >= 0f && t < best && Physics2D.Shape.Of(c).Contains(ray.GetPoint(t))) { best = t; found = c; }
            }
            return found;
        }
    }
}
