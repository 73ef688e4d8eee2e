using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// How to prompt. Will display tutorial prefabs instantiated on each tutorial data.
/// Display next or previous tutorial.
/// </summary>
public class HowToPrompt : UI.View 
{
	#region Fields
	[SerializeField]
	private Transform animationContainer;
	[SerializeField]
	private List<TutorialData> tutorialData = new List<TutorialData>();
	[SerializeField]
	private RawImage tutorialImageArea;
	[SerializeField]
	private TextMeshProUGUI titleText;
	[SerializeField]
	private TextMeshProUGUI descriptionText;
	[SerializeField]
	private TextMeshProUGUI progressionText;
	[SerializeField]
	private GameObject leftArrow;
	[SerializeField]
	private GameObject rightArrow;
	// To track which tutorial the player is displaying
	private int currentTutorialID;
	// Animators of all instantiated tutorial animations
	private List<Animator> tutorialAnimations = new List<Animator>();
	#endregion

	#region Methods
	/// <summary>
	/// Call on hows to prompt visible
	/// </summary>
	private void Start()
	{		
		// Spawn all animation tutorial prefab based on tutorial data and store them in a list
		for(int i = 0; i < tutorialData.Count; i++)
		{
			// Instantiating every page once up front lets paging only toggle SetActive, with no
			// instantiation during navigation. Each prefab is assumed to carry an Animator, since
			// the list is indexed by the same id as tutorialData.
			GameObject tutorialAnimation = Instantiate(tutorialData[i].TutorialPrefab, animationContainer);
			tutorialAnimation.transform.ResetLocalPosition();
			tutorialAnimation.transform.ResetLocalRotation();
			tutorialAnimation.transform.ResetLocalScale();
			// Pages start hidden, so only the page chosen by ShowAndUpdateVisual is visible.
			tutorialAnimation.SetActive(false);
			tutorialAnimations.Add(tutorialAnimation.GetComponent<Animator>());
		}
		// With an empty tutorialData list, this indexes an empty animation list and throws.
		ShowAndUpdateVisual();
	}
	
	/// <summary>
	/// On previous button clicked
	/// </summary>
	public void OnPreviousClicked()
	{
		// The current page must be hidden before the id changes, otherwise the old animation stays
		// active under the new one.
		HideVisual();
		// Going back always leaves a page to the right, so the right arrow is re-enabled;
		// ShowAndUpdateVisual hides the left one again at index 0.
		rightArrow.SetActive(true);
		// The id is clamped at 0, so extra clicks on the first page just replay it.
		if(currentTutorialID >0)
		{
			currentTutorialID--;
		}		
		ShowAndUpdateVisual();
	}
  
	/// <summary>
	/// On next button clicked
	/// </summary>
	public void OnNextClicked()
	{
		HideVisual();
		// Going forward always leaves a page to the left, so the left arrow is re-enabled before
		// the end check hides the right one.
		leftArrow.SetActive(true);
		if(currentTutorialID < tutorialData.Count - 1)
		{
			currentTutorialID++;
		}  
		ShowAndUpdateVisual();
	}

	/// <summary>
	/// Hide visual of the current tutorial referenced by id
	/// </summary>
	private void HideVisual()
	{
		this.tutorialAnimations[currentTutorialID].gameObject.SetActive(false);
	}
  
	/// <summary>
	/// Show and update visual based on current tutorial referenced by id
	/// </summary>
	private void ShowAndUpdateVisual()
	{
		// Update animation prefab view
		this.tutorialAnimations[currentTutorialID].gameObject.SetActive(true);
		// Play(0) restarts the default layer from its current state, so a revisited page plays its
		// animation again.
		this.tutorialAnimations[currentTutorialID].Play(0);
		// Update text
		titleText.text = tutorialData[currentTutorialID].GetTitle();   
		descriptionText.text = tutorialData[currentTutorialID].GetDescription();   
		// The display is one-based; the third of five pages shows "3/5".
		progressionText.text = (currentTutorialID+1).ToString()  + "/" + tutorialData.Count.ToString();
		// Hide specific arrow
		if(currentTutorialID == 0)
		{
			leftArrow.SetActive(false);
		}
		// With a single page both checks match and both arrows are hidden.
		if(currentTutorialID == tutorialData.Count-1)
		{
			rightArrow.SetActive(false);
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
		UI.UIManager.CloseView(this);
	}
	#endregion	
}
