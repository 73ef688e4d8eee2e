// Engine stand-in: 2D physics types; queries and forces come with the gameplay issues.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0 }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            throw new NotImplementedException();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            throw new NotImplementedException();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            throw new NotImplementedException();
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            throw new NotImplementedException();
        }
    }

    public struct RaycastHit2D
    {
        Collider2D m_Collider;

        public Collider2D collider { get { return m_Collider; } internal set { m_Collider = value; } }

        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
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
