using UnityEngine;

/// <summary>
/// One item button of the HUD's inventory: it shows the item's stock and whether its power can be
/// used; a tap uses the power, or cancels it while it can be cancelled. Each use the power confirms
/// takes one from the stock, which is saved once the tutorial is complete.
/// </summary>
public class InventoryItemDisplay : ItemDisplay
{
    protected override void Initialize()
    {
        // The slot is known by its item's type.
        name = item.ItemType.ToString();
        quantityDisplay.Item = item;
        item.Power.Initialize();
        item.OnAvailabilityChanged += Refresh;
        item.Power.OnAvailabilityChanged += Refresh;
        item.Power.OnItemUsageConfirmed += OnItemUsageConfirmed;
        LevelGenerator.OnGenerationFinished += OnNewLevel;
        button.onClick.AddListener(OnTap);
        Refresh();
    }

    /// <summary>
    /// The HUD outlives a level; the power follows the new level's character.
    /// </summary>
    private void OnNewLevel()
    {
        item.Power.Deinitialize();
        item.Power.Initialize();
        Refresh();
    }

    protected override void Deinitialize()
    {
        item.OnAvailabilityChanged -= Refresh;
        item.Power.OnAvailabilityChanged -= Refresh;
        item.Power.OnItemUsageConfirmed -= OnItemUsageConfirmed;
        LevelGenerator.OnGenerationFinished -= OnNewLevel;
        item.Power.Deinitialize();
    }

    private bool CanUse()
    {
        return item.Quantity > 0 && item.Power.IsAvailable && !item.Power.InUse;
    }

    private void OnTap()
    {
        if (item.Power.InUse)
        {
            item.Power.Cancel();
        }
        else if (CanUse())
        {
            item.Power.Activate();
        }
    }

    private void OnItemUsageConfirmed()
    {
        item.Quantity--;
        // The tutorial hands out its own items; the first win brings back the saved stock.
        if (MainCharacter.Instance.IsTutorialComplete)
        {
            Manager<InventoryManager>.Instance.SaveItems();
        }
    }

    private void Refresh()
    {
        button.Interactable = item.Power.InUse ? item.Power.IsCancelable : CanUse();
    }
}
