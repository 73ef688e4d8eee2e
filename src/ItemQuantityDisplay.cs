/// <summary>
/// Shows the quantity of one assignable Item and follows that item's OnQuantityChanged event. The
/// Register call made in Awake does nothing until Item is set. Each assignment unsubscribes from
/// the previous item, stores the new one, then subscribes and draws its current quantity.
/// </summary>
public sealed class ItemQuantityDisplay : QuantityDisplay
{
    bool hasRegistered = false;
    private Item item;

    public Item Item
    {
        get { return item; }
        set
        {
            if (hasRegistered)
            {
                Unregister();
            }

            item = value;

            if (item != null)
            {
                Register();
            }
        }
    }

	protected override void Register()
    {
        if (item != null)
        {
            item.OnQuantityChanged += OnQuantityChanged;

            hasRegistered = true;
            //  Initial display
            Display(item.Quantity);
        }
    }

    protected override void Unregister()
    {
        if (item != null && hasRegistered)
        {
            item.OnQuantityChanged -= OnQuantityChanged;
        }
    }
}
