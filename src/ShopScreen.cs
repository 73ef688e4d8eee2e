/*
 * Main shop screen. Start plays the shop music, lays out the sponsor section, and, when there is
 * internet, starts a countdown that shows ShopSponsorPrompt after two seconds if a sponsor exists.
 * The countdown restarts while an ad is playing. Ads are rewarded as in the in-game shop, and
 * currency is saved afterward. Back goes to HomeScreen rather than closing this view.
 */
using System.Collections;
using Audio;
using UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : View
{
    private const int CASH_REWARD = 250;

    [SerializeField]
    private GameObject sponsorSection;

    [SerializeField]
    private TextMeshProUGUI cashRewardText;

    [SerializeField]
    private RawImage sponsorImage;

    /// <summary>
    /// Kept so OnDestroy can stop the countdown; set to null when the countdown finishes.
    /// </summary>
    private Coroutine routine;
    /// <summary>
    /// Set when an ad is requested and cleared when it finishes; while true the countdown keeps
    /// resetting.
    /// </summary>
    private bool adInProgress;

    private void Start()
    {
        AudioManager.Play(AudioTag.MUSIC_Shop, true);
        if (Manager<PublicityManager>.Instance.HasInternet())
        {
            routine = StartCoroutine(ShowSponsoredAdPromptIn(2.0f));
        }
        HandleSponsorLayout();
    }

    private void OnDestroy()
    {
        // An ad that ends after the screen is gone credits nothing.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        if (routine != null)
        {
            StopCoroutine(routine);
        }
    }

    private IEnumerator ShowSponsoredAdPromptIn(float seconds)
    {
        float timer = seconds;

        // Uses unscaled time, so a zero time scale does not stall it. Example: with 1.2 s left, an
        // ad starting resets the timer to 2, and counting resumes only after OnVideoWatched clears
        // the flag.
        while (timer > 0.0f)
        {
            if (adInProgress)
            {
                timer = seconds;
            }
            else
            {
                timer -= Time.unscaledDeltaTime;
            }
            yield return new WaitForEndOfFrame();
        }

        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            UIManager.ShowView<ShopSponsorPrompt>(ViewLayers.Prompt);
        }

        // Cleared so OnDestroy does not try to stop a finished coroutine.
        routine = null;
    }

    private void HandleSponsorLayout()
    {
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage);
            if (sponsorSection != null)
            {
                sponsorSection.SetActive(true);
            }
            cashRewardText.text = "+" + (CASH_REWARD + CASH_REWARD);
        }
        else
        {
            if (sponsorSection != null)
            {
                sponsorSection.SetActive(false);
            }
            cashRewardText.text = "+" + CASH_REWARD;
        }
    }

    public void OnWatchAds()
    {
        adInProgress = true;
        // A second tap before the ad ends does not subscribe the handler twice.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
        Manager<PublicityManager>.Instance.ShowAds();
    }

    private void OnVideoWatched()
    {
        adInProgress = false;
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;

        ScoreManager.Cash += CASH_REWARD;

        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            ScoreManager.Cash += CASH_REWARD;
        }

        // Saved after both credits, so the sponsor bonus is included.
        Manager<ScoreManager>.Instance.SaveCurrency();
    }

    public override void Back()
    {
        base.Back();
        // Shows HomeScreen on the main layer instead of calling CloseView.
        UIManager.ShowView(typeof(HomeScreen), ViewLayers.Main);
    }
}
