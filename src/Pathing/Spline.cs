using UnityEngine;

namespace Pathing
{
    /// <summary>
    /// A curve in the scene made of nodes. Points on it are found by distance along it, by a ratio
    /// from 0 to 1, or by projecting a point onto it.
    /// </summary>
    public class Spline : MonoBehaviour
    {
        /// <summary>
        /// One control point of the spline.
        /// </summary>
        public class Node
        {
        }

        public float TotalLength
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Position at the ratio t of the spline, 0 at its start and 1 at its end.
        /// </summary>
        public Vector3 Evaluate(float t)
        {
            throw new System.NotImplementedException();
        }

        public Vector3 GetPosition(float distance)
        {
            throw new System.NotImplementedException();
        }

        public Quaternion GetOrientation(float distance)
        {
            throw new System.NotImplementedException();
        }

        public Vector3 GetTangeant(float distance)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Closest point of the spline to the position, moved by offset along it; coef is where it
        /// lies on the spline.
        /// </summary>
        public Vector3 Project(Vector3 position, float offset, out float coef)
        {
            throw new System.NotImplementedException();
        }
    }
}
