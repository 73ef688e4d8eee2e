using UnityEngine;

/// <summary>
/// An achievement asset of the social module: its description, icons and progress. SocialManager
/// loads them from Resources/Achievements/ or a downloaded bundle and polls the unfinished ones.
/// </summary>
public class AchievementBase : ScriptableObject
{
    public AchievementDescription Description;
    public TextureReference achievedIcon;
    public TextureReference unachievedIcon;
    public TextureReference notification;

    public bool Completed
    {
        get { throw new System.NotImplementedException(); }
    }

    /// <summary>
    /// Reads the achievement's saved progress.
    /// </summary>
    public void Load()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Checks the progress again; called every few seconds while unfinished.
    /// </summary>
    public void Update()
    {
        throw new System.NotImplementedException();
    }
}
