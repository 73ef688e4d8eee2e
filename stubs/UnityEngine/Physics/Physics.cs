// Engine stand-in: 3D physics types: sphere overlaps against the colliders, and bodies whose forces change their velocity; raycasts come with the gameplay issues.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            throw new NotImplementedException();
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

        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }

    public class Collision
    {
    }
}
