/*
 * Turns mouse or touch presses into a drag-to-jump gesture and a hold-for-slow-motion control for
 * the main character. Each frame, Update reads the press, hold and release. A press whose ray hits
 * the character input layer starts jump input: while the button is held, OnJumpInput aims and
 * scales the arrow, and on release it passes the drag direction and strength to the character's
 * Jump. A press while the character is jumping or bouncing starts slowdown input, which lowers the
 * time scale until release. Focus loss, app pause and orientation changes cancel a pending drag,
 * and the first two may also open the pause prompt.
 */
using UnityEngine;

public class CharacterInput : MonoBehaviour
{
    private static CharacterInput instance;
    /// <summary>
    /// Finds the scene's component lazily on first access; while none exists it returns null and
    /// searches again on the next access.
    /// </summary>
    public static CharacterInput Instance
    {
        // find the existing component in the scene if 'instance' is not set yet
        get
        {
            if (instance == null)
            {
                instance = (CharacterInput)FindObjectOfType(typeof(CharacterInput));
            }

            return instance;
        }
    }

    public SpriteRenderer trajectoryObject; // the display arrow
    public Transform arrow;                 // "arrow" - the trajectory arrow
    public Transform pointerDummy;          // a transform, used to store a screen coordinate position
    public Transform pointerObject;         // the display ball

    /// <summary>
    /// Set to true on every held frame that passes the prompt and death checks, even when the drag
    /// is still below inputThreshold.
    /// </summary>
    public bool isDragging;
    /// <summary>
    /// If this is true the player is not able to use the arrow
    /// </summary>
    private bool blockJumpInput = false;
    private bool jumpInput = false;
    private bool slowdownInput = false;

    private MainCharacter mainChar;
    /// <summary>
    /// Screen coordinates whose z is the camera-to-character depth, so ScreenToWorldPoint maps the
    /// press onto the character's plane.
    /// </summary>
    private Vector3 mouseDownPosition;

    [SerializeField]
    private float slowMotionTime = 0.25F;
    [SerializeField]
    private float slowMotionTransitTime = 0.05F;
    public float inputThreshold = 0.3f;

    private bool blockAllInput;
    /// <summary>
    /// Cleared at the end of every Update, so it can suppress a jump release only in the Update
    /// that follows a cancel.
    /// </summary>
    private bool ignoreNextJumpRelease;

    void Awake()
    {
        mainChar = MainCharacter.Instance;

        OnRectEvent.Instance.OnOrientationChange += OnOrientationChange;
    }

