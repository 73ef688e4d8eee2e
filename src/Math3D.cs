using UnityEngine;

public static class Math3D
{
    /// <summary>
    /// Tolerance shared by the line, segment, ray and determinant tests below.
    /// </summary>
    private const float THRESHOLD = 0.001F;

    /// Calculates the point on a line, closest to another point. the output point
    /// is the closest point on the infinite line, not clamped to the segment.
    public static Vector3 PointLineProjection(Vector3 linePointA, Vector3 linePointB, Vector3 point)
    {
        Vector3 dirLine = linePointB - linePointA;

        Vector3 dirPoint = point - linePointA;

        // find the angle between the vectors
        float angle = Vector3.Dot(dirLine.normalized, dirPoint.normalized);

        // The dot of unit vectors times |dirPoint|/|dirLine| equals
        // dot(dirPoint,dirLine)/|dirLine|², the usual projection factor. Example: A=(0,0,0),
        // B=(2,0,0), point (1,5,0) gives 1*(1/2), so the result is (1,0,0).
        return linePointA + dirLine * (angle * (dirPoint.magnitude / dirLine.magnitude));
    }

    /// Calculates the distance between a point and the closest point on a line.
    /// this method uses the infinite line, not the segment
    public static float PointLineDistance(Vector3 linePointA, Vector3 linePointB, Vector3 point)
    {
        Vector3 dirLine = linePointB - linePointA;

        Vector3 dirPoint = point - linePointA;

        // |cross| is |dirLine| times the perpendicular distance. Equal line points give 0/0 = NaN.
        return Vector3.Cross(dirLine, dirPoint).magnitude / dirLine.magnitude;
    }

    /// Returns if a certain point is on the line or not.
    public static bool IsPointOnLine(Vector3 linePointA, Vector3 linePointB, Vector3 point)
    {
        Vector3 dirLine = linePointB - linePointA;

        Vector3 dirPoint = point - linePointA;

        // THRESHOLD absorbs the rounding of the normalized directions, so a point on a diagonal
        // line passes. A point equal to linePointA gives a zero vector and fails.
        float deltaAngle = 1.0F - Mathf.Abs(Vector3.Dot(dirLine.normalized, dirPoint.normalized));
        if (deltaAngle <= THRESHOLD)
            return true;

        return false;
    }

    /// Returns if a certain point is on the line segment or not. More stable, but slowers
    public static bool IsPointOnSegment(Vector3 pointA, Vector3 pointB, Vector3 point)
    {
        Vector3 normal_1 = Vector3.Normalize(pointB - pointA);
        Vector3 normal_A = Vector3.Normalize(point - pointA);

        Vector3 normal_2 = Vector3.Normalize(point - pointB);

        // Normalize returns zero for tiny vectors, so a point at either endpoint is accepted here.
        if (Vector3.SqrMagnitude(normal_A) <= THRESHOLD || Vector3.SqrMagnitude(normal_2) <= THRESHOLD)
            return true;

        // Both dots near 1 mean the point lies ahead of A and behind B, which is between them.
        float dot1 = 1.0F - Vector3.Dot(normal_1, normal_A);
        float dot2 = 1.0F - Vector3.Dot(-normal_1, normal_2);

        if ((dot1 <= THRESHOLD && dot1 >= -THRESHOLD) && (dot2 <= THRESHOLD && dot2 >= -THRESHOLD))
            return true;

        return false;
    }


    /// Calculates the intersection between two lines. if the lines do not intersect
    /// this method outputs the point on the first line closest to the second one
    public static Vector3 LineLineIntersection(Vector3 lineAPointA, Vector3 lineAPointB, Vector3 lineBPointA, Vector3 lineBPointB)
    {
        Vector3 dirAPoints = lineAPointB - lineAPointA;
        Vector3 dirBPoints = lineBPointB - lineBPointA;
        Vector3 dirPoints = lineBPointA - lineAPointA;

        // calcualte the normal of both lines
        Vector3 _normal = Vector3.Cross(dirAPoints, dirBPoints);
        Vector3 pointDirNormal = Vector3.Cross(dirPoints, dirBPoints);

        // The parameter along line A is dot(cross(AB→BA0, dirB), n)/|n|², the standard
        // closest-point formula for skew lines.
        return lineAPointA + dirAPoints * (Vector3.Dot(pointDirNormal, _normal) /
                                               Mathf.Pow(_normal.magnitude, 2.0F));
    }


    /// Calculates the shortest distance between two lines.
    public static float LineLineDistance(Vector3 lineAPointA, Vector3 lineAPointB, Vector3 lineBPointA, Vector3 lineBPointB)
    {
        Vector3 dirAPoints = lineAPointB - lineAPointA;
        Vector3 dirBPoints = lineBPointB - lineBPointA;
        Vector3 dirPoints = lineBPointA - lineAPointA;

        Vector3 normalA = Vector3.Cross(dirAPoints, dirBPoints);

        // Projects the offset between the lines onto their common normal; parallel lines make
        // normalA zero and give NaN.
        return Mathf.Abs(Vector3.Dot(dirPoints, normalA) / normalA.magnitude);
    }

