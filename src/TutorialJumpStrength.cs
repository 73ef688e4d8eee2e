/// <summary>
/// Jump strength tutorial step to lead players in the right direction. 
/// Starts when the character has jumped and finishes once the player has landed on the objective island
/// with a jump below the maximum velocity.
/// </summary>
public class TutorialJumpStrength : Tutorial
{
    /// <summary>
    /// Margin below maxVelocity that counts as a deliberately weaker jump; with maxVelocity 10,
    /// landing speed must be under 9.9.
    /// </summary>
    const float velocityLimit = 0.1f;
    bool tutorialDone;

    protected override void Activate()
    {
        base.Activate();
        MainCharacter.Instance.OnJumping += OnJump;
        MainCharacter.Instance.OnRewind += OnRewind;
    }

    void OnJump()
    {
        //OnLandingDone instead of OnLanded, second way of checking if player has landed on an island
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        // Removing first keeps one subscription even if OnJump fires again before landing.
        MainCharacter.Instance.OnLandingDone += OnLandingOnAnyIsland;
        // Every jump in this step rewinds on landing unless the landing handler clears it.
        MainCharacter.Instance.RewindOnLanding = true;
        OnActionStarted();
    }

    void OnDestroy()
    {
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        MainCharacter.Instance.OnJumping -= OnJump;
        MainCharacter.Instance.OnRewind -= OnRewind;
    }

    void OnLandingOnAnyIsland()
    {
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
        // Cleared before checking so a successful landing stays in place; failure branches set it
        // again where needed.
        MainCharacter.Instance.RewindOnLanding = false;
        if (MainCharacter.Instance.GetVelocity() < MainCharacter.Instance.maxVelocity - velocityLimit && IsObjectiveIsland(MainCharacter.Instance.CurrentIsland))
        {
            MainCharacter.Instance.OnJumping -= OnJump;
            OnActionFinished();
        }
        else
        {
            if (IsSameIsland(MainCharacter.Instance.CurrentIsland))
                ShowCurrentTutorial();
            else
            {
                MainCharacter.Instance.RewindOnLanding = true;
                MainCharacter.Instance.Die(true);
            }
        }
    }

    void OnRewind()
    {
        // A rewind drops the pending landing check; the next jump re-adds it.
        MainCharacter.Instance.OnLandingDone -= OnLandingOnAnyIsland;
    }

    protected override void OnObjectiveIslandLanded()
    {

    }
}
