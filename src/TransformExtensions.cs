using UnityEngine;

/// <summary>
/// Extension methods on Transform that put one local component back to its identity value.
/// </summary>
public static class TransformExtensions
{
    public static void ResetLocalPosition(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
    }

    public static void ResetLocalRotation(this Transform transform)
    {
        transform.localRotation = Quaternion.identity;
    }

    public static void ResetLocalScale(this Transform transform)
    {
        transform.localScale = Vector3.one;
    }
}
