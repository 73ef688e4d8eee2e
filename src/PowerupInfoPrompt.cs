/*
 * Purchase dialog for the item held in the static ItemToPurchase, which must be set before the
 * view is created because Awake reads it at once. The plus and minus buttons change
 * SelectedQuantity, and every change reruns RefreshDisplay to recompute the price, which buttons
 * show, and whether buying is allowed. Purchase adds the quantity to the item, deducts the cash,
 * saves currency and inventory, then closes the view.
 */
using Audio;
using UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PowerupInfoPrompt : View
{
    private const int MIN_QUANTITY = 1;
    private const int MAX_QUANTITY = 50;

    [HideInInspector]
    private static Item itemToPurchase;
    public static Item ItemToPurchase
    {
        get
        {
            return itemToPurchase;
        }
        set
        {
            itemToPurchase = value;
        }
    }

    [SerializeField]
    private CanvasGroup purchaseButtonCanvasGroup;

    [SerializeField]
    private GameObject minusButtonObject;

    [SerializeField]
    private GameObject plusButtonObject;

    [SerializeField]
    private ItemQuantityDisplay quantityDisplay;

    [SerializeField]
    private RawImage itemIcon;
    [SerializeField]
    private SponsorDisplay sponsorDisplay;

    [SerializeField]
    private TextMeshProUGUI costText;

    [SerializeField]
    private TextMeshProUGUI itemDescription;
    [SerializeField]
    private TextMeshProUGUI itemTitle;

    [SerializeField]
    private TextMeshProUGUI quantityText;

    [SerializeField]
    private UButton purchaseButton;

    /// <summary>
    /// Starts at 1. The setter does not clamp; the 1 to 50 range is kept only by hiding the minus
    /// and plus buttons at the limits.
    /// </summary>
    private int selectedQuantity = MIN_QUANTITY;

    public int SelectedQuantity
    {
        get { return selectedQuantity; }
        set
        {
            selectedQuantity = value;
            RefreshDisplay();
        }
    }

    private void Awake()
    {
        InitializeItem();
        RefreshDisplay(true);
    }

    private void InitializeItem()
    {
        // Requires a non-null item, since these lines dereference it before the null check below.
        itemDescription.text = itemToPurchase.Description;
        itemTitle.text = itemToPurchase.Title;
        itemIcon.texture = itemToPurchase.Icon;
        sponsorDisplay.gameObject.SetActive(itemToPurchase.isSponsored);

        if (itemToPurchase != null && quantityDisplay != null)
            quantityDisplay.Item = itemToPurchase;
    }

    public void IncreaseQuantity()
    {
        SelectedQuantity++;
    }

    public void DecreaseQuantity()
    {
        SelectedQuantity--;
    }

    public void Purchase()
    {
        Manager<AchievementManager>.Instance.LogItemIncreased(itemToPurchase.ItemType);
        // Example: quantity 3 at price 40 gives 120, taken from ScoreManager.Cash while the item
        // quantity rises by 3.
        int totalPrice = selectedQuantity * itemToPurchase.Price;
        itemToPurchase.Quantity += selectedQuantity;
        ScoreManager.Cash -= totalPrice;
        Manager<ScoreManager>.Instance.SaveCurrency();
        Manager<InventoryManager>.Instance.SaveItems();
        AudioManager.Play(AudioTag.SFX_Buy);
        UIManager.CloseView(this);
    }

    public void RefreshDisplay(bool firstCheck = false)
    {
        int finalPrice = selectedQuantity * itemToPurchase.Price;
        // Buying is allowed only when cash covers the full price for the selected quantity.
        bool isPurchasable = ScoreManager.Cash >= finalPrice;

        minusButtonObject.SetActive(selectedQuantity > MIN_QUANTITY);
        // The plus button shows while quantity is below the smaller of 50 and the remaining room.
        // Example: MaxQuantity 20 with 15 held gives room 5, so plus hides once 5 is selected.
        plusButtonObject.SetActive(selectedQuantity < Mathf.Min(MAX_QUANTITY, ItemToPurchase.MaxQuantity - ItemToPurchase.Quantity));

        quantityText.text = selectedQuantity.ToString();
        costText.text = finalPrice.ToString();
        
        purchaseButtonCanvasGroup.alpha = isPurchasable ? 1.0f : Manager<ColorManager>.Instance.alphaedValue;
        purchaseButton.Interactable = isPurchasable;

        // firstCheck is true only from Awake, so the disabled animation trigger fires once when
        // the dialog opens unaffordable.
        if (!isPurchasable && firstCheck)
            purchaseButton.animator.SetTrigger(purchaseButton.animationTriggers.disabledTrigger);
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
