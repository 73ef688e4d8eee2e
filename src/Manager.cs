using UnityEngine;

/// <summary>
/// Base of the game's singleton managers. Each manager derives from Manager of its own type, so
/// its inherited static Instance gives the live manager of that type.
/// </summary>
public abstract class Manager<T> : MonoBehaviour where T : Manager<T>
{
    /// <summary>
    /// The live manager; null until that manager is alive.
    /// </summary>
    public static T Instance { get; protected set; }
}
