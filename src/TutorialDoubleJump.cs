/// <summary>
/// A tutorial step that teaches the jetpack double jump. Activation adds one jetpack charge on top
/// of the base class emptying the inventory. Using the jetpack hides the hint, and each completed
/// rewind resets the charge to exactly one so the player can retry. Landing on the objective island
/// unhooks both handlers and completes the step.
/// </summary>
public class TutorialDoubleJump : Tutorial
{

    protected override void Activate()
    {
        base.Activate();

        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity += 1;
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Power.OnActivated += OnDoubleJump;
        MainCharacter.Instance.OnRewindCompleted += OnRewind;
    }

    private void OnDestroy()
    {
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Power.OnActivated -= OnDoubleJump;
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnRewindCompleted -= OnRewind;
        }
    }

    void OnDoubleJump(object sender)
    {
        OnActionStarted();
    }

    void OnRewind()
    {
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity = 1;
    }

    protected override void OnObjectiveIslandLanded()
    {
        MainCharacter.Instance.OnRewindCompleted -= OnRewind;
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Power.OnActivated -= OnDoubleJump;
        OnActionFinished();
    }
}
