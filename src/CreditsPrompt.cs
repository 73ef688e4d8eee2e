/*
 * Fills the credits text from its localized ID, with every "[AppVersion]" placeholder replaced by
 * the version name; Back closes the view.
 */
using UnityEngine;

using UI;

public class CreditsPrompt : View 
{
    [SerializeField]
    private TMPro.TextMeshProUGUI detailsText;
    [SerializeField]
    private Localization.TextID detailsTextID;

    private void Awake()
    {
        string versionName = MiscWrapper.GetVersionName();
        int versionCode = MiscWrapper.GetVersionCode();
        detailsText.text = detailsTextID.ToString().Replace("[AppVersion]", versionName);
    }

	public override void Back()
	{
		base.Back();
		UIManager.CloseView(this);
	}
}
