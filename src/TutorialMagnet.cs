using UnityEngine;

/// <summary>
/// Magnet tutorial step to lead players in the right direction. 
/// Displayed when the magnet is selected and finishes once it has been used
/// and the player has landed on the objective island.
/// </summary>
public class TutorialMagnet : Tutorial
{
    /// <summary>
    /// Objective switched to this island once the magnet is used, replacing the one set in the
    /// inspector.
    /// </summary>
    [SerializeField] private SpawnerIsland objectiveIslandOnMagnetSelected;

    //Check for magnet use
    bool magnetUsed;

    protected override void Activate()
    {
        base.Activate();
        HUD.Instance.EnableInventory();
        HUD.Instance.ShowInventory();

        //Subscribing OnMagnetSelected if Magnet is selected
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Quantity++;
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Power.OnActivated += OnMagnetSelected;
        
        MainCharacter.Instance.OnRewindCompleted += OnRewind;
    }

    void OnDestroy()
    {
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Power.OnActivated -= OnMagnetSelected;
        MainCharacter.Instance.OnRewindCompleted -= OnRewind;
    }

    protected override void OnTutorialShown()
    {
        //Point to the inventory item and shown as active/selected
        SetFocusPoint2D((RectTransform)HUD.Instance.GetInventoryItem(EItem.MAGNET).transform);
        SetFocusPointAnchor(new Vector4(1, 0, 1, 0));
        SetFocusPointOffset(Vector2.zero);
    }

    //when magnet is selected, 
    //this also point over to the island that is the initial objective island which you will be able to reach through 2 magnets
    void OnMagnetSelected(object sender) 
    {
        magnetUsed = true;
        SetObjectiveIsland(objectiveIslandOnMagnetSelected);
        // Centres the focus anchor on the new objective; the offset is left as set when shown.
        SetFocusPointAnchor(new Vector4(0.5f, 0.5f, 0.5f, 0.5f));
        OnActionStarted();
    }

    //Returns Magnet when Rewind is selected.
    void OnRewind() 
    {
        // Set to exactly one rather than incremented, so repeated rewinds never stack magnets.
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Quantity = 1;
        HUD.Instance.ShowInventory();
    }

    protected override void OnObjectiveIslandLanded()
    {
        // Magnet use is recorded on selection, so landing after selecting it is enough to finish.
        if (magnetUsed) {
            MainCharacter.Instance.OnRewindCompleted -= OnRewind;
            Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Power.OnActivated -= OnMagnetSelected;
            OnActionFinished();
        } else {
            // Landing without the magnet: same island reshows the step, any other island kills the
            // character with a rewind.
            if (IsSameIsland(MainCharacter.Instance.CurrentIsland))
                ShowCurrentTutorial();
            else {
                MainCharacter.Instance.RewindOnLanding = true;
                MainCharacter.Instance.Die(true);
            }
        }
    }
}
