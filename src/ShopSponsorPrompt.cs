/*
 * Sponsor reward prompt. It shows the sponsor image and tops the REMOTE item up to NB_REMOTE. The
 * title uses the singular or plural text depending on how many remotes were added, or the
 * not-available text when none were needed.
 */
using System;
using Localization;
using UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopSponsorPrompt : View
{
    private const int NB_REMOTE = 3;

    [SerializeField]
    private RawImage sponsorImage;

    [SerializeField]
    private TextID titleRemoteAvailable;

    [SerializeField]
    private TextID titleRemotesAvailable;

    [SerializeField]
    private TextID titleRemoteNotAvailable;

    [SerializeField]
    private TextMeshProUGUI titleText;

    [SerializeField]
    private TextMeshProUGUI quantityText;

    public void Start()
    {
        Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage, true);
        if (Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity < NB_REMOTE)
        {
            // Example: holding 1 gives 2 added, the plural title, the text "x<size=140>2</size>",
            // and a quantity set to 3. Holding 3 or more takes the else branch and leaves the
            // quantity unchanged.
            int remoteAdded = NB_REMOTE - Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity;
            if (remoteAdded == 1)
            {
                titleText.text = titleRemoteAvailable.ToString();
            }
            else
            {
                titleText.text = titleRemotesAvailable.ToString();
            }
            quantityText.text = "x<size=140>" + remoteAdded + "</size>";
            Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity = NB_REMOTE;
        }
        else
        {
            titleText.text = titleRemoteNotAvailable.ToString();
            quantityText.text = String.Empty;
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Unity calls this on both pause and resume, so Intro restarts each time.
        StartCoroutine(Intro());
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
