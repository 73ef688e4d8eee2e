using UnityEngine;

/// <summary>
/// Reports mouse or touch input over its collider as events.
/// </summary>
public class MouseInputEvent : MonoBehaviour
{
    /// <summary>
    /// Raised while the pointer is over the collider.
    /// </summary>
    public event GenericEventHandler OnOver;
}
