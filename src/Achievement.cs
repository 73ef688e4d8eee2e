using UnityEngine.SocialPlatforms;

/// <summary>
/// Local progress entry of an achievement, for ids the social platform has no entry for.
/// </summary>
public class Achievement : IAchievement
{
    public Achievement(string id)
    {
        this.id = id;
    }

    public string id { get; set; }
}
