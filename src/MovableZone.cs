/*
 * Lets the player drag the parent object along one axis inside the box of a MovableZoneDelimiter
 * while the left mouse button is held. OnMouseDown starts control, sets the static IsInUse flag
 * and blocks jump input; each FixedUpdate then either steps the parent toward the mouse or, once
 * the button is up, clears all three. The parent moves at a fixed speed rather than to the mouse
 * position and stops at the box edge.
 */
using UnityEngine;

public class MovableZone : MonoBehaviour
{
    bool controlling;
    
    [SerializeField]
    MovableZoneDelimiter zone;
    /// <summary>
    /// The box bounds are computed from this collider's transform position, center and size.
    /// </summary>
    BoxCollider zoneCollider;

    [SerializeField]
    bool lockX, lockY;

    public float speed = 12f;

    public float MOUSE_THRESHOLD = 0.25f;

    public static bool IsInUse
    {
        get { return isInUse; }
    }

    /// <summary>
    /// Static, so it is shared by every MovableZone and cleared by whichever one sees a release.
    /// </summary>
    static bool isInUse = false;

    void Start()
    {
        zoneCollider = zone.GetComponent<BoxCollider>();
    }

    void FixedUpdate()
    {
        if (controlling)
        {
            if (Input.GetMouseButton(0))
            {
                Move();
            }
            else
            {
                // A release in a frame with no fixed step is seen at the next step.
                isInUse = false;
                controlling = false;
                CharacterInput.Instance.BlockJumpInput(false);
            }
        }
    }

    public void OnMouseDown()
    {
        controlling = true;
        isInUse = true;
        CharacterInput.Instance.BlockJumpInput(true);
    }

    void Move()
    {
        // Using the camera-to-parent depth puts the mouse point in the parent's plane.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(transform.parent.position.z - Camera.main.transform.position.z)));
        Vector3 newPos = transform.parent.position;

        float min, max;

        // lockX moves along y when the mouse is at least MOUSE_THRESHOLD away vertically;
        // otherwise control falls to the lockY test, which moves along x.
        if (lockX && Mathf.Abs(mousePos.y - transform.parent.position.y) >= MOUSE_THRESHOLD)
        {
            if (mousePos.y > transform.parent.position.y)
            {
                min = transform.parent.position.y;
                max = zoneCollider.transform.position.y + zoneCollider.center.y + zoneCollider.size.y / 2f;

                // The step is speed times the fixed step, e.g. 12 times 0.02 gives 0.24; min is
                // the current position, so this branch can only move up, capped at the box's top
                // edge.
                newPos.y = Mathf.Clamp(newPos.y + speed * Time.fixedDeltaTime, min, max);
            }
            else
            {
                // The box's bottom edge is the floor; max is the current position, so this branch
                // can only move down.
                min = zoneCollider.transform.position.y + zoneCollider.center.y - zoneCollider.size.y / 2f;
                max = transform.parent.position.y;

                newPos.y = Mathf.Clamp(newPos.y - speed * Time.fixedDeltaTime, min, max);
            }
        }
        else if (lockY)
        {
            if (Mathf.Abs(mousePos.x - transform.parent.position.x) >= MOUSE_THRESHOLD)
            {
                if (mousePos.x > transform.parent.position.x)
                {
                    min = transform.parent.position.x;
                    // The box's right edge caps rightward moves.
                    max = zoneCollider.transform.position.x + zoneCollider.center.x + zoneCollider.size.x / 2f;

                    newPos.x = Mathf.Clamp(newPos.x + speed * Time.fixedDeltaTime, min, max);
                }
                else
                {
                    // The box's left edge floors leftward moves.
                    min = zoneCollider.transform.position.x + zoneCollider.center.x - zoneCollider.size.x / 2f;
                    max = transform.parent.position.x;

                    newPos.x = Mathf.Clamp(newPos.x - speed * Time.fixedDeltaTime, min, max);
                }
            }
        }

        transform.parent.position = newPos;
    }
}
