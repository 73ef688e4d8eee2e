using UnityEngine;

/// <summary>
/// Base of the game's singleton managers. Each manager derives from Manager of its own type, so
/// its inherited static Instance gives the live manager of that type.
/// </summary>
public abstract class Manager<T> : MonoBehaviour where T : Manager<T>
{
    private static T instance;

    /// <summary>
    /// The live manager, found the first time it is asked for; null until that manager is alive.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
