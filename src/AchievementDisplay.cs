using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement screen, showing an achievement and its progress.
/// </summary>
public class AchievementDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private TextMeshProUGUI description;
    [SerializeField]
    private TextMeshProUGUI progress;
    // Shown once the achievement is unlocked, with its picture.
    [SerializeField]
    private GameObject unlockedState;
    [SerializeField]
    private RawImage icon;

    public UAchievement Achievement { get; set; }

    // The screen sets the achievement right after instantiating the row, before this runs.
    private void Start()
    {
        RefreshDisplay();
    }

    /// <summary>
    /// Shows the achievement's current state.
    /// </summary>
    public void RefreshDisplay()
    {
        title.text = Achievement.Title;
        description.text = Achievement.Description;

        // Goals without a counter (purchases, magic ball) count 0 until they are unlocked.
        int goal = Achievement.Goal.count;
        int count = Achievement.Completed ? goal : Mathf.Min(Manager<AchievementManager>.Instance.GetCurrentGoalCount(Achievement), goal);
        progress.text = count + "/" + goal;

        unlockedState.SetActive(Achievement.Completed);
        icon.texture = Achievement.Icon;
    }
}
