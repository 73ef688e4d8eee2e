using UnityEngine;

/// <summary>
/// Extension methods on GameObject.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// Whether the object belongs to a loaded scene, as opposed to a prefab or other asset.
    /// </summary>
    public static bool ActiveInScene(this GameObject gameObject)
    {
        throw new System.NotImplementedException();
    }
}
