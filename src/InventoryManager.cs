using System;
using System.Linq;
using Collections = System.Collections.Generic;

public class InventoryManager : Manager<InventoryManager>
{
    [Serializable]
    class ItemSaveData
    {
        public int quantity = 0;
        public bool unlocked = false;

        public ItemSaveData() { }

        public ItemSaveData(int quantity, bool unlocked)
        {
            this.quantity = quantity;
            this.unlocked = unlocked;
        }
    }

    //  March 8, 2018: Make item instance creation uses a file stored in Resources.
    [UnityEngine.SerializeField]
    static string ITEMS_PATH = "Items/Definitions/";

    //  March 8, 2018: These items are a static version of all the items available in the game.
    //                  They are used to store their default values and to check which items are
    //                  available.
    static Item[] allItems = null;
    /// <summary>
    /// Loaded from Resources on first access and cached after that, so every caller shares the same
    /// Item instances, and Load changes these shared definitions.
    /// </summary>
    public static Item[] AllItems
    {
        get
        {
            if (allItems == null)
            {
                allItems = UnityEngine.Resources.LoadAll<Item>(ITEMS_PATH);
            }

            return allItems;
        }
    }

    public static event GenericEventHandler OnItemsLoaded = null;
    [UnityEngine.SerializeField] string SAVED_ITEMS_KEY = "SAVED_ITEMS";

    void Awake()
    {
        // Items are reloaded every time a profile is loaded, not just once.
        Preference.OnProfileLoaded += LoadItems;
    }

    public Item GetItem(EItem itemType)
    {
        // Returns null when no item has this type, and throws if two items share it.
        return AllItems.ToList().Where(x => x.ItemType == itemType).SingleOrDefault();
    }

    /// <summary>
    ///     Date: March 8 2018
    ///     This method loads items from saved data or set their values to their default values if the profile
    ///     does not have saved items. Profile is used since user item data do not have to be cleared when user
    ///     chooses a new profile.
    /// </summary>
	public void LoadItems()
    {
        var localItems = AllItems;

        //  If there is already saved data, apply it.
        if (Preference.ActiveProfile.HasKey(SAVED_ITEMS_KEY))
        {
            //  Fill a dictionary with local items for faster search.
            var localItemsDict = new Collections.Dictionary<string, Item>();
            // Keys are the ItemType names, the same form SaveItems writes. A duplicate ItemType
            // throws here.
            for (int i = 0; i < localItems.Length; i++)
                localItemsDict.Add(localItems[i].ItemType.ToString(), localItems[i]);

            var savedItems = Preference.ActiveProfile.GetValue<Collections.Dictionary<string, ItemSaveData>>(SAVED_ITEMS_KEY);
            // Returns before OnItemsLoaded is raised.
            if (savedItems == null)
                return;

            //  Load item quantities and unlock value to the correct items.
            foreach (var savedItem in savedItems)
            {
                Item item;
                // Saved entries that match no current item are ignored. Items missing from the
                // saved data keep their current values.
                if (localItemsDict.TryGetValue(savedItem.Key, out item))
                {
                    item.Load(savedItem.Value.quantity, savedItem.Value.unlocked);
                }
            }
        }
        //  If there is not, unlock the items that needs to be unlocked and save these data.
        else
        {
            for (int i = 0; i < localItems.Length; i++)
            {
                Item item = localItems[i];
                // Only items unlocked by default get their default quantity. All others start
                // locked and empty.
                if (item.UnlockedByDefault)
                {
                    item.Load(item.DefaultQuantity, true);
                }
                else
                {
                    item.Load(0, false);
                }
            }

            // Saving now means the next load for this profile takes the saved-data branch.
            SaveItems();
        }

        OnItemsLoaded?.Invoke();
    }
    /// <summary>
    ///     Deactivates the powers of all items.
    /// </summary>
    public void DeactivateAllItems()
    {
        for (int i = 0; i < AllItems.Length; i++)
        {
            Item item = AllItems[i];
            // Items without a Power are skipped.
            if (item.Power != null)
                item.Power.Deactivate();
        }
    }
    /// <summary>
    ///     Saves the item data only when there is an active profile.
    /// </summary>
	public void SaveItems()
    {
        if (Preference.ActiveProfile != null)
        {
            Item[] localItems = AllItems;
            Collections.Dictionary<string, ItemSaveData> itemsToSave = new Collections.Dictionary<string, ItemSaveData>();

            //  Store item type and item save data in a temporary dictionary.
            for (int i = 0; i < localItems.Length; i++)
            {
                Item item = localItems[i];
                ItemSaveData saveData = new ItemSaveData(item.Quantity, item.Unlocked);
                itemsToSave.Add(localItems[i].ItemType.ToString(), saveData);
            }

            // Stored per profile under SAVED_ITEMS_KEY, keyed by ItemType name, which is the
            // format LoadItems reads back.
            Preference.ActiveProfile.SetValue(SAVED_ITEMS_KEY, itemsToSave);
        }
    }
    /// <summary>
    ///     These methods are written for easy access while testing the game with different item values.
    /// </summary>
    public void ResetToDefaultValues()
    {
        for (int i = 0; i < AllItems.Length; i++)
        {
            // Only quantities are reset. Unlocked state is kept.
            AllItems[i].Quantity = AllItems[i].DefaultQuantity;
        }

        SaveItems();
    }
}
