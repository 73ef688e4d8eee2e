using System;
using UnityEngine;

/// <summary>
/// Holds the managers: creates them from the prefabs under Resources/Universe/, keeps them across
/// scenes, and hosts coroutines that must outlive the object that starts them.
/// </summary>
public class Universe : MonoBehaviour
{
    /// <summary>
    /// The live universe; null until one is alive.
    /// </summary>
    public static Universe Instance { get; private set; }

    /// <summary>
    /// Loads the manager of the given type from its prefab when it is needed before the universe
    /// has created it.
    /// </summary>
    public static void EditorLoad(Type managerType)
    {
        throw new System.NotImplementedException();
    }
}
