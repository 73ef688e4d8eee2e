/*
 * Checks the Math2D and Math3D geometry helpers against small hand-worked cases: segment, rect and
 * triangle tests in 2D, and line, segment, plane and ray-triangle results in 3D. Each case picks
 * coordinates where the answer can be read off, and several probe edges such as shared endpoints,
 * points beyond a segment, parallel lines and reversed triangle winding. O is the origin shared by
 * the 3D cases.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J62: the 2D and 3D geometry helpers.</summary>
    public class MathUtilityTests
    {
        static readonly Vector3 O = Vector3.zero;

        [Fact]
        public void Segments_CrossTouchOrMiss()
        {
            // The two unit crosses meet at the origin.
            Assert.True(Math2D.SegmentSegmentIntersection(new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, 1)));
            // The segments share only the endpoint (1, 0), which counts as an intersection.
            Assert.True(Math2D.SegmentSegmentIntersection(new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 0), new Vector2(1, 5)));
            // The vertical segment at x = 2 lies past the first segment's end at x = 1.
            Assert.False(Math2D.SegmentSegmentIntersection(new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, -1), new Vector2(2, 1)));
            // Collinear overlapping segments have a zero denominator and count as apart.
            Assert.False(Math2D.SegmentSegmentIntersection(new Vector2(0, 0), new Vector2(2, 0), new Vector2(1, 0), new Vector2(3, 0)));
        }

        [Fact]
        public void SegmentRect_EdgesAndInside()
        {
            Rect rect = new Rect(0, 0, 2, 2);
            // The segment crosses the left edge at its middle height.
            Assert.True(Math2D.SegmentRectIntersection(new Vector2(-1, 1), new Vector2(1, 1), rect));
            // A segment wholly inside the rect touches none of its edges yet still counts.
            Assert.True(Math2D.SegmentRectIntersection(new Vector2(0.5f, 0.5f), new Vector2(1.5f, 1.5f), rect));
            // x = 3 lies outside the rect's span from 0 to 2.
            Assert.False(Math2D.SegmentRectIntersection(new Vector2(3, 0), new Vector2(3, 2), rect));
        }

        [Fact]
        public void PointTriangle_EitherWinding()
        {
            Vector2 a = new Vector2(0, 0), b = new Vector2(4, 0), c = new Vector2(0, 4);
            Assert.True(Math2D.PointTriangleIntersection(new Vector2(1, 1), a, b, c));
            // Swapping b and c reverses the winding; the inside point is still found.
            Assert.True(Math2D.PointTriangleIntersection(new Vector2(1, 1), a, c, b));
            // (3, 3) has x + y = 6, past the hypotenuse x + y = 4.
            Assert.False(Math2D.PointTriangleIntersection(new Vector2(3, 3), a, b, c));
            Assert.False(Math2D.PointTriangleIntersection(new Vector2(-1, 1), a, b, c));
        }

        [Fact]
        public void Lines_ProjectionDistanceAndMembership()
        {
            Vector3 a = O, b = new Vector3(2, 0, 0);
            Assert.Equal(new Vector3(1, 0, 0), Math3D.PointLineProjection(a, b, new Vector3(1, 5, 0)));
            // Projection is onto the unbounded line, so (5, 3, 0) projects past b to (5, 0, 0).
            Assert.Equal(new Vector3(5, 0, 0), Math3D.PointLineProjection(a, b, new Vector3(5, 3, 0)));
            // The line is the x axis, so the distance is the y offset 5.
            Assert.Equal(5f, Math3D.PointLineDistance(a, b, new Vector3(7, 5, 0)), 4);
            // (-3, 0, 0) lies on the line behind a.
            Assert.True(Math3D.IsPointOnLine(a, b, new Vector3(-3, 0, 0)));
            Assert.False(Math3D.IsPointOnLine(a, b, new Vector3(1, 0.1f, 0)));
            Assert.False(Math3D.IsPointOnLine(a, b, a));
            Assert.True(Math3D.IsPointOnLine(O, new Vector3(1, 1, 0), new Vector3(2, 2, 0)));
        }

        [Fact]
        public void Segment_EndsCountBetweenCountsBeyondDoesNot()
        {
            Vector3 a = O, b = new Vector3(2, 0, 0);
            // Both ends count as on the segment.
            Assert.True(Math3D.IsPointOnSegment(a, b, a));
            Assert.True(Math3D.IsPointOnSegment(a, b, new Vector3(1, 0, 0)));
            Assert.False(Math3D.IsPointOnSegment(a, b, new Vector3(3, 0, 0)));
            Assert.False(Math3D.IsPointOnSegment(a, b, new Vector3(1, 1, 0)));
        }

        [Fact]
        public void TwoLines_IntersectionDistanceAngle()
        {
            // y = 1 and x = 0 cross at (0, 1, 0).
            Vector3 crossing = Math3D.LineLineIntersection(new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(0, -1, 0), new Vector3(0, 3, 0));
            Assert.Equal(new Vector3(0, 1, 0), crossing);
            // Skew lines: the point on the first line closest to the second.
            Vector3 closest = Math3D.LineLineIntersection(O, new Vector3(1, 0, 0), new Vector3(3, 0, 2), new Vector3(3, 1, 2));
            Assert.Equal(new Vector3(3, 0, 0), closest);
            // The two lines are 2 apart along z.
            Assert.Equal(2f, Math3D.LineLineDistance(O, new Vector3(1, 0, 0), new Vector3(3, 0, 2), new Vector3(3, 1, 2)), 4);
            // Direction (-1, √3) is 120 degrees from the x axis; the result is 60, the angle
            // between the lines rather than between their directions.
            Assert.Equal(60f, Math3D.LineLineAngle(O, new Vector3(1, 0, 0), O, new Vector3(-1, Mathf.Sqrt(3), 0)), 3);
            Assert.Equal(90f, Math3D.LineLineAngle(O, new Vector3(1, 0, 0), O, new Vector3(0, 0, 1)), 3);
        }

        [Fact]
        public void Planes_ProjectionAndUnsignedDistance()
        {
            Vector3 a = O, b = new Vector3(1, 0, 0), c = new Vector3(0, 0, 1);
            // a, b and c span the plane y = 0, so projection drops the y part and the distance is
            // |y|.
            Assert.Equal(new Vector3(3, 0, 4), Math3D.PointPlaneProjection(a, b, c, new Vector3(3, 7, 4)));
            Assert.Equal(7f, Math3D.PointPlaneDistance(a, b, c, new Vector3(3, 7, 4)), 4);
            // A point below the plane gives the same distance, so it is unsigned.
            Assert.Equal(7f, Math3D.PointPlaneDistance(a, b, c, new Vector3(3, -7, 4)), 4);
        }

        [Fact]
        public void LinePlane_HitBehindParallelAndOnPlane()
        {
            Vector3 up = Vector3.up;
            // The plane is y = 0 with normal up; the line through (2, 5, 0) pointing down meets it
            // at (2, 0, 0).
            Assert.Equal(new Vector3(2, 0, 0), Math3D.LinePlaneIntersection(O, up, new Vector3(2, 5, 0), new Vector3(0, -10, 0)));
            // The line extends behind its point.
            Assert.Equal(new Vector3(2, 0, 0), Math3D.LinePlaneIntersection(O, up, new Vector3(2, 5, 0), new Vector3(0, 1, 0)));
            // A line parallel to the plane and off it yields NaN.
            Assert.True(float.IsNaN(Math3D.LinePlaneIntersection(O, up, new Vector3(0, 1, 0), new Vector3(1, 0, 0)).x));
            // A line lying in the plane yields positive infinity in x.
            Assert.True(float.IsPositiveInfinity(Math3D.LinePlaneIntersection(O, up, new Vector3(5, 0, 0), new Vector3(1, 0, 0)).x));
        }

        [Fact]
        public void RayTriangle_HitsBothFacesMissesOutsideAndBehind()
        {
            // The triangle lies in the plane z = 5 with legs of length 4 along x and y.
            Vector3 a = new Vector3(0, 0, 5), b = new Vector3(4, 0, 5), c = new Vector3(0, 4, 5);
            Vector3 hit;
            Assert.True(Math3D.RayTriangleIntersection(new Vector3(1, 1, 0), Vector3.forward, a, b, c, out hit));
            Assert.Equal(new Vector3(1, 1, 5), hit);
            // Reversed winding still hits, so both faces count.
            Assert.True(Math3D.RayTriangleIntersection(new Vector3(1, 1, 0), Vector3.forward, a, c, b, out hit));
            // (3, 3) has x + y = 6 > 4, outside the triangle, and hit is set to zero on a miss.
            Assert.False(Math3D.RayTriangleIntersection(new Vector3(3, 3, 0), Vector3.forward, a, b, c, out hit));
            Assert.Equal(Vector3.zero, hit);
            // Pointing back, the triangle lies behind the ray.
            Assert.False(Math3D.RayTriangleIntersection(new Vector3(1, 1, 0), Vector3.back, a, b, c, out hit));
            // A ray along x runs parallel to the triangle's plane.
            Assert.False(Math3D.RayTriangleIntersection(new Vector3(1, 1, 0), Vector3.right, a, b, c, out hit));
        }
    }
}
