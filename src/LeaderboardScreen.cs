using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Leaderboard screen
/// </summary>
public class LeaderboardScreen : UI.View 
{	 
	#region Fields
	[SerializeField]
	private List<FrameLead> scoreObjects;
  [SerializeField]
  private Sprite fakeUserImage;
	[SerializeField]
	private Sprite userScoreTexture;
	[SerializeField]
	private Sprite fakeScoreTexture;
	
	// Fake data
	private string[] fakeNames = new string[] {"Stevie", "Andre","Rosaline","Avery","Tori","Ashley","Shelly","Jarod","Jeff"}; 
	/// <summary>
	/// Scores must stay in descending order and match fakeNames one to one, because
	/// IsUserScorePosition compares neighbours and LoadFakeLeaderboard indexes both arrays with the
	/// same counter.
	/// </summary>
	private int[] fakeOrderedScores = new int[] {20000,800,700,600,500,400,300,200,100}; 
	#endregion

	#region Methods
	/// <summary>
	/// Start
	/// </summary>
  	private void Start()
  	{
    	// Load leaderboard with current user score
    	LoadFakeLeaderboard(ScoreManager.BestScore);
		
    	// Load user game center
    	Social.SocialManager.OnScoresLoaded += OnGameCenterScoresLoaded;
    	// The sample board from BestScore is shown first; if the platform later returns this
    	// user's score, the board is rebuilt around it.
    	OnGameCenterClicked();
  	}
  	
  	/// <summary>
  	/// Destroyed object
  	/// </summary>
  	private void OnDestroy()
  	{
    	Social.SocialManager.OnScoresLoaded -= OnGameCenterScoresLoaded;
  	}
  
  	/// <summary>
  	/// Method to load current user with fake leaderboard
  	/// </summary>
  	/// <param name="userScore">User record.</param>
  	private void LoadFakeLeaderboard(int userScore)
  	{
    	// nameIndex advances only on sample rows, so the entries after the user's slot shift down
    	// by one.
    	int nameIndex = 0;
    	// Exactly one slot should match the user. If none match, sample entries fill every row;
    	// with more rows than samples, fakeNames runs out and throws.
    	for(int i =0; i < scoreObjects.Count; i++)
    	{
      	// Leaderboard position for user
      	if(IsUserScorePosition(i, userScore))
      	{ 
        		scoreObjects[i].Name = "You";
        		scoreObjects[i].Score = userScore;
        		scoreObjects[i].Background = userScoreTexture;
	 	}
      	else
      	{      
        		scoreObjects[i].Name = fakeNames[nameIndex];
        		scoreObjects[i].Score = fakeOrderedScores[nameIndex];
        		scoreObjects[i].Background = fakeScoreTexture;
        		nameIndex++;
      	}
    	}
  	}
  	
  	/// <summary>
  	/// Returns if a texture is forbidden or not
  	/// </summary>
  	/// <returns><c>true</c>, if empty texture was ised, <c>false</c> otherwise.</returns>
  	/// <param name="texture">Texture.</param>
  	private bool IsEmptyTexture(Texture2D texture)
  	{
  		return true;
  	}
  
  	/// <summary>
  	/// Determines whether this user score position is
  	/// </summary>
  	/// <param name="scoreIdToCheck">Score identifier to check.</param>
  	/// <param name="userScore">User record.</param>
  	private bool IsUserScorePosition(int scoreIdToCheck, int userScore)
  	{
    	if(scoreIdToCheck == 0)
    	{
      		// The top slot takes scores from the first sample up, so a tie with 20000 places the
      		// user above it, as in the other slots.
      		return userScore >= fakeOrderedScores[0];
    	}
    	if(scoreIdToCheck >= fakeOrderedScores.Length) 
    	{
      		// Rows past the sample count only take the user when the score is below the lowest
      		// sample, for example 50 < 100.
      		return userScore < fakeOrderedScores[fakeOrderedScores.Length -1];
    	}
    	// A middle slot i takes scores in [samples[i], samples[i-1]). For i=2 that is 700 ≤ score
    	// < 800; ties rank the user above the equal sample.
    	if(userScore < fakeOrderedScores[scoreIdToCheck - 1] && userScore >= fakeOrderedScores[scoreIdToCheck])
   	{
      		return true;
    	}
    	return false;
  	}
  
	/// <summary>
	/// Raises the game center clicked event.
	/// </summary>
	public void OnGameCenterClicked() 
	{
		Upsight.recordMilestoneEvent("game_gamecenter");
		Upsight.prepareBillboard("game_gamecenter");
		Social.SocialManager.LoadLeaderboardScores(); 	 
	}
  
	/// <summary>
	/// Raises the game center scores loaded event.
	/// </summary>
	/// <param name="scores">Scores.</param>
	private void OnGameCenterScoresLoaded(IScore[] scores) 
	{  
		for(int i =0; i < scores.Length; i++)
		{
			// Only the current user's entry is used; other returned scores are ignored.
			if(scores[i].userID == Social.SocialManager.Instance.User.id)
			{
				Debug.Log("Game Center - Player score found");
				LoadFakeLeaderboard((int)scores[i].value);
				return;
			}
		}
	}
	#endregion	
	
	#region Overrides
	/// <summary>
	///  Close the screen when the Android back button is pressed.
	/// </summary>
	public override void Back()
	{
		base.Back();
		UI.UIManager.ShowView(typeof(MenuScreen));
	}
	#endregion
}
