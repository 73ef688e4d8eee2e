using UnityEngine;

/// <summary>
/// GummyHand tutorial step to lead players in the right direction. 
/// Displayed when the gummyHand is selected and finishes once it has been used
/// and the player has landed on the objective island.
/// </summary>
public class TutorialGummyHand : Tutorial
{
    //Check for gummyHand use
    bool gummyHandUsed;
    
    /// <summary>
    /// Offset applied to the focus point once it moves from the inventory slot to the objective
    /// island.
    /// </summary>
    [SerializeField] private Vector2 secondOffset;

    protected override void Activate()
    {
        base.Activate();
        HUD.Instance.EnableInventory();
        HUD.Instance.ShowInventory();
        
        // Grants one hook so the player has something to select; inventory is shown first so the
        // slot exists to focus on.
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Quantity++;
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Power.OnActivated += OnHookSelected;
        
        MainCharacter.Instance.OnRewindCompleted += OnRewind;
    }

    void OnDestroy()
    {
        // Unsubscribing here as well covers the step being destroyed before the objective island
        // is landed on.
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Power.OnActivated -= OnHookSelected;
        MainCharacter.Instance.OnRewindCompleted -= OnRewind;
    }

    protected override void OnTutorialShown()
    {
        //Point to GummyHand in Inventory and shown as active/selected
        SetFocusPoint2D((RectTransform)HUD.Instance.GetInventoryItem(EItem.HOOK).transform);
        SetFocusPointAnchor(new Vector4(1, 0, 1, 0));
        SetFocusPointOffset(Vector2.zero);
    }

    protected override void OnActiveUpdate() 
    {
        //Jumping is blocked while this tutorial is active
        CharacterInput.Instance.BlockJumpInput(true);
    }

    //when gummyhand is selected, objective target point displays.
    void OnHookSelected(object sender) 
    {
        // Looks up the hook only after activation, since it is subscribed to here rather than in
        // Activate.
        Hook hook = FindObjectOfType<Hook>();
        hook.OnTargetSelected += OnTargetSelected;

        SetFocusPoint(GetObjectiveIsland().transform);
        SetFocusPointAnchor(new Vector4(0.5f, 0.5f, 0.5f, 0.5f));
        SetFocusPointOffset(secondOffset);
    }

    //check for GummyHand use and displays finished tutorial 
    void OnTargetSelected() 
    {
        gummyHandUsed = true;
        // Counts as started only once a hook target is picked, not when the hook is merely
        // selected.
        OnActionStarted();
    }

    //Returns GummyHand when Rewind is selected.
    void OnRewind() 
    {
        // Adds one hook back after each rewind so the player can try again.
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Quantity++;
        HUD.Instance.ShowInventory();
    }

    protected override void OnObjectiveIslandLanded(){
        if (gummyHandUsed) {
            // Jumping stays blocked every update while active, so it is released only on success.
            CharacterInput.Instance.BlockJumpInput(false);
            MainCharacter.Instance.OnRewindCompleted -= OnRewind;
            Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Power.OnActivated -= OnHookSelected;
            OnActionFinished();
        } else {
            // Landing without the hook: staying on the same island reshows the step, any other
            // island kills the character with a rewind.
            if(IsSameIsland(MainCharacter.Instance.CurrentIsland))
                ShowCurrentTutorial();
            else {
                MainCharacter.Instance.RewindOnLanding = true;
                MainCharacter.Instance.Die(true);
            }
        }
    }
}
