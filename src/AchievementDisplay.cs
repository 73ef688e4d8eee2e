using UnityEngine;

/// <summary>
/// One row of the achievement screen, showing an achievement and its progress.
/// </summary>
public class AchievementDisplay : MonoBehaviour
{
    public UAchievement Achievement { get; set; }

    /// <summary>
    /// Shows the achievement's current state.
    /// </summary>
    public void RefreshDisplay()
    {
        throw new System.NotImplementedException();
    }
}
