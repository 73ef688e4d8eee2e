/*
 * Base for a UI element bound to one Item, with quantity display, icon and button fields.
 * Subclasses supply Initialize and Deinitialize, and Awake, the Item setter and OnDestroy pair
 * them so each Initialize is followed by at most one Deinitialize.
 */
using UnityEngine;
using UnityEngine.UI;

using Inspector;

using UI;

public abstract class ItemDisplay : MonoBehaviour
{
    [SerializeField, Restrict("GetAllItems"), Expandable(false), Inspect] protected Item item;
    [SerializeField, Inspect] protected ItemQuantityDisplay quantityDisplay;
    [SerializeField, Inspect] protected RawImage icon;
    [Inspect, SerializeField] protected UButton button;

    private bool hasBeenInitialized = false;

    public Item Item
    {
        get { return item; }
        set
        {
            // The previous item's binding is torn down before the swap, so assigning null leaves
            // the element deinitialized and without an item.
            if (hasBeenInitialized)
            {
                Deinitialize();
                hasBeenInitialized = false;
            }

            item = value;
            if (item != null)
            {
                Initialize();
                hasBeenInitialized = true;
            }
        }
    }

    /// <summary>
    /// Supplies the list of items that the inspector's Restrict attribute offers for the item
    /// field.
    /// </summary>
    private System.Collections.IList GetAllItems()
    {
        return InventoryManager.AllItems;
    }

    void Awake()
    {
        if (item != null)
        {
            // The quantity display receives the item here in Awake; the Item setter leaves it
            // untouched.
            if (quantityDisplay != null)
            {
                quantityDisplay.Item = Item;
            }
            Initialize();
            hasBeenInitialized = true;
        }
    }

    void OnDestroy()
    {
        if (hasBeenInitialized)
        {
            Deinitialize();
        }
    }

    protected abstract void Initialize();
    protected abstract void Deinitialize();
}
