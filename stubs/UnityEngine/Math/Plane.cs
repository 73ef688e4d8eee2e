// Engine stand-in: Plane, computed for real (points p with Dot(normal, p) + distance == 0).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public Plane(Vector3 inNormal, float d)
        {
            normal = inNormal.normalized;
            distance = d;
        }

        // Signed: positive on the side the normal points to.
        public float GetDistanceToPoint(Vector3 point)
        {
            return Vector3.Dot(normal, point) + distance;
        }

        public bool GetSide(Vector3 point)
        {
            return Vector3.Dot(normal, point) + distance > 0f;
        }

        // enter is the distance along the ray to the plane. A parallel ray gives false and 0; a
        // plane behind the origin gives false and the (negative) distance, as in the engine.
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(along, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }

        public override bool Equals(object other)
        {
            if (!(other is Plane)) return false;
            Plane p = (Plane)other;
            return normal.Equals(p.normal) && distance.Equals(p.distance);
        }

        public override int GetHashCode() { return HashCode.Combine(normal, distance); }

        public override string ToString()
        {
            return "(normal:" + normal.ToString() + ", distance:" + MathText.Num(distance, "F1") + ")";
        }
    }
}
