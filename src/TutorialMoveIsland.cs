/*
 * Finishes the step once the objective island has moved from where it sat at activation and the
 * player lands on it. Each active frame the camera holds zoomBeforeCompletion until the mouse is
 * released with the island moved, then switches once to the zoomOut of the SpawnerIsland on this
 * object.
 */
using UnityEngine;

public class TutorialMoveIsland : Tutorial
{
    // Vector3 initialized for checking when dragging the island has been completed.
    Vector3 initialPosition = Vector3.zero;

    SpawnerIsland spawnerIsland;

    bool completedDrag;

    [SerializeField] float zoomBeforeCompletion = 15;

    protected override void Activate()
    {
        base.Activate();
        initialPosition = GetObjectiveIsland().transform.position;
        spawnerIsland = this.transform.GetComponent<SpawnerIsland>();
    }

    protected override void OnActiveUpdate()
    {
        if (Input.GetMouseButtonDown(0))
            OnActionStarted();
        // completedDrag makes the switch one-shot: once set, neither branch runs, so the camera
        // keeps the island's zoom.
        if (!Input.GetMouseButton(0) && initialPosition != GetObjectiveIsland().transform.position && !completedDrag) {
            completedDrag = true;
            CameraManager.Instance.SetZoomOut(spawnerIsland.zoomOut);
        } else if (!completedDrag){
            CameraManager.Instance.SetZoomOut(zoomBeforeCompletion);
        }
    }

    void OnJump() {
    }

    protected override void OnObjectiveIslandLanded()
    {
        if (initialPosition != GetObjectiveIsland().transform.position)
            OnActionFinished();
        else
            CameraManager.Instance.SetZoomOut(zoomBeforeCompletion);
    }
}
