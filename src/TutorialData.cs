using System;
using UnityEngine;

/// <summary>
/// Tutorial data. Holding all data for each tutorial.
/// </summary>
[CreateAssetMenu]
public class TutorialData : ScriptableObject 
{
  #region Field

  [SerializeField]
  private Localization.TextID title;
  [SerializeField]
  private Localization.TextID description;
  [SerializeField]
  private Localization.TextID titleSuccess;
  [SerializeField]
  private Localization.TextID descriptionSuccess;
  [SerializeField]
  private string counter;
  
  [SerializeField]
  private bool showSuccess;
  
  [SerializeField]
  private GameObject tutorialPrefab;
  #endregion  
  
  #region Properties
	public GameObject TutorialPrefab { get { return tutorialPrefab; } }
	#endregion
	
  #region Methods
  public string GetTitle()
  {
    // TextID.ToString is taken to give the localized string; any " *" marker in it is stripped
    // before display.
    return RemoveLocalisationStar(title.ToString());
  }
  
  /// <summary>
  /// Gets the localized description.
  /// </summary>
  /// <returns>The localized description.</returns>
  public string GetDescription()
  {
    return RemoveLocalisationStar(description.ToString());
  }
  
  
  /// <summary>
  /// Gets the localized success title.
  /// </summary>
  /// <returns>The success title.</returns>
  public string GetSuccessTitle()
  {
    return RemoveLocalisationStar(titleSuccess.ToString());
  }

  
  /// <summary>
  /// Gets the localized success description.
  /// </summary>
  /// <returns>The localized description.</returns>
  public string GetSuccessDescription()
  {
    return RemoveLocalisationStar(descriptionSuccess.ToString());
  }
  
  /// <summary>
  /// Gets the formated counter.
  /// </summary>
  /// <returns>The formated counter.</returns>
  public string GetFormatedCounter()
  {
    // The counter is returned raw, with no formatting or localization applied.
    return counter;
  }

  public bool HasSuccessText()
  {
    return showSuccess;
  }
  
  /// <summary>
  /// Removes the localisation star.
  /// </summary>
  /// <returns>The text without the localisation star.</returns>
  /// <param name="text">Text.</param>
  private string RemoveLocalisationStar(string text)
  {
    // Only a space followed by an asterisk is removed; an asterisk with no leading space stays.
    // "Jump *" becomes "Jump".
    return text.Replace(" *", string.Empty);
  }

  #endregion
}
