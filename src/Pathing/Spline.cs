using System;
using System.Collections.Generic;
using UnityEngine;
using Inspector;

namespace Pathing
{
    /// <summary>
    /// A curve in the scene made of nodes. Points on it are found by distance along it, by a ratio
    /// from 0 to 1, or by projecting a point onto it.
    /// The curve is a Catmull-Rom spline passing through every node in order; past the first and the
    /// last node it is continued in a straight line, so two nodes give a straight segment. Distances
    /// are measured along the curve and clamped to 0..TotalLength.
    /// </summary>
    [AdvancedInspector]
    public class Spline : MonoBehaviour
    {
        /// <summary>
        /// One control point of the spline.
        /// </summary>
        [Serializable]
        public class Node
        {
            /// <summary>
            /// Position in the spline's local space.
            /// </summary>
            [Inspect]
            public Vector3 position;

            /// <summary>
            /// Optional data drawn with the node.
            /// </summary>
            [Inspect]
            [CreateDerived]
            public SplineData data;
        }

        [Inspect]
        public List<Node> nodes = new List<Node>();

        /// <summary>
        /// Samples per segment of the length table.
        /// </summary>
        private const int STEPS = 32;

        // World positions of the nodes the tables were built from; a change rebuilds them.
        private Vector3[] points;
        // samples[i] is the curve at parameter i / STEPS (segment i / STEPS), lengths[i] the distance
        // along the curve up to it.
        private Vector3[] samples;
        private float[] lengths;

        public float TotalLength
        {
            get
            {
                Refresh();
                return lengths.Length == 0 ? 0f : lengths[lengths.Length - 1];
            }
        }

        /// <summary>
        /// Position at the ratio t of the spline, 0 at its start and 1 at its end. The ratio is of
        /// the length, so equal steps of t are equal distances along the curve.
        /// </summary>
        public Vector3 Evaluate(float t)
        {
            return GetPosition(t * TotalLength);
        }

        public Vector3 GetPosition(float distance)
        {
            Refresh();
            if (points.Length == 0)
                return transform.position;
            if (points.Length == 1)
                return points[0];
            return Point(Parameter(distance));
        }

        /// <summary>
        /// Looks along the curve, with the spline's up as up.
        /// </summary>
        public Quaternion GetOrientation(float distance)
        {
            return Quaternion.LookRotation(GetTangeant(distance), transform.up);
        }

        /// <summary>
        /// Unit direction of the curve at that distance; the spline's forward where it has no
        /// direction (fewer than two distinct nodes).
        /// </summary>
        public Vector3 GetTangeant(float distance)
        {
            Refresh();
            if (points.Length < 2)
                return transform.forward;
            Vector3 tangent = Derivative(Parameter(distance));
            if (tangent.sqrMagnitude < 1e-12f)
                return transform.forward;
            return tangent.normalized;
        }

        /// <summary>
        /// Closest point of the spline to the position, moved by offset along it; coef is where it
        /// lies on the spline.
        /// coef is the distance of that point from the start, the value GetPosition, GetTangeant and
        /// GetOrientation take.
        /// </summary>
        public Vector3 Project(Vector3 position, float offset, out float coef)
        {
            Refresh();
            float best = float.MaxValue;
            float closest = 0f;
            for (int i = 0; i + 1 < samples.Length; i++)
            {
                Vector3 a = samples[i];
                Vector3 ab = samples[i + 1] - a;
                float span = ab.sqrMagnitude;
                float t = span > 0f ? Mathf.Clamp01(Vector3.Dot(position - a, ab) / span) : 0f;
                float d = (a + ab * t - position).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    closest = Mathf.Lerp(lengths[i], lengths[i + 1], t);
                }
            }
            coef = Mathf.Clamp(closest + offset, 0f, TotalLength);
            return GetPosition(coef);
        }

        void OnDrawGizmos()
        {
            foreach (Node node in nodes)
                if (node != null && node.data != null)
                    node.data.Draw(node);
        }

        /// <summary>
        /// Rebuilds the length table when a node or the spline's transform has moved.
        /// </summary>
        private void Refresh()
        {
            int count = nodes == null ? 0 : nodes.Count;
            Vector3[] current = new Vector3[count];
            for (int i = 0; i < count; i++)
                current[i] = transform.TransformPoint(nodes[i].position);

            if (points != null && points.Length == count)
            {
                bool same = true;
                for (int i = 0; i < count && same; i++)
                    same = points[i] == current[i];
                if (same)
                    return;
            }

            points = current;
            int segments = Mathf.Max(0, count - 1);
            samples = new Vector3[segments == 0 ? count : segments * STEPS + 1];
            lengths = new float[samples.Length];
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = segments == 0 ? points[i] : Point((float)i / STEPS);
                if (i > 0)
                    lengths[i] = lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]);
            }
        }

        /// <summary>
        /// Curve parameter (segment index plus the fraction within it) at a distance along the
        /// curve, read from the length table.
        /// </summary>
        private float Parameter(float distance)
        {
            float total = lengths[lengths.Length - 1];
            if (distance <= 0f || total <= 0f)
                return 0f;
            if (distance >= total)
                return (float)(samples.Length - 1) / STEPS;
            int low = 0, high = lengths.Length - 1;
            while (high - low > 1)
            {
                int middle = (low + high) / 2;
                if (lengths[middle] <= distance)
                    low = middle;
                else
                    high = middle;
            }
            float span = lengths[high] - lengths[low];
            float fraction = span > 0f ? (distance - lengths[low]) / span : 0f;
            float parameter = (low + fraction) / STEPS;
            // The curve's speed varies within a sample, so the guess is refined by Newton steps on
            // the length from the sample before it.
            for (int i = 0; i < 2; i++)
            {
                float speed = Derivative(parameter).magnitude;
                if (speed <= 0f)
                    break;
                float along = lengths[low] + Vector3.Distance(samples[low], Point(parameter));
                parameter = Mathf.Clamp(parameter + (distance - along) / speed, (float)low / STEPS, (float)high / STEPS);
            }
            return parameter;
        }

        private Vector3 Control(int index)
        {
            int last = points.Length - 1;
            if (index < 0)
                return 2f * points[0] - points[1];
            if (index > last)
                return 2f * points[last] - points[last - 1];
            return points[index];
        }

        private void Segment(float parameter, out int segment, out float u)
        {
            segment = Mathf.Clamp(Mathf.FloorToInt(parameter), 0, points.Length - 2);
            u = parameter - segment;
        }

        private Vector3 Point(float parameter)
        {
            int i;
            float u;
            Segment(parameter, out i, out u);
            Vector3 p0 = Control(i - 1), p1 = Control(i), p2 = Control(i + 1), p3 = Control(i + 2);
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }

        private Vector3 Derivative(float parameter)
        {
            int i;
            float u;
            Segment(parameter, out i, out u);
            Vector3 p0 = Control(i - 1), p1 = Control(i), p2 = Control(i + 1), p3 = Control(i + 2);
            return 0.5f * ((p2 - p0) + 2f * (2f * p0 - 5f * p1 + 4f * p2 - p3) * u + 3f * (3f * p1 - p0 - 3f * p2 + p3) * u * u);
        }
    }
}
