using UnityEngine;

/// <summary>
/// Extension methods on Transform that put one local component back to its identity value.
/// </summary>
public static class TransformExtensions
{
    public static void ResetLocalPosition(this Transform transform)
    {
        throw new System.NotImplementedException();
    }

    public static void ResetLocalRotation(this Transform transform)
    {
        throw new System.NotImplementedException();
    }

    public static void ResetLocalScale(this Transform transform)
    {
        throw new System.NotImplementedException();
    }
}
