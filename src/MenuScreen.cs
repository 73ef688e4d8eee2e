using Audio;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : UI.View 
{
  #region Fields
  [SerializeField]
  private int cashPerAdView;
  #endregion
  
  #region Methods
  /// <summary>
  /// Start
  /// </summary>
  private void Start()
  {
    Manager<PublicityManager>.Instance.OnAdsFinished += OnAdWatched;
  }
  
  /// <summary>
  /// OnDestroy
  /// </summary>
  private void OnDestroy()
  {
    // This unsubscribes so a destroyed menu is not credited for ads.
    Manager<PublicityManager>.Instance.OnAdsFinished -= OnAdWatched;
  }
  
  /// <summary>
  /// Called when the more games button is clicked
  /// </summary>
  public void OnMoreGamesClick()
  {
    Upsight.recordMilestoneEvent("game_moregames");
    Upsight.prepareBillboard("game_moregames");
    if(Manager<PublicityManager>.Instance.HasInternet())
    {
      Application.OpenURL("http://www.games.example/mobile/index.html");
    } 
    else 
    {
      Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
    }
  }
  
  /// <summary>
  /// Called when the watch video button is clicked
  /// </summary>
  public void OnViewAdClick()
  {
    Manager<PublicityManager>.Instance.ShowAds();
  }
  
  /// <summary>
  /// The video ended
  /// </summary>
  private void OnAdWatched()
  {
    // This credits on every finished ad while the menu exists, including ads started from other
    // screens.
    ScoreManager.Cash += cashPerAdView;
  }
  
  /// <summary>
  /// Raises the rate this app click event.
  /// </summary>
  public void OnRateThisAppClick()
  {
    if(!Manager<PublicityManager>.Instance.HasInternet())
    {
      Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
      return;
    }
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
  }
  #endregion
  
  #region Overrides
  /// <summary>
  ///  Close the screen when the Android back button is pressed.
  /// </summary>
  public override void Back()
  {
    base.Back();
    UI.UIManager.ShowView(typeof(HomeScreen));
  }
  #endregion
}
