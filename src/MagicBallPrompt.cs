using UnityEngine;
using TMPro;
using Audio;
using UnityEngine.UI;

/// <summary>
/// Script for the MagicBall
/// </summary>
public class MagicBallPrompt : UI.View
{
	#region Fields
	public static int cashAmount = 250;
	public static int videoCashReward = 250;
	[SerializeField]
	private TextMeshProUGUI playerCashText;
	[SerializeField]
	private RawImage sponsorImage;
	[SerializeField]
	private GameObject sponsorWrapper;
	[SerializeField]
	private TextMeshProUGUI videoRewardText;
	#endregion

	#region Methods
	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		CameraManager.Instance.BlockDrag = true;
		CharacterInput.Instance.SetBlockAllInput(true);
		Audio.AudioManager.Play(AudioTag.SFX_MagicBallLand);
		playerCashText.text = ScoreManager.Cash.ToString();
		HUD.Instance.SetHudActive(false);
		Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage);
		HandleSponsorLayout();
		Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
		UI.UIManager.OnClosedView += OnScreenClosed;
	}
  
	/// <summary>
	/// Handles the sponsor layout.
	/// </summary>
	[Inspector.Inspect]
	public void HandleSponsorLayout()
	{
		if(Manager<PublicityManager>.Instance.HasSponsor())
		{
			sponsorWrapper.SetActive(true);
			// With a sponsor the label advertises double the reward, matching the second credit in
			// OnVideoWatched.
			videoRewardText.text = "+" + (videoCashReward * 2);
		}
		else
		{
			sponsorWrapper.SetActive(false);
			videoRewardText.text = "+" + videoCashReward;        
		}
	}

	/// <summary>
	/// On Pay button clicked
	/// </summary>
	public void OnPayClicked()
	{
		// Cash is deducted without a balance check here, so it can go negative if the button is
		// enabled regardless of balance.
		ScoreManager.Cash -= cashAmount;
		UseMagicBall();
	}
	
	/// <summary>
	/// On close button clicked
	/// </summary> 
	public void OnCloseClicked()
	{
		HUD.Instance.SetHudActive(true);
		UI.UIManager.CloseView(this);
		CharacterInput.Instance.SetBlockAllInput(false);
		CameraManager.Instance.BlockDrag = false;
	}

	/// <summary>
	/// Show a video
	/// </summary>
	public void OnWatchAds()
	{
		// The handler unsubscribes itself when it runs, and a second tap before the ad ends does not
		// subscribe it twice, so each ad credits only once.
		Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
		Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
		Manager<PublicityManager>.Instance.ShowAds();
	}

	/// <summary>
	/// User Watched video
	/// </summary>
	private void OnVideoWatched()
	{
		Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
		// The credit uses cashAmount while the label shows videoCashReward; the two only agree
		// while both are 250.
		ScoreManager.Cash += cashAmount;
		if(Manager<PublicityManager>.Instance.HasSponsor())
		{
			// A sponsor doubles the credit, for example 250 + 250 = 500.
			ScoreManager.Cash += cashAmount;
		}
		UseMagicBall();
	}
  
	/// <summary>
	/// User must be able to use the power on the prompt
	/// </summary>
	private void UseMagicBall()
	{
		Manager<AchievementManager>.Instance.LogUseMagicBall();
		// Closing first restores the HUD and input, so the power-up is then activated on the
		// visible HUD.
		OnCloseClicked();
		HUD.Instance.ActivateMagicBall();
	}
	
	/// <summary>
	/// Called on application pause
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	private void OnApplicationPause(bool pauseStatus)
	{
		StartCoroutine(Intro()); 
	}
	
	/// <summary>
	/// Called on destroy
	/// </summary>
	private void OnDestroy()
	{		
		// An ad that ends after the prompt is gone credits nothing.
		Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
		CharacterInput.Instance.SetBlockAllInput(false);
		CameraManager.Instance.BlockDrag = false;
	}
	
	/// <summary>
	/// Raises the screen closed event.
	/// </summary>
	/// <param name="screen">Screen.</param>
	private void OnScreenClosed(UI.IView screen, UI.IViewInfo viewInfo)
	{
		// Only this view's own close releases the audio lock and the input, which stays blocked
		// while it is shown.
		if(screen == this)
		{
			UI.UIManager.OnClosedView -= OnScreenClosed;
			Manager<AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
			CharacterInput.Instance.SetBlockAllInput(false);
			CameraManager.Instance.BlockDrag = false;
		}
	}
	#endregion
	
	#region Overrides
	/// <summary>
	/// Android back button editor
	/// </summary>
	public override void Back()
	{
		base.Back();
		OnCloseClicked();
	}
	#endregion
}
