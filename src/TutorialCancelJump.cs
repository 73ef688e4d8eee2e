/*
 * A tutorial step that is passed by pressing on the character and releasing without jumping,
 * nbTimeToCancel times. A jump hides the hint and turns off rewind-on-landing, so the player lands
 * where they aimed. The next landing-done then either re-shows the hint if the character is back
 * on this step's island, or turns rewind and the watch back on. Each completed rewind clears the
 * press and jump flags, so a press cut short by a jump never counts.
 */
using UnityEngine;

public class TutorialCancelJump : Tutorial
{
    [SerializeField]
    private int nbTimeToCancel = 1;

    private bool hasJumped = false;
    private bool hasClicked = false;
    private int nbTimesCanceled = 0;

    protected override void Activate()
    {
        base.Activate();

        MainCharacter.Instance.OnJumping += OnJump;
        MainCharacter.Instance.OnRewindCompleted += OnRewind;
    }

    void OnJump()
    {
        hasJumped = true;
        // Removing before adding keeps repeated jumps from stacking the landing handler.
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        MainCharacter.Instance.OnLandingDone += OnLandingOnAnyIsland;

        // Disable rewind on landing so player stays on the 'wrong' island while they try to cancel their jump from there
        MainCharacter.Instance.RewindOnLanding = false;

        OnActionStarted();
    }

    private void OnDestroy()
    {
        // Unhooks all three handlers from the character; removing one that is not attached has no
        // effect.
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        MainCharacter.Instance.OnJumping -= OnJump;
        MainCharacter.Instance.OnRewindCompleted -= OnRewind;
    }

    void OnRewind()
    {
        hasJumped = false;
        hasClicked = false;
    }

    void OnLandingOnAnyIsland()
    {
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        if (IsSameIsland(MainCharacter.Instance.CurrentIsland))
        {
            // Rewound on first island, we're back at the start
            ShowCurrentTutorial();
        }
        else
        {
            // The player is not back on the first island which means they're staying on the wrong island, we'll need to rewind
            MainCharacter.Instance.RewindOnLanding = true;
            MainCharacter.Instance.UsingWatch = true;
        }
    }

    protected override void OnActiveUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit lHit;
            Ray lRay = CameraManager.Instance.mainCamera.ScreenPointToRay(Input.mousePosition);
            // The 3D raycast reaches at most 20 units and only hits colliders on the character
            // input layer, so presses elsewhere on screen do not count.
            hasClicked = Physics.Raycast(lRay, out lHit, 20.0f, 1 << LayerMask.NameToLayer(GameManager.CHARACTER_INPUT_LAYER));

            if (hasClicked)
            {
                OnActionStarted();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release counts as a cancel only if the press hit the character and no jump fired
            // before release. Example with nbTimeToCancel of 2: two such press-and-release cycles
            // finish the step.
            if (!hasJumped && hasClicked)
            {
                hasJumped = false;
                hasClicked = false;
                nbTimesCanceled++;

                if (nbTimesCanceled >= nbTimeToCancel)
                {
                    // All handlers are unhooked and rewind-on-landing is cleared before
                    // OnActionFinished, which may activate the next step at once.
                    MainCharacter.Instance.OnJumping -= OnJump;
                    MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
                    MainCharacter.Instance.OnRewindCompleted -= OnRewind;
                    MainCharacter.Instance.RewindOnLanding = false;

                    OnActionFinished();
                }
            }
        }
    }
}
