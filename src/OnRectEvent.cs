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

    private bool portrait;

    void Awake()
    {
        Instance = this;
        portrait = Screen.height >= Screen.width;
    }

    void Update()
    {
        if (portrait != Screen.height >= Screen.width)
        {
            portrait = !portrait;
            if (OnOrientationChange != null)
            {
                OnOrientationChange();
            }
        }
    }
}
