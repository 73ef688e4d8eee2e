using UnityEngine;

/// <summary>
/// Rotate Island tutorial step to lead players to their objective. 
/// Finishes once the player has rotated the objective island and landed on it.
/// </summary>
public class TutorialRotateIsland : Tutorial
{
    Vector3 initialRotation = Vector3.zero;

    protected override void Activate()
    {
        base.Activate();
        // Captured at activation; any change in euler angles counts as rotated.
        initialRotation = GetObjectiveIsland().transform.eulerAngles;
    }

    protected override void OnActiveUpdate()
    {
        if (Input.GetMouseButtonDown(0))
            OnActionStarted();
        
        if (Input.GetMouseButtonUp(0))
            CameraManager.Instance.SetZoomOut(0);
    }

    void OnJump() {
    }

    protected override void OnObjectiveIslandLanded()
    {
        // Landing without rotating leaves the step active and shows nothing.
        if (initialRotation != GetObjectiveIsland().transform.eulerAngles)
            OnActionFinished();
    }
}
