// Engine stand-in: Bounds, an axis-aligned box computed for real (center and half-size extents).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size
        {
            get { return extents * 2f; }
            set { extents = value * 0.5f; }
        }

        // Setting min or max moves that corner only; the opposite corner stays.
        public Vector3 min
        {
            get { return center - extents; }
            set { SetMinMax(value, max); }
        }

        public Vector3 max
        {
            get { return center + extents; }
            set { SetMinMax(min, value); }
        }

        private void SetMinMax(Vector3 lo, Vector3 hi)
        {
            extents = (hi - lo) * 0.5f;
            center = lo + extents;
        }

        // Inclusive of the faces.
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x
                && point.y >= lo.y && point.y <= hi.y
                && point.z >= lo.z && point.z <= hi.z;
        }

        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        // Touching faces count as intersecting.
        public bool Intersects(Bounds other)
        {
            Vector3 aLo = min, aHi = max, bLo = other.min, bHi = other.max;
            return aLo.x <= bHi.x && aHi.x >= bLo.x
                && aLo.y <= bHi.y && aHi.y >= bLo.y
                && aLo.z <= bHi.z && aHi.z >= bLo.z;
        }

        public override bool Equals(object other)
        {
            if (!(other is Bounds)) return false;
            Bounds o = (Bounds)other;
            return center.Equals(o.center) && extents.Equals(o.extents);
        }

        public override int GetHashCode() { return HashCode.Combine(center, extents); }

        public override string ToString()
        {
            return "Center: " + center.ToString() + ", Extents: " + extents.ToString();
        }
    }
}
