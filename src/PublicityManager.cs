using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's side of advertising: video ads, loading billboards and sponsor content, and whether
/// a sponsor and an internet connection are there. It lives beside the FreeWheelController, whose
/// video ends it reports.
/// </summary>
public class PublicityManager : Manager<PublicityManager>
{
    /// <summary>
    /// The sponsor's content; no art ships with the game, so it is blank.
    /// </summary>
    [SerializeField]
    private Texture sponsorContent;

    /// <summary>
    /// Raised when a video ad started by ShowAds has ended.
    /// </summary>
    public event GenericEventHandler OnAdsFinished;

    private void Start()
    {
        FreeWheelController.instance.OnVideoEnded += AdsFinished;
    }

    private void AdsFinished()
    {
        if (OnAdsFinished != null)
            OnAdsFinished();
    }

    public bool HasInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// A sponsor campaign runs on the ad server, which only an online device reaches.
    /// </summary>
    public bool HasSponsor()
    {
        return HasInternet() && FreeWheel.sponsorCampaign;
    }

    /// <summary>
    /// Plays a rewarded video ad; offline, says that the internet is required instead.
    /// </summary>
    public void ShowAds()
    {
        if (!HasInternet())
        {
            ShowInternetRequiredPrompt();
            return;
        }
        FreeWheelController.instance.RequestIncentivizedAd();
    }

    /// <summary>
    /// Shows the billboard prompt over the loading and plays the loading ad in it; a failed
    /// request ends it at once.
    /// </summary>
    public void ShowLoadingBillboardAds()
    {
        SponsorBillboardPrompt.Init();
        UI.UIManager.ShowView<SponsorBillboardPrompt>(UI.ViewLayers.Prompt);
        FreeWheelController.instance.RequestLoadingAd();
    }

    public void ShowInternetRequiredPrompt()
    {
        GenericPrompt.Pop(GenericPrompt.CannedMessage.UNAVAILABLE_CONTENT);
    }

    /// <summary>
    /// Fills the image with the sponsor's content when a sponsor runs.
    /// </summary>
    public void ShowRawImageContent(RawImage target)
    {
        ShowRawImageContent(target, false);
    }

    /// <summary>
    /// Fills the image with the sponsor's content when a sponsor runs; with hideWithoutSponsor,
    /// the image is hidden when none does. Callers pass true for the sponsor prompt and the HUD's
    /// rewind image, false for the checkpoint and gacha prompts, which lay out their sponsor
    /// section themselves.
    /// </summary>
    public void ShowRawImageContent(RawImage target, bool hideWithoutSponsor)
    {
        bool sponsor = HasSponsor();
        if (sponsor)
            target.texture = sponsorContent;
        if (hideWithoutSponsor)
            target.gameObject.SetActive(sponsor);
    }
}
