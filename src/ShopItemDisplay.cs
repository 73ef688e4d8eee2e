/*
 * Shows a shop item's locked, unlocked, out-of-stock and sponsor states, and opens the powerup
 * info prompt when its button is clicked. Initialize subscribes to the item's quantity changes,
 * which refresh the states and play the AddFX trigger. Deinitialize removes that handler. When the
 * prompt closes, the closed-view callback refreshes the states again.
 */
using UnityEngine;

using TMPro;
using UI;

using Image = UnityEngine.UI.Image;

public sealed class ShopItemDisplay : ItemDisplay
{
   [SerializeField]
   Animator animator = null;

   [SerializeField]
   GameObject lockedState = null;

   [SerializeField]
   GameObject unlockedState = null;

   [SerializeField]
   GameObject outOfStockState = null;

   [SerializeField]
   SponsorDisplay sponsorDisplay = null;

   [SerializeField]
   TextMeshProUGUI priceText = null;

   [SerializeField]
   Sprite returnForFillTexture;


   protected override void Deinitialize()
   {
      item.OnQuantityChanged -= OnPurchased;
   }

   protected override void Initialize()
   {
      // While a sponsor is active, the out-of-stock overlay shows the return-for-fill sprite
      // instead.
      if (Manager<PublicityManager>.Instance.HasSponsor())
      outOfStockState.GetComponent<Image>().sprite = returnForFillTexture;
      item.OnQuantityChanged += OnPurchased;
      if (priceText != null)
         priceText.text = item.Price.ToString();

      refreshState();
      button.onClick.AddListener(delegate
      {
         // The handler stays subscribed after the prompt closes. It detaches itself only once this
         // display has been destroyed.
         UIManager.OnClosedView += OnReturnFromPowerupInfoPrompt;
         PowerupInfoPrompt.ItemToPurchase = item;
         UIManager.ShowView<PowerupInfoPrompt>(ViewLayers.Prompt, null);
      });
   }

   private void OnPurchased(object sender, int newQuantity)
   {
      refreshState();
      animator.SetTrigger("AddFX");
   }

   void OnReturnFromPowerupInfoPrompt(IView view, IViewInfo viewInfo)
   {
      // Unity's overloaded equality reports a destroyed component as null, so a callback that
      // arrives after destruction unsubscribes and stops here.
      if (this == null)
      {
         UIManager.OnClosedView -= OnReturnFromPowerupInfoPrompt;
         return;
      }

      if (view is PowerupInfoPrompt)
         refreshState();

   }

   private void refreshState()
   {
      if (outOfStockState != null)
         outOfStockState.SetActive(item.IsOutOfStock() && item.Unlocked);

      if (unlockedState != null)
         unlockedState.SetActive(item.Unlocked);

      if (lockedState != null)
         lockedState.SetActive(!item.Unlocked);

      if (sponsorDisplay != null)
         sponsorDisplay.gameObject.SetActive(item.isSponsored);
      
      button.Interactable = item.IsAvailable();
      // The icon turns grey when the item is unavailable or out of stock, even where the button
      // itself stays interactable.
      icon.color = (item.IsAvailable()  && !item.IsOutOfStock()) ? Color.white : Manager<ColorManager>.Instance.greyedOut;
   }

}
