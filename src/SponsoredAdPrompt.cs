/*
 * Offers a video ad. When the ad finishes, a sponsor adds nbRemoteWithSponsorAds remotes (3 by
 * default); otherwise nbCashWithGeneralAds cash is added (250 by default). The prompt then closes.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class SponsoredAdPrompt : View
{
    [SerializeField]
    private int nbRemoteWithSponsorAds = 3;

    [SerializeField]
    private int nbCashWithGeneralAds = 250;

    public void OnWatchVideoPressed()
    {
        // A second tap before the ad ends does not subscribe the handler twice.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnAdsWatched;
        Manager<PublicityManager>.Instance.OnAdsFinished += OnAdsWatched;
        Manager<PublicityManager>.Instance.ShowAds();
    }

    private void OnAdsWatched()
    {
        // One-shot: unsubscribing here means one ad completion rewards once.
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnAdsWatched;

        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity += nbRemoteWithSponsorAds;
        }
        else
        {
            ScoreManager.Cash += nbCashWithGeneralAds;
        }

        UIManager.CloseView(this);
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