    void OnDestroy()
    {
        OnRectEvent.Instance.OnOrientationChange -= OnOrientationChange;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            CancelJumpInput();
            PauseIfPossible();
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            CancelJumpInput();
            PauseIfPossible();
        }
    }

    private void PauseIfPossible()
    {
        // Opens no new pause prompt when UI is already up or in transition, the character is
        // missing, rewinding or completely dead, or InJanice is set.
        if (UI.UIManager.PromptOnScreen || UI.UIManager.ModalOnScreen || UI.UIManager.Transitioning)
            return;

        if (MainCharacter.Instance == null || MainCharacter.Instance.IsRewinding)
            return;

        if (MainCharacter.Instance != null && MainCharacter.Instance.CompletelyDead)
            return;

        if (MainCharacter.Instance != null && MainCharacter.Instance.InJanice)
            return;

        // The game is paused before the prompt is shown.
        TimeManager.Pause = true;
        UI.UIManager.ShowView<PauseMenuPrompt>(UI.ViewLayers.Prompt);
    }

    void OnOrientationChange()
    {
        CancelJumpInput();
    }

    public void CancelJumpInput()
    {
        if (jumpInput)
        {
            isDragging = false;
            jumpInput = false;
            arrow.gameObject.SetActive(false);
            MainCharacter.Instance.ChangeAnimationTexture("Idle");
            ignoreNextJumpRelease = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pending jump and slowdown flags are kept while blocked and resume once
        // SetBlockAllInput(false) is called.
        if (blockAllInput)
            return;

        // Reapplied every frame while the character is dead or the level is ending, so a drag
        // started earlier is dropped.
        if(mainChar.Dead || mainChar.EndingLevel())
        {
            BlockJumpInput(true);
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // store the pressdown position -- this is the origin of the "slide" gesture
            // which will go on and trigger the jumping
            mouseDownPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(transform.position.z - Camera.main.transform.position.z));

            if (CanHandleJumping())
            {
                RaycastHit hit;

                var ray = CameraManager.Instance.mainCamera.ScreenPointToRay(Input.mousePosition);
                // A jump starts only if the ray hits a collider on the character input layer
                // within 20 units of the camera.
                if (Physics.Raycast(ray, out hit, 20f, 1 << LayerMask.NameToLayer(GameManager.CHARACTER_INPUT_LAYER)))
                {
                    jumpInput = true;
                    OnJumpInput(false);
                }
            }

            // Check the slowmotion
            if (CanHandleSlowdown())
            {
                slowdownInput = true;
                OnSlowdownInput(false);
            }
        }

        // While the button is held, slow motion is requested again each frame; release restores
        // normal speed.
        if (slowdownInput)
        {
            if (Input.GetMouseButton(0))
            {
                OnSlowdownInput(false);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                slowdownInput = false;
                OnSlowdownInput(true);
            }
        }

        if (jumpInput)
        {
            // OnJumpInput runs on every held frame, so the arrow follows the pointer until
            // release.
            if (Input.GetMouseButton(0))
            {
                OnJumpInput(false);
            }
            else if (Input.GetMouseButtonUp(0) && !ignoreNextJumpRelease)
            {
                jumpInput = false;
                OnJumpInput(true);
            }
        }

        ignoreNextJumpRelease = false;
    }

    public void BlockJumpInput(bool state)
    {
        blockJumpInput = state;
        if (blockJumpInput)
        {
            // Blocking drops any pending jump and hides the arrow; unblocking only clears the
            // flag.
            jumpInput = false;
            arrow.gameObject.SetActive(false);
        }
    }

    private bool CanHandleJumping()
    {
        // && binds tighter than ||, so this reads ((not jumping and not bouncing) or using jet
        // pack) and not blocked; a jet-pack character can start a drag in mid-air.
        return ((!mainChar.Jumping && !mainChar.Bouncing || mainChar.UsingJetPack) && !blockJumpInput);
    }

    private bool CanHandleSlowdown()
    {
        return (mainChar.Jumping || mainChar.Bouncing) &&
        !mainChar.Dead && !mainChar.IsRewinding;
    }

    public void DisableSlowMotion()
    {
        // Returns the time scale to 1 over slowMotionTransitTime.
        TimeManager.SetTarget(1f, slowMotionTransitTime);
    }

    public void EnableSlowMotion()
    {
        TimeManager.SetTarget(slowMotionTime, slowMotionTransitTime);
    }

    /// <summary>
    /// Called when any on-screen input was detected
    /// </summary>
    /// <param name="mouseReleased"></param>
    private void OnSlowdownInput(bool mouseReleased)
    {
        if (!CanHandleSlowdown())
            return;
       
        if (UI.UIManager.PromptOnScreen)
        {
            return;
        }

        if (mainChar.Dead)
        {
            return;
        }

        if (mouseReleased)
        {
            DisableSlowMotion();
        }
        else
        {
            EnableSlowMotion();
        }
    }

    /// <summary>
    /// Called when any on-screen input was detected
    /// </summary>
    /// <param name="mouseReleased"></param>
    private void OnJumpInput(bool mouseReleased)
    {
        // Cleared first so Charging stays false on every early return; it is set again only while
        // a drag past the threshold is held.
        MainCharacter.Instance.Charging = false;

        if (!CanHandleJumping())
        {
            return;
        }

        if (UI.UIManager.PromptOnScreen)
        {
            arrow.gameObject.SetActive(false);
            return;
        }
        if (mainChar.Dead)
        {
            return;
        }
        isDragging = !mouseReleased;

        // calculate slope of line going from the mouse down position to the 
        // world-converted screen position of the mouse position
        Vector3 dragVector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(transform.position.z - Camera.main.transform.position.z))) - Camera.main.ScreenToWorldPoint(mouseDownPosition);

        // A drag under inputThreshold counts as no aim: a release here does not jump and does not
        // set blockJumpInput.
        if (dragVector.magnitude < inputThreshold)
        {
            arrow.gameObject.SetActive(false);
            MainCharacter.Instance.ChangeAnimationTexture("Idle");
        }
        else
        {
            arrow.up = new Vector3(dragVector.x, dragVector.y, 0);
            // Half the drag length, capped at 4; a drag of 3 units gives 1.5, and a drag of 10
            // gives 4.
            float dragMagnitude = Mathf.Clamp(dragVector.magnitude * 0.5f, -4, 4);
            // set arrow lenght by scaling object, using normalized magnitude of input

            trajectoryObject.transform.localScale = new Vector3(1, dragMagnitude, 1);
            // position the display ball at the dummy's position
            pointerObject.transform.position = pointerDummy.transform.position;

            // The ratio runs from 0 to 1; a dragMagnitude of 2 gives 0.5, which blends to about
            // (252, 155.5, 196.5) before scaling to 0–1 channels.
            Vector3 rgb = GetColorFromRatio(dragMagnitude/4);
            Color c = new Color(rgb.x / 255, rgb.y / 255, rgb.z / 255);
            foreach (SpriteRenderer sp in arrow.GetComponentsInChildren<SpriteRenderer>())
            {
                sp.color = c;
            }

            // The arrow sits on the character's position, flattened to z = 0.
            Vector3 pos = transform.position;
            pos.z = 0;
            arrow.position = pos;

            if (mouseReleased)
            {
                // disable the arrow
                arrow.gameObject.SetActive(false);

                // block additional input until character has stopped moving
                blockJumpInput = true;

                // tell character to jump
                mainChar.Jump(dragVector.normalized, dragVector.magnitude / 4 * 1.5f);
            }
            else
            {
                MainCharacter.Instance.StopWalkAction();
                MainCharacter.Instance.Charging = true;
                MainCharacter.Instance.ChangeAnimationTexture("Charging");
                // show arrow
                arrow.gameObject.SetActive(true);
            }
        }
    }

    Vector3 GetColorFromRatio(float ratio)
    {
        Vector3 a = new Vector3(249f, 255f, 234f);
        Vector3 b = new Vector3(255f, 56f, 159f);

        // Vector3.Lerp clamps the ratio to [0, 1], so larger ratios stay at colour b.
        return Vector3.Lerp(a, b, ratio);
    }

    public void SetBlockAllInput(bool value)
    {
        blockAllInput = value;
    }
}
