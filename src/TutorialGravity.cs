/// <summary>
/// A tutorial step that hides its hint whenever the character jumps and completes, after unhooking
/// the jump handler, upon landing on the objective island.
/// </summary>
public class TutorialGravity : Tutorial
{
    protected override void Activate()
    {
        base.Activate();
        MainCharacter.Instance.OnJumping += OnJump;
    }

    void OnJump()
    {
        OnActionStarted();
    }

    private void OnDestroy()
    {
        MainCharacter.Instance.OnJumping -= OnJump;
    }

    protected override void OnObjectiveIslandLanded()
    {
        MainCharacter.Instance.OnJumping -= OnJump;
        OnActionFinished();
    }
}
