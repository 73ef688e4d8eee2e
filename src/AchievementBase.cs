using Social;
using UnityEngine;

/// <summary>
/// An achievement asset of the social module: its description, icons and progress. SocialManager
/// loads them from Resources/Achievements/ or a downloaded bundle and polls the unfinished ones.
/// It is completed with the in-game achievement it reports, and the completion is saved in the
/// active profile under its id.
/// </summary>
public class AchievementBase : ScriptableObject
{
    private const string SAVE_KEY_PREFIX = "SOCIAL_ACHIEVEMENT_";

    public AchievementDescription Description;
    public TextureReference achievedIcon;
    public TextureReference unachievedIcon;
    public TextureReference notification;

    /// <summary>
    /// The in-game achievement whose completion this one reports.
    /// </summary>
    [SerializeField]
    private UAchievement goal;

    [System.NonSerialized]
    private bool completed;

    public bool Completed
    {
        get { return completed; }
    }

    /// <summary>
    /// Reads the achievement's saved progress.
    /// </summary>
    public void Load()
    {
        completed = Preference.ActiveProfile.GetValue<bool>(SAVE_KEY_PREFIX + Description.id);
    }

    /// <summary>
    /// Checks the progress again; called every few seconds while unfinished.
    /// </summary>
    public void Update()
    {
        if (goal == null || !goal.Completed)
            return;
        completed = true;
        Preference.ActiveProfile.SetValue(SAVE_KEY_PREFIX + Description.id, true);
        Debug.Log("Social: achievement " + Description.id + " completed");
        SocialManager.AchievementCompleted(this);
    }
}
