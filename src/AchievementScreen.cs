/*
 * Shows one AchievementDisplay per entry of AchievementManager.AllAchievements inside a container.
 * Start empties the container, builds the displays and then subscribes to achievement progress so
 * that each display refreshes. OnDestroy removes that subscription.
 */
using UI;
using UnityEngine;

public class AchievementScreen : View
{
    #region Serialized Fields
    [SerializeField]
    private AchievementDisplay achievementTemplate;

    [SerializeField]
    private RectTransform achievementContainer;
    #endregion

    #region Non-Serialized Fields
    /// <summary>
    /// Filled by InitializeDisplay and walked by RefreshDisplay; ClearAchievements works on the
    /// container's children, not on this list.
    /// </summary>
    private System.Collections.Generic.List<AchievementDisplay> displayedAchievements = new System.Collections.Generic.List<AchievementDisplay>();
    #endregion

    #region Logic
    // Use this for initialization
    public void Start()
    {
        ClearAchievements();
        InitializeDisplay();
        // Subscribed only after the displays exist, and removed in OnDestroy so the static event
        // stops calling this screen once it is gone.
        AchievementManager.OnAchievementProgress += RefreshDisplay;
    }

    public override void Back()
    {
        base.Back();
        UIManager.ShowView(typeof(MenuScreen), ViewLayers.Main, null);
    }

    public void OnDestroy()
    {
        AchievementManager.OnAchievementProgress -= RefreshDisplay;
    }

    #endregion

    #region Display Logic
    public void ClearAchievements()
    {
        for (int i = 0; i < achievementContainer.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay stable while this loop runs.
            Destroy(achievementContainer.transform.GetChild(i).gameObject);
        }
    }

    public void InitializeDisplay()
    {
        for (int i = 0; i < AchievementManager.AllAchievements.Length; i++)
        {
            AchievementDisplay newDisplay = Instantiate(achievementTemplate);
            newDisplay.Achievement = AchievementManager.AllAchievements[i];
            // Passing false keeps the template's local values rather than its world position; the
            // next line then puts it at the container's origin.
            newDisplay.transform.SetParent(achievementContainer, false);
            newDisplay.transform.localPosition = Vector3.zero;
            displayedAchievements.Add(newDisplay);
        }
    }

    public void RefreshDisplay()
    {
        for (int i = 0; i < displayedAchievements.Count; i++)
        {
            displayedAchievements[i].RefreshDisplay();
        }
    }
    #endregion
}
