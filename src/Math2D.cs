/*
 * Tests 2D intersections and returns only a yes or no. Segment pairs are solved as positions along
 * each segment, a rectangle is tested as its four edges plus full containment, and triangles use
 * barycentric weights. Points that touch an edge count as hits.
 */
using UnityEngine;

public static class Math2D
{
    public static bool SegmentSegmentIntersection( Vector2 segAPointA, Vector2 segAPointB, Vector2 segBPointA, Vector2 segBPointB )
    {
        // The numerator of the position along A and the denominator both positions share, using 2D
        // cross products of the segment directions.
        float numerator = ( segAPointA.y - segBPointA.y ) * ( segBPointB.x - segBPointA.x ) - ( segAPointA.x - segBPointA.x ) * ( segBPointB.y - segBPointA.y );
        float denominator = ( segAPointB.x - segAPointA.x ) * ( segBPointB.y - segBPointA.y ) - ( segAPointB.y - segAPointA.y ) * ( segBPointB.x - segBPointA.x );

        // Parallel or collinear segments return false, even when they overlap.
        if (denominator == 0)
            return false;

        float segABRatio = numerator / denominator;
        
        numerator = ( segAPointA.y - segBPointA.y ) * ( segAPointB.x - segAPointA.x ) - ( segAPointA.x - segBPointA.x ) * ( segAPointB.y - segAPointA.y );
        
        float segBARatio = numerator / denominator;

        // Example: A from (0,0) to (2,0) and B from (1,-1) to (1,1) give a denominator of 4 and
        // both ratios 0.5, so they meet at (1,0).
        if(segABRatio<0 || segABRatio>1 || segBARatio<0 || segBARatio>1)
            return false;

        return true;
    }

    public static bool SegmentRectIntersection(Vector2 p1, Vector2 p2, Rect rect)
    {
        // The edge tests miss a segment lying wholly inside, so the containment test catches it.
        return (SegmentSegmentIntersection(p1, p2, new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y)) ||
                SegmentSegmentIntersection(p1, p2, new Vector2(rect.x + rect.width, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height)) ||
                SegmentSegmentIntersection(p1, p2, new Vector2(rect.x + rect.width, rect.y + rect.height), new Vector2(rect.x, rect.y + rect.height)) ||
                SegmentSegmentIntersection(p1, p2, new Vector2(rect.x, rect.y + rect.height), new Vector2(rect.x, rect.y)) ||
                (rect.Contains(p1) && rect.Contains(p2)));

    }

    public static bool PointTriangleIntersection(Vector2 p, Vector2 v1, Vector2 v2, Vector2 v3)
    {
        float A = -v2.y * v3.x + v1.y * (-v2.x + v3.x) + v1.x * (v2.y - v3.y) + v2.x * v3.y;

        // s is v2's weight (1 at p = v2); dividing by A cancels the winding sign.
        float s = 1f / A * (v1.y * v3.x - v1.x * v3.y + (v3.y - v1.y) * p.x + (v1.x - v3.x) * p.y);
        if (s < 0)
            return false;

        float t = 1f / A * (v1.x * v2.y - v1.y * v2.x + (v1.y - v2.y) * p.x + (v2.x - v1.x) * p.y);
        if (t < 0 || 1 - s - t < 0)
            return false;

        return true;
    }
}
