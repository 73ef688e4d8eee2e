using UnityEngine.UI;

/// <summary>
/// The game's side of advertising: video ads, loading billboards and sponsor content, and whether
/// a sponsor and an internet connection are there.
/// </summary>
public class PublicityManager : Manager<PublicityManager>
{
    /// <summary>
    /// Raised when a video ad started by ShowAds has ended.
    /// </summary>
    public event GenericEventHandler OnAdsFinished;

    public bool HasInternet()
    {
        throw new System.NotImplementedException();
    }

    public bool HasSponsor()
    {
        throw new System.NotImplementedException();
    }

    public void ShowAds()
    {
        throw new System.NotImplementedException();
    }

    public void ShowLoadingBillboardAds()
    {
        throw new System.NotImplementedException();
    }

    public void ShowInternetRequiredPrompt()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Fills the image with the sponsor's content.
    /// </summary>
    public void ShowRawImageContent(RawImage target)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Callers pass true for the sponsor prompt and the HUD's rewind image, false for the
    /// checkpoint and gacha prompts.
    /// </summary>
    public void ShowRawImageContent(RawImage target, bool force)
    {
        throw new System.NotImplementedException();
    }
}
