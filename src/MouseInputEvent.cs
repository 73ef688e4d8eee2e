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

    private const int IGNORE_RAYCAST_LAYER = 2;

    private Collider inputCollider;

    void Awake()
    {
        inputCollider = GetComponent<Collider>();
    }

    /// <summary>
    /// The pointer is over the collider when it is the nearest one on the camera's ray through the
    /// pointer, as for the engine's mouse messages.
    /// </summary>
    void Update()
    {
        if (OnOver == null || inputCollider == null || Camera.main == null)
        {
            return;
        }

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Camera.main.farClipPlane, ~(1 << IGNORE_RAYCAST_LAYER)) && hit.collider == inputCollider)
        {
            OnOver();
        }
    }
}
