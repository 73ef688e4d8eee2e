using UnityEngine;

/// <summary>
/// Watches the screen rect and raises OnOrientationChange when the device orientation changes.
/// </summary>
public class OnRectEvent : MonoBehaviour
{
    /// <summary>
    /// The live instance; null until one is alive.
    /// </summary>
    public static OnRectEvent Instance { get; private set; }

    public event GenericEventHandler OnOrientationChange;
}
