/*
 * In-game shop prompt. While it is open it blocks camera drag and all character input and locks
 * game sounds under its type name. Both its own close event and OnDestroy release the input.
 * Watching an ad through PublicityManager credits CASH_REWARD, and credits it a second time when a
 * sponsor is present; the displayed reward shows that doubled amount.
 */
using Audio;
using UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopIngamePrompt : View
{
    private const int CASH_REWARD = 250;

    [SerializeField]
    private GameObject sponsorSection;

    [SerializeField]
    private TextMeshProUGUI cashRewardText;

    [SerializeField]
    private RawImage sponsorImage;

    private void Start()
    {
        CameraManager.Instance.BlockDrag = true;
        CharacterInput.Instance.SetBlockAllInput(true);
        Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
        UIManager.OnClosedView += OnScreenClosed;
        HandleSponsorLayout();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Unity calls this both when the app pauses and when it resumes, so Intro restarts in both
        // cases.
        StartCoroutine(Intro());
    }

    private void OnDestroy()
    {
        // An ad that ends after the prompt is gone credits nothing.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        // Repeats the release done in OnScreenClosed so input and drag come back even if the view
        // is destroyed without that event.
        CharacterInput.Instance.SetBlockAllInput(false);
        CameraManager.Instance.BlockDrag = false;
    }

    private void OnScreenClosed(IView screen, IViewInfo viewInfo)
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
            Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage);
            if (sponsorSection != null)
            {
                sponsorSection.SetActive(true);
            }
            // With a sponsor the text shows the doubled reward: 250 + 250 displays as "+500".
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
        // A second tap before the ad ends does not subscribe the handler twice.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
        Manager<PublicityManager>.Instance.ShowAds();
    }

    private void OnVideoWatched()
    {
        // Unsubscribes first, so one ad completion credits once.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;

        ScoreManager.Cash += CASH_REWARD;

        // With a sponsor, 250 twice adds 500 in all, matching the text from HandleSponsorLayout.
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            ScoreManager.Cash += CASH_REWARD;
        }
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
