using UnityEngine;

/// <summary>
/// Authored asset loaded from Achievements/Definitions. Goal and texts come from the inspector;
/// completion is set at runtime.
/// </summary>
[CreateAssetMenu]
public class UAchievement : ScriptableComponent 
{
    // Who are we going to win this achievement? A score achievement is a sum of all past occurances
    [SerializeField]
    private AchievementGoal         goal;
    public AchievementGoal  Goal { get { return goal; } }
    
    // The real title
    [SerializeField]
    private Localization.TextID     title;
    public string Title 
    { 
        // Can a title use the goal as a parameter? (example: Rescue x citizen (x is inserted))
        get 
        { 
            if (appendGoalToTitle == false)
            {
                return title; 
            }
            else
            {
                // The localized title needs a {0} placeholder for the count. Malformed braces make
                // string.Format throw FormatException.
                return string.Format(title, goal.count);
            }
        } 
    }

    // What will be displayed in the achievement window
    [SerializeField]
    private Localization.TextID     description;
    public string Description 
    { 
        // Can a title use the goal as a parameter? (example: Rescue x citizen (x is inserted))
        get 
        {
            if(appendGoalToDescription == false)
            {
                return description;
            }
            else
            {
                // Same rule as the title: {0} receives goal.count.
                return string.Format(description, goal.count);
            }
        } 
    }

    // The picture displayed when unlocked
    [SerializeField]
    private TextureReference        icon;
    public TextureReference  Icon { get { return icon; } }

    // Information if we append the goal to the text field
    [SerializeField]
    private bool                   appendGoalToTitle;
    public bool                    AppendGoalToTitle { get { return appendGoalToTitle; } }

    // Information if we append the goal to the text field
    [SerializeField]
    private bool                   appendGoalToDescription;
    public bool                    AppendGoalToDescription { get { return appendGoalToDescription; } }

    // Have we reached this goal?
    [System.NonSerialized, Inspector.Inspect]
    private bool                   completed;
    public bool                    Completed { get { return completed; } set { completed = value; } }
}

[System.Serializable]
public class AchievementGoal
{
    public EAchievement          type;
    /// <summary>
    /// Threshold for counter goals. Flag goals such as USE_MAGIC_BALL ignore it.
    /// </summary>
    public int                   count;
}
