/*
 * Lets the player rotate this object's parent by dragging. A press on its collider starts control
 * and blocks jumping; while the button is held, the parent's up axis turns to point from the
 * mouse's world position toward the parent; release ends control. The static IsInUse flag is
 * shared by all instances. Separately, once the enclosing SpawnerIsland has spawned its Island,
 * landing on that island moves the camera to it.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 0649

public class RotableZone : MonoBehaviour
{
    bool controlling;
    Island island;

    /// <summary>
    /// Static, so it reflects whichever zone was pressed last across all instances.
    /// </summary>
    private static bool isInUse = false;
    public static bool IsInUse
    {
        get
        {
            return isInUse;
        }
    }

    private void Start()
    {
        StartCoroutine(DelayedStart());
    }

    IEnumerator DelayedStart()
    {
        // Polls once per frame until a SpawnerIsland parent exists and its instance has an Island,
        // and subscribes to landings only after that.
        while (this.transform.GetComponentInParent<SpawnerIsland>() == null || this.transform.GetComponentInParent<SpawnerIsland>().instance.GetComponent<Island>() == null)
        {
            yield return null;
        }
        island = this.transform.GetComponentInParent<SpawnerIsland>().instance.GetComponent<Island>();
        MainCharacter.Instance.OnLanding += OnIslandLanded;
    }

    private void OnDestroy()
    {
        // The guard skips the unsubscribe when the character is already gone.
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnLanding -= OnIslandLanded;
        }
    }

    private void OnIslandLanded(object sender)
    {
        // The sender is cast to Island, and landings on any other island are ignored.
        Island target = (Island) sender;

        if (target == island)
        {
            StartCoroutine(SetCameraTarget());
        }
    }

    IEnumerator SetCameraTarget()
    {
        // The camera is retargeted one frame after the landing.
        yield return null;
        CameraManager.Instance.SetNextTarget(island.transform);
        CameraManager.Instance.TransitionToNextTarget();
    }

    void Update()
    {
        if (controlling)
        {
            // GetMouseButton is false on the release frame, so that frame reaches the
            // GetMouseButtonUp branch.
            if (Input.GetMouseButton(0))
            {
                SetNewRotation();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isInUse = false;
                controlling = false;
                CharacterInput.Instance.BlockJumpInput(false);
            }
        }
    }

    /// <summary>
    /// Unity calls this when a press begins over this object's collider.
    /// </summary>
    public void OnMouseDown()
    {
        isInUse = true;
        controlling = true;
        CharacterInput.Instance.BlockJumpInput(true);
    }

    void SetNewRotation()
    {
        // The depth passed in is the parent's z distance from the camera, so the mouse point lands
        // in the parent's plane.
        Vector3 mousepos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(transform.parent.position.z - Camera.main.transform.position.z)));
        // The vector runs from the mouse toward the parent, so a cursor to the right of the parent
        // turns its up axis to the left.
        Vector3 dir = (transform.parent.position - mousepos).normalized;
        dir.z = 0;
        transform.parent.up = dir;
    }
}
