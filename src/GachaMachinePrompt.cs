/*
 * Gacha machine prompt that trades tokens, or one ad view, for a random reward. Start blocks
 * camera drag and character input and hides the HUD, then one frame later sets up the sponsor
 * layout and pay button and locks game sounds; OnScreenClosed, OnDestroy and OnCloseClicked
 * release those blocks. Paying and finishing an ad both lead to ActivateGasha, which swaps the pay
 * section for the reveal section, grants the draw from AddRandomRewardItem and saves currency and
 * items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UI;
using Audio;

using Localization;

public class GachaMachinePrompt : View
{

	/// <summary>
	/// Token price of one play and, in OnVideoWatched, the token payout for an ad; the pay button
	/// is enabled only while the balance is at least this value.
	/// </summary>
	public static int cashAmount = 5;
    public static int videoTokensReward = 5;

    /// <summary>
    /// Token rewards span 1 to 10 inclusive; the minimum times GACHA_COIN_REWARD_RATE (3) also sets
    /// how many draw values give tokens.
    /// </summary>
    private const int MIN_GACHA_COIN_REWARD = 1;
    private const int MAX_GACHA_COIN_REWARD = 10;
    /// <summary>
    /// Item rewards add 2 to 5 units inclusive.
    /// </summary>
    private const int MIN_ITEM_REWARD = 2;
    private const int MAX_ITEM_REWARD = 5;
    private const int GACHA_COIN_REWARD_RATE = 3;

    [SerializeField]
	private TMPro.TextMeshProUGUI playerGachaTokenText;
	[SerializeField]
	private UButton payButton;
    [SerializeField]
    private UButton watchAdButton;
	[SerializeField]
	private GameObject paySection;
    [SerializeField]
    private GameObject sponsorSection;
    [SerializeField]
    private UnityEngine.UI.RawImage sponsorImage;
	[SerializeField]
	private GameObject revealSection;
	[SerializeField]
    private TMPro.TextMeshProUGUI rewardAmountText;
    [SerializeField]
    private TMPro.TextMeshProUGUI rewardNameText;
    [SerializeField]
    private TMPro.TextMeshProUGUI videoRewardText;
	[SerializeField]
	private UnityEngine.UI.RawImage rewardIcon;
	[SerializeField]
	private Texture GachaCoinTexture;

	[SerializeField]
	private List<Item> possibleRewardItems = new List<Item>();

	IEnumerator Start()
	{
		CameraManager.Instance.BlockDrag = true;
		CharacterInput.Instance.SetBlockAllInput(true);

		rewardAmountText.transform.parent.gameObject.SetActive( false );

		playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
		if( HUD.Instance ) {
			HUD.Instance.SetHudActive (false);
		}

        SetWatchButtomInteractable(true);

        // Sponsor content and button state are set up one frame after Start begins.
        yield return null; // wait 1 frame;

        Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage, false);

        HandleSponsorLayout();
        // Uses >= so a balance of exactly 5 can still pay.
        payButton.Interactable = (ScoreManager.GachaToken >= cashAmount);

        AudioManager.Play(AudioTag.SFX_GachaLand);


		Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
		UIManager.OnClosedView += OnScreenClosed;
	}

    private void OnApplicationPause(bool pauseStatus) 
    {
        StartCoroutine(Intro());
    }

	private void OnScreenClosed(UI.IView screen, UI.IViewInfo viewInfo)
	{
		// Only this view's own close releases the input, which stays blocked while it is shown.
		if (screen == this)
		{
			UIManager.OnClosedView -= OnScreenClosed;
			Manager<AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
			CharacterInput.Instance.SetBlockAllInput(false);
			CameraManager.Instance.BlockDrag = false;
		}
	}

    private void HandleSponsorLayout()
    {
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            sponsorSection.SetActive(true);
            videoRewardText.text = "+" + (videoTokensReward * 2);
        }
        else
        {
            sponsorSection.SetActive(false);
            videoRewardText.text = "+" + videoTokensReward;
        }
    }

    public void OnPayClicked()
	{
		// The cost is taken before the draw, so a token reward can refill part of it.
		ScoreManager.GachaToken -= cashAmount;
		ActivateGasha();
    }

    public void OnWatchAds()
    {
       // A second tap before the ad ends does not subscribe the handler twice.
       Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
       Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
       Manager<PublicityManager>.Instance.ShowAds();  
    }

    private void OnVideoWatched()
    {
        // Unsubscribing first means a later ad does not pay into this prompt again.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;

        // Adds cashAmount (5) tokens, and again when a sponsor is present, so 5 or 10 in all.
        ScoreManager.GachaToken += cashAmount;

        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
             ScoreManager.GachaToken += cashAmount;
        }

        playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
        SetWatchButtomInteractable(false);
        ActivateGasha();
    }

    private void SetWatchButtomInteractable(bool state)
    {
        // Needs at least two TextMeshPro texts under the button: the first turns white and the
        // second black when enabled, and both take the greyed-out colour when disabled.
        watchAdButton.GetComponent<UnityEngine.UI.Image>().color = state ? Color.white : Manager<ColorManager>.Instance.greyedOut;
        TMPro.TextMeshProUGUI[] childText = watchAdButton.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
        childText[0].color = state ? Color.white : Manager<ColorManager>.Instance.greyedOut;
        childText[1].color = state ? Color.black : Manager<ColorManager>.Instance.greyedOut;
        watchAdButton.Interactable = state;
    }

    void OnDestroy () {
		// An ad that ends after the prompt is gone draws nothing.
		Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
		CharacterInput.Instance.SetBlockAllInput(false);
		CameraManager.Instance.BlockDrag = false;
	}
	
	public void OnCloseClicked()
	{
		// Restores the HUD canvas that Start hid, before closing.
		HUD.Instance.SetHudActive (true);
		UIManager.CloseView(this);
		CharacterInput.Instance.SetBlockAllInput(false);
		CameraManager.Instance.BlockDrag = false;
    }

    private void ActivateGasha()
    {
        AudioManager.Play(AudioTag.SFX_GachaUse);
        playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
        paySection.SetActive(false);
        revealSection.SetActive(true);
        AddRandomRewardItem();

        Manager<ScoreManager>.Instance.SaveCurrency();
        Manager<InventoryManager>.Instance.SaveItems();
    }

    private void AddRandomRewardItem()
	{
        // Only items whose IsAvailable returns true enter the pool.
        List<Item> availableItemsPool = new List<Item>();
        for( int i = 0; i < possibleRewardItems.Count; i++ )
        {
            if( possibleRewardItems[i].IsAvailable() )
            {
                availableItemsPool.Add( possibleRewardItems[i] );
            }
        }

        // Draws from -3 up to the pool size, exclusive, and negatives mean tokens: with 4
        // available items the draw is one of -3..3, so tokens come up 3 in 7 and each item 1 in 7;
        // an empty pool always gives tokens.
        int randIndex = Random.Range( -MIN_GACHA_COIN_REWARD * GACHA_COIN_REWARD_RATE, availableItemsPool.Count );

        // GACHA TOKEN REWARD
        if( randIndex < 0 )
        {
            rewardIcon.texture = GachaCoinTexture;
            rewardAmountText.transform.parent.gameObject.SetActive(true);

            // The integer upper bound is exclusive, hence the + 1 to include 10.
            int tokenReward = Random.Range( MIN_GACHA_COIN_REWARD, MAX_GACHA_COIN_REWARD + 1 );
            rewardAmountText.text = tokenReward.ToString();
            ScoreManager.GachaToken += tokenReward;
            playerGachaTokenText.text = ScoreManager.GachaToken.ToString();

            // Singular only when exactly 1 token is won.
            rewardNameText.text = tokenReward == MIN_GACHA_COIN_REWARD ? "Token" : "Tokens";
        }
        // ITEM REWARD
        else
        {
            rewardIcon.texture = availableItemsPool[randIndex].Icon;
            int itemReward = Random.Range( MIN_ITEM_REWARD, MAX_ITEM_REWARD + 1 );
            rewardAmountText.transform.parent.gameObject.SetActive(true);
            rewardAmountText.text = itemReward.ToString();
            // Adds the units straight to the inventory quantity of that item type; ActivateGasha
            // saves it afterwards.
            Manager<InventoryManager>.Instance.GetItem( availableItemsPool[randIndex].ItemType ).Quantity += itemReward;

            // The plural is formed by appending "s" to the title.
            rewardNameText.text = availableItemsPool[randIndex].Title + "s";
        }
	}

	public override void Back()
	{
		base.Back();
		OnCloseClicked();
	}
}
