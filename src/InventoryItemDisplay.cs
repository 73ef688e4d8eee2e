using UnityEngine;

/// <summary>
/// One item button of the HUD's inventory.
/// </summary>
public class InventoryItemDisplay : MonoBehaviour
{
    public Item Item { get; set; }
}
