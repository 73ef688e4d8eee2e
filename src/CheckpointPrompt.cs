/*
 * Respawn prompt that offers cash for watching an ad. Awake closes any pause menu, sets the time
 * target to 0 and locks game sounds under the type name, which OnScreenClosed unlocks when this
 * view closes. Watching the ad respawns the character first, then pays out, sets the time target
 * back to 1 and closes all prompt-layer views; Back instead opens the failure result.
 */
using UnityEngine;

using UI;

using Audio;
using Localization;

public class CheckpointPrompt : View 
{
	[SerializeField]
	private CanvasGroup purchaseRespawnCanvasGroup;
    [SerializeField]
    private GameObject sponsorWrapper;
    [SerializeField]
    private UnityEngine.UI.RawImage sponsorImage;
    [SerializeField]
    private TMPro.TextMeshProUGUI videoRewardText;

	/// <summary>
	/// Paid once per watched ad and a second time when a sponsor is present, so 250 or 500.
	/// </summary>
	public static int cashAmount = 250;
    public static int videoCashReward = 250;


    private void Awake()
    {
        bool enoughCash = ScoreManager.Cash > ScoreManager.respawnCost;
        Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage, false);

        UIManager.ForceCloseAllViewOfType<PauseMenuPrompt>();

        HandleSponsorLayout();
        TimeManager.SetTarget(0f, 0.5f);

        Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
        // The close event fires for every view, so OnScreenClosed checks that the closed view is
        // this one before unsubscribing and unlocking.
        UIManager.OnClosedView += OnScreenClosed;
    }

    private void OnScreenClosed(UI.IView screen, UI.IViewInfo viewInfo)
    {
        if (screen == this)
        {
            UIManager.OnClosedView -= OnScreenClosed;
            Manager<AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
        }
    }

    private void HandleSponsorLayout()
    {
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            sponsorWrapper.SetActive(true);
            // The shown amount doubles with a sponsor, e.g. 250 shows "+500".
            videoRewardText.text = "+" + (videoCashReward * 2);
        }
        else
        {
            sponsorWrapper.SetActive(false);
            videoRewardText.text = "+" + videoCashReward;
        }
    }

	public void WatchVideoForRespawn()
	{
        if (!Manager<PublicityManager>.Instance.HasInternet())
        {
            Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
        }
        else
        {
            // respawn before watching ads so that we don't have a black screen
            MainCharacter.Instance.Respawn(false, false);

            // Unsubscribed in OnVideoWatched, and never subscribed twice, so each ad pays once.
            Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
            Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
            Manager<PublicityManager>.Instance.ShowAds();
        }
	}

    private void OnVideoWatched()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;

        ScoreManager.Cash += cashAmount;

        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            ScoreManager.Cash += cashAmount;
        }

        // Saved after both additions so the sponsor bonus is stored too.
        Manager<ScoreManager>.Instance.SaveCurrency();

        TimeManager.SetTarget(1f, 0f);

        UIManager.CloseAllViewOfLayer(ViewLayers.Prompt);
    }

    public override void Back()
    {
        base.Back();

        UIManager.CloseView(this);
        // Closing first and then opening the failure result leaves that result as the prompt shown
        // after backing out.
        UIManager.ShowView(typeof(ResultPromptFail), ViewLayers.Prompt);
    }
}
