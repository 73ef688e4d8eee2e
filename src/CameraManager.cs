/*
 * Positions the main camera each frame: it follows a target transform at distanceFromTarget along
 * negative z, adds a smoothed offset from mouse dragging and zoom, and eases between targets when
 * a transition is started. SetNextTarget stores a target and speed that take effect only when
 * TransitionToNextTarget is called. While the character is dead or ending a level and not
 * rewinding, Update returns early so the camera holds still, then starts a transition on its
 * current target once play resumes.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager instance;
    public static CameraManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(CameraManager)) as CameraManager;
            }
            return instance;
        }
    }

    public Camera mainCamera;
    public Camera backgroundCamera;
    public Camera foregroundCamera;

    public float distanceFromTarget = 10f;
    public float mouseOffsetX = 20f;
    public float mouseOffsetYup = 10f;
    public float mouseOffsetYdown;
    private bool forceZoomOut;

    private float defaultOffsetX;
    private float defaultOffsetYup;
    private float defaultOffsetYdown;

    private Transform targetTransform;
    private Vector3 cachedPosition;

    public float mouseSpeed = 4f;
    private Vector3 currentMouseMove;

    private float mouseXInput;
    private float mouseYInput;
    private float mouseZInput;

    bool changingPosition;
    Vector3 onChangePosition;
    float moveTime;
    // A module's default speed, until a transition sets its own: a death before any transition
    // eases back at it instead of freezing.
    float transitionSpeed = 1f;
    bool tweenDead;

    Transform nextTarget;
    float nextSpeed;

    public bool BlockDrag;

    Vector3 mouseDragStartPosition;

    void Awake()
    {
        // Follows the main character until a transition changes the target.
        targetTransform = MainCharacter.Instance.transform;
        cachedPosition = Vector3.zero;

        // Kept so restoreMouseOffsets can undo setMouseOffsets.
        defaultOffsetX = mouseOffsetX;
        defaultOffsetYdown = mouseOffsetYdown;
        defaultOffsetYup = mouseOffsetYup;
    }

    public void restoreMouseOffsets()
    {
        mouseOffsetX = defaultOffsetX;
        mouseOffsetYdown = defaultOffsetYdown;
        mouseOffsetYup = defaultOffsetYup;
    }

    public void setMouseOffsets(float aMouseOffsetX, float aMouseOffsetYup, float aMouseOffsetYdown)
    {
        mouseOffsetX = aMouseOffsetX;
        mouseOffsetYup = aMouseOffsetYup;
        mouseOffsetYdown = aMouseOffsetYdown;
    }

    public void SetNextTarget(Transform target, float speed)
    {
        nextTarget = target;
        nextSpeed = speed;
    }

    /// <summary>
    /// Keeps the speed of the current transition.
    /// </summary>
    public void SetNextTarget(Transform target)
    {
        SetNextTarget(target, transitionSpeed);
    }

    public void TransitionToNextTarget()
    {
        if (nextTarget == null)
        {
            return;
        }

        transitionSpeed = nextSpeed;
        // The start point is the old target's position at this moment, while the end tracks the
        // new target every frame.
        onChangePosition = targetTransform.position;
        moveTime = 0f;
        targetTransform = nextTarget;
        changingPosition = true;
    }

    void Update()
    {
        if (MainCharacter.Instance.Dead || MainCharacter.Instance.EndingLevel())
        {
            if (MainCharacter.Instance.IsRewinding == false)
            {
                tweenDead = MainCharacter.Instance.Dead || MainCharacter.Instance.EndingLevel();
                return;
            }
        }

        if (tweenDead)
        {
            tweenDead = false;
            SetNextTarget(targetTransform, transitionSpeed);
            TransitionToNextTarget();
        }

        if (changingPosition)
        {
            cachedPosition.x = TweenFunctions.easeInOutQuad(onChangePosition.x, targetTransform.position.x, moveTime);
            cachedPosition.y = TweenFunctions.easeInOutQuad(onChangePosition.y, targetTransform.position.y, moveTime);
            cachedPosition.z = TweenFunctions.easeInOutQuad(onChangePosition.z - distanceFromTarget, targetTransform.position.z - distanceFromTarget, moveTime);
            // moveTime goes from 0 to 1, so a transition lasts 1/transitionSpeed seconds; at speed
            // 2 it ends after 0.5 s.
            moveTime = Mathf.Clamp(moveTime + Time.deltaTime * transitionSpeed, 0f, 1f);
            if (moveTime == 1f)
            {
                changingPosition = false;
            }
        }
        else
        {
            cachedPosition.x = targetTransform.position.x;
            cachedPosition.y = targetTransform.position.y;
            cachedPosition.z = targetTransform.position.z - distanceFromTarget;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The press point is kept and the drag delta below is measured from it, not from the
            // last frame, so holding the mouse still after dragging keeps shifting the input until
            // it reaches the screen clamp.
            mouseDragStartPosition = Input.mousePosition;
        }
        else if (!BlockDrag && Input.GetMouseButton(0)
                && CharacterInput.Instance.isDragging == false
                && MovableZone.IsInUse == false
                && RotableZone.IsInUse == false
                && Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Power.InUse == false)
        {
            Vector3 deltaMouse = Input.mousePosition - mouseDragStartPosition;
            mouseXInput -= deltaMouse.x * 0.5f;
            mouseYInput -= deltaMouse.y * 0.5f;
            mouseXInput = Mathf.Clamp(mouseXInput, 0f, Screen.width);
            mouseYInput = Mathf.Clamp(mouseYInput, 0f, Screen.height);
            // Dragging also pulls the camera back by the drag distance: 400 pixels at zoomSlowness
            // 200 gives -2 on z.
            mouseZInput = -deltaMouse.magnitude / zoomSlowness;
        }
        else
        {
            // With no drag the input returns to the screen centre, which gives no x or y offset,
            // and z takes the zoom set by SetZoomOut.
            mouseXInput = Screen.width / 2;
            mouseYInput = Screen.height / 2;
            mouseZInput = zoom;
        }

        // Maps the input to at most a quarter of mouseOffsetX each side: on an 800-pixel screen
        // with input 0 and offset 20, (0-400)*20/800/2 = -5.
        Vector3 currentMouse = Vector3.right * (mouseXInput - Screen.width / 2) * mouseOffsetX / Screen.width / 2f;

        // Up and down use separate scales, so the camera can pan further one way than the other.
        if (mouseYInput > Screen.height / 2)
        {
            currentMouse += Vector3.up * (mouseYInput - Screen.height / 2) * mouseOffsetYup / Screen.height / 2f;
        }
        else
        {
            currentMouse += Vector3.up * (mouseYInput - Screen.height / 2) * mouseOffsetYdown / Screen.height / 2f;
        }

        currentMouse.z = mouseZInput;
        // Eases the applied offset towards the new one at mouseSpeed instead of jumping.
        currentMouseMove = iTween.Vector3Update(currentMouseMove, currentMouse, mouseSpeed);

        mainCamera.transform.position = cachedPosition + currentMouseMove;
    }

    public void ForceSetOnTarget()
    {
        targetTransform = MainCharacter.Instance.transform;
        restoreMouseOffsets();
        // Puts the camera exactly on the target without distance or offset; the next Update
        // recomputes both.
        mainCamera.transform.position = targetTransform.position;
    }

    [SerializeField]
    float zoomSlowness = 200f;
    float zoom = 0;

    public void SetZoomOut(float zoom)
    {
        // Stored negated so a positive zoom-out amount moves the camera back along z.
        this.zoom = -zoom;
    }

    public Vector3 ConvertGameToBackground(Vector3 position)
    {
        // Projects a world point through the main camera to screen space and back out through the
        // background camera at the same screen depth.
        return backgroundCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
    }

    public Vector3 ConvertGameToForeground(Vector3 position)
    {
        return foregroundCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
    }
}
