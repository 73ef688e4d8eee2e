// Engine stand-in: 3D physics types; raycasts, overlaps and forces come with the gameplay issues.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            throw new NotImplementedException();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            throw new NotImplementedException();
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            throw new NotImplementedException();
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
