using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The local description of an achievement, used where the social platform has none with its id.
/// </summary>
[Serializable]
public class AchievementDescription : IAchievementDescription
{
    public string id
    {
        get { throw new System.NotImplementedException(); }
    }
}
