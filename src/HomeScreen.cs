/*
 * Main menu screen: Start closes prompt-layer views, enables the audio listener, plays the menu
 * music and shows the shop rays only with a sponsor; each button records a milestone event and
 * prepares a billboard under the same name.
 */
using UnityEngine;

using UI;
using Audio;

public class HomeScreen : View
{
    [SerializeField]
    private GameObject shopRays;
    
    private void Start()
	{
		UIManager.CloseAllViewOfLayer(ViewLayers.Prompt);
		Manager<AudioManager>.Instance.GetComponent<AudioListener>().enabled = true;
		AudioManager.Play(AudioTag.MUSIC_Menu, true);
        shopRays.SetActive(Manager<PublicityManager>.Instance.HasSponsor());
    }

	public void StartGame()
	{
        Upsight.recordMilestoneEvent("game_play");
        Upsight.prepareBillboard("game_play");

        // Open game scene
        LoadingScreen.TransitionTo( "02-Game", typeof( HUD ) );
	}

    public void OnShopClick()
    {
        Upsight.recordMilestoneEvent("game_shop");
        Upsight.prepareBillboard("game_shop");
    }

    public void OnMenuClick()
    {
        Upsight.recordMilestoneEvent("game_menu");
        Upsight.prepareBillboard("game_menu");
    }

    public void OnTallaVexClicked()
    {
        Upsight.recordMilestoneEvent("game_moregames");
        Upsight.prepareBillboard("game_moregames");

        // Without a connection the internet-required prompt is shown instead of opening the page.
        if (Manager<PublicityManager>.Instance.HasInternet())
        {
            Application.OpenURL("http://www.moregames.example/mobile/index.html");
        }
        else
        {
            Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
        }
      
    }

    public void PlayPopAudio()
    {
        AudioManager.Play(AudioTag.SFX_ButtonAppear);
    }

    public override void Back()
	{
		base.Back();
		// Back asks through a canned quit message instead of leaving at once.
		GenericPrompt.Pop( GenericPrompt.CannedMessage.QUIT_GAME );
	}
}