    /// Calculates the angle between two lines, between 0 and 90 degrees
    public static float LineLineAngle(Vector3 lineAPointA, Vector3 lineAPointB, Vector3 lineBPointA, Vector3 lineBPointB)
    {
        Vector3 dirA = lineAPointB - lineAPointA;
        Vector3 dirB = lineBPointB - lineBPointA;

        // Acos gives 0 to 180 degrees; the folding below maps 120 to 60, so line direction does
        // not matter.
        float angle = Mathf.Acos(Vector3.Dot(dirA.normalized, dirB.normalized)) * Mathf.Rad2Deg;

        return angle < 90 ? angle : 180 - angle;
    }


    /// Calculates the point on a 2d plane closest to another point
    public static Vector3 PointPlaneProjection(Vector3 planePointA, Vector3 planePointB, Vector3 planePointC, Vector3 point)
    {
        // find the plane's normal
        Vector3 normal = Vector3.Cross(planePointB - planePointA, planePointC -
                                           planePointA).normalized;

        // project the point over the normal into the plane
        return point + Vector3.Dot(planePointA - point, normal) * normal;
    }

    /// Calculates the distance between a 2d plane and a given point
    public static float PointPlaneDistance(Vector3 planePointA, Vector3 planePointB, Vector3 planePointC, Vector3 point)
    {
        Vector3 normal = Vector3.Cross(planePointB - planePointA, planePointC -
                                           planePointA).normalized;

        // Always non-negative: the side of the plane is lost by taking the magnitude.
        return (Vector3.Dot(planePointA - point, normal) * normal).magnitude;
    }


    /// Calculates the intersection of a line and a 2d plane
    public static Vector3 LinePlaneIntersection(Vector3 planePoint, Vector3 planeNormal, Vector3 linePoint, Vector3 lineDirection)
    {
        // Normalizing makes the result independent of the direction's length; a zero direction
        // leads into the parallel branch.
        lineDirection = lineDirection.normalized;

        float NdotU = Vector3.Dot(planePoint - linePoint, planeNormal);
        float NdotD = Vector3.Dot(lineDirection, planeNormal);

        // line is parallel to the plane
        if (Mathf.Approximately(NdotD, 0.0F))
        {
            // line lies on the plane
            if (Mathf.Approximately(NdotU, 0.0F))
                return new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

            // no intersection
            return new Vector3(float.NaN, float.NaN, float.NaN);
        }

        // NdotU/NdotD is the signed distance along the unit direction, so intersections behind
        // linePoint are returned too.
        return linePoint + (NdotU / NdotD) * lineDirection;
    }

    /// Based on Möller–Trumbore intersection algorithm    
    /// Adapted to not rely on computing the triangle normal
    public static bool RayTriangleIntersection(Vector3 origin, Vector3 direction, Vector3 pA, Vector3 pB, Vector3 pC, out Vector3 position)
    {
        position = Vector3.zero;

        // calculate the segments of the triangle that connect the vertices
        Vector3 e0 = pB - pA;
        Vector3 e1 = pC - pA;

        // calculate the determinant of the 3x3 matrix that defines the ray
        Vector3 ray_normal = Vector3.Cross(direction, e1);
        // Determinant of the matrix [-direction, e0, e1]; its sign depends on triangle winding, so
        // both faces are hit.
        float det = Vector3.Dot(e0, ray_normal);

        // early test - return false if the determinant is zero.
        // it means the segments are parallel to the ray
        if (det > -THRESHOLD && det < THRESHOLD)
            return false;

        // Reciprocal taken once and reused for u, v and distance.
        float preCalcDet = 1.0F / det;

        Vector3 t = origin - pA;
        // u and v are barycentric coordinates of the hit; u+v>1 means past the edge pB-pC.
        float u = preCalcDet * Vector3.Dot(t, ray_normal);

        // early test - discard the ray if it passes outside the triangle
        if (u < 0.0F || u > 1.0F)
            return false;

        Vector3 pT_u_normal = Vector3.Cross(t, e0);
        float v = preCalcDet * Vector3.Dot(direction, pT_u_normal);

        // discard ray if it passes outside the triangle
        if (v < 0.0F || u + v > 1.0F)
            return false;

        float distance = preCalcDet * Vector3.Dot(e1, pT_u_normal);
        // Hits behind the origin or within THRESHOLD of it are rejected; distance is in units of
        // direction's length.
        if (distance > THRESHOLD)
        {
            position = origin + direction * distance;

            return true;
        }

        return false;
    }
}
