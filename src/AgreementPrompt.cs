/*
 * Accepting closes loading screens, shows the loading billboard ads and stores a true agreement
 * flag in the active profile; backing out quits the application.
 */
using UnityEngine;

public class AgreementPrompt : UI.View
{
    public const string AGREEMENT_KEY = "AGREEMENT_KEY";

    public void Accept()
    {
        Upsight.recordMilestoneEvent("game_privacy");
        Upsight.prepareBillboard("game_privacy");

        UI.UIManager.CloseAllViewOfType<LoadingScreen>();
        SponsorBillboardPrompt.FromLoading = true;
        Manager<PublicityManager>.Instance.ShowLoadingBillboardAds();

        Preference.ActiveProfile.SetValue(AGREEMENT_KEY, true);
    }

    public override void Back()
    {
        base.Back();

        Application.Quit();
    }
}
