// Stand-in for the easing helper TweenFunctions: the easing curves, from a start to an end value.
/// <summary>Each function takes the start and end values and the progress t, from 0 to 1.</summary>
public static class TweenFunctions
{
    /// <summary>Quadratic ease in and out: slow at both ends, start at t = 0, end at t = 1.</summary>
    public static float easeInOutQuad(float start, float end, float t)
    {
        float change = end - start;
        if (t < 0.5f) return start + change * 2f * t * t;
        float u = 1f - t;
        return end - change * 2f * u * u;
    }
}
