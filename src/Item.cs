/*
 * ScriptableObject asset describing one inventory item: its unlock state, quantity, price, sort
 * order, text, icons and the Power it grants. Quantity and unlocked are runtime values set by Load
 * or the setters, while the other fields come from the asset. Changing the quantity raises
 * OnQuantityChanged, and also raises OnAvailabilityChanged when the value reaches or leaves zero.
 * MaxQuantity becomes 999 when the item is marked unlimited and no sponsor is present.
 */
using UnityEngine;
using System;
using Localization;
using Inspector;

[CreateAssetMenu]
public class Item : ScriptableObject
{
    #region Fields

    // This item has been sponsored by an Item Sponsor.
    [NonSerialized]
    [Inspect]
    public bool isSponsored;


    [SerializeField]
    private bool allowSponsorRefill;
    [SerializeField]
    private bool hideFromInventory;

    [Inspect]
    private bool unlocked;
    [SerializeField]
    private bool unlockedByDefault;

    [Inspect("UnlockedByDefault")]
    [SerializeField]
    private int defaultQuantity;

    [SerializeField]
    private int inventorySortID;

    [SerializeField]
    private int price;

    [Inspect]
    private int quantity;

    [SerializeField]
    [Inspect]
    private int maxQuantity;

    [SerializeField]
    private bool unlimitedQuantityWithoutSponsor = true;

    [SerializeField]
    private EItem itemType;

    [SerializeField]
    private Power power;

    [SerializeField]
    private TextID description;

    [SerializeField]
    private TextID title;

    [SerializeField]
    private TextureReference icon;

    [SerializeField]
    private TextureReference iconActive;

    public event GenericEventHandler OnAvailabilityChanged;
    public event IntEventHandler OnQuantityChanged;

    #endregion

    #region Properties

    public bool AllowSponsorRefill
    {
        get
        {
            return allowSponsorRefill;
        }
    }

    public bool HideFromInventory
    {
        get
        {
            return hideFromInventory;
        }
    }

    public bool Unlocked
    {
        get
        {
            // The debug flag makes every item read as unlocked without changing the stored field.
            return this.unlocked || Manager<DebugManager>.Instance.UnlockAllItems;
        }
        set
        {
            this.unlocked = value;
        }
    }

    public bool UnlockedByDefault
    {
        get
        {
            return unlockedByDefault;
        }
    }

    public int DefaultQuantity
    {
        get
        {
            return this.defaultQuantity;
        }
    }

    public int InventorySortID
    {
        get
        {
            return this.inventorySortID;
        }
    }

    public int Price
    {
        get
        {
            return this.price;
        }
    }

    public int Quantity
    {
        get
        {
            return this.quantity;
        }
        set
        {
            // Setting the same value raises no events.
            if (this.quantity != value)
            {
                // This is computed from the old value before assignment: 3→0 and 3→-2 count as
                // changes, as does 0→2, but 2→5 does not.
                bool availabilityChange = (value <= 0 || this.quantity == 0);
                // Negative values clamp to zero, so setting -2 stores 0.
                this.quantity = Math.Max(0, value);

                if (availabilityChange && this.OnAvailabilityChanged != null)
                {
                    this.OnAvailabilityChanged();
                }

                if (this.OnQuantityChanged != null)
                {
                    // The setter passes a null sender, while Load passes the item itself.
                    this.OnQuantityChanged(null, this.quantity);
                }
            }
        }
    }

    public int MaxQuantity
    {
        get
        {
            int max = this.maxQuantity;

            // With maxQuantity 5, no sponsor gives 999 and a sponsor gives 5; if
            // unlimitedQuantityWithoutSponsor is false, the result is always 5.
            if (unlimitedQuantityWithoutSponsor && !Manager<PublicityManager>.Instance.HasSponsor())
            {
                //Unlimited
                max = 999;
            }

            return max;
        }
    }

    public EItem ItemType
    {
        get
        {
            return itemType;
        }
    }

    public Power Power
    {
        get
        {
            return this.power;
        }
        set
        {
            this.power = value;
        }
    }

    public TextID Description
    {
        get
        {
            return this.description;
        }
    }

    public TextID Title
    {
        get
        {
            return this.title;
        }
    }

    public TextureReference Icon
    {
        get
        {
            return this.icon;
        }
    }
    public TextureReference IconActive
    {
        get { return this.iconActive; }
    }
    #endregion

    /// <summary>
    /// Writes both fields directly, skipping the clamp and the change check, and then raises both
    /// events unconditionally.
    /// </summary>
    public void Load(int quantity, bool unlocked)
    {
        this.quantity = quantity;
        this.unlocked = unlocked;

        if (this.OnAvailabilityChanged != null)
        {
            this.OnAvailabilityChanged();
        }

        if (this.OnQuantityChanged != null)
        {
            this.OnQuantityChanged(this, quantity);
        }
    }

    public bool IsOutOfStock()
    {
        // True once quantity reaches MaxQuantity, so with the 999 limit a quantity of 999 returns
        // true.
        return (this.quantity >= this.MaxQuantity);
    }

    public bool IsAvailable()
    {
        // Combines the debug-aware Unlocked with the stock check.
        return this.Unlocked && !this.IsOutOfStock();
    }
}
