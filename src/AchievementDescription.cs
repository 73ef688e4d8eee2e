using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The local description of an achievement, used where the social platform has none with its id.
/// </summary>
[Serializable]
public class AchievementDescription : IAchievementDescription
{
    [SerializeField]
    private string identifier = string.Empty;

    public string id
    {
        get { return identifier; }
    }
}
