// Engine stand-in: Ray, an origin and a normalized direction.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        // Stored normalized, as in the engine.
        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }

        public override bool Equals(object other)
        {
            if (!(other is Ray)) return false;
            Ray r = (Ray)other;
            return m_Origin.Equals(r.m_Origin) && m_Direction.Equals(r.m_Direction);
        }

        public override int GetHashCode() { return HashCode.Combine(m_Origin, m_Direction); }

        public override string ToString()
        {
            return "Origin: " + m_Origin.ToString() + ", Dir: " + m_Direction.ToString();
        }
    }
}
