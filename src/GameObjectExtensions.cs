using UnityEngine;

/// <summary>
/// Extension methods on GameObject.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// Whether the object is live and active in a loaded scene: false for a prefab or other asset, for
    /// an object switched off in the scene, and for a destroyed one.
    /// </summary>
    public static bool ActiveInScene(this GameObject gameObject)
    {
        return gameObject != null && gameObject.activeInHierarchy;
    }
}
