/*
 * Tracks running gameplay statistics and turns them into completed achievements for the active
 * profile. When a profile loads, LoadAchievements reads or creates the saved AchievementStats,
 * marks each achievement loaded from Resources as completed or not by checking it against those
 * stats, and builds the list of unfinished ones plus per-counter thresholds. Game code then calls
 * the Log methods, which update the stats and, when a threshold is reached or a flag changes, run
 * ValidateAchievements; that pops an unlock prompt for each newly met goal, rebuilds the lists and
 * saves the stats. The Log methods expect LoadAchievements to have run first, since
 * activeAchievements and validationTriggerStats are unset until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AchievementManager : Manager<AchievementManager>
{
    /// <summary>
    /// Resources folder path; every UAchievement asset under it is loaded.
    /// </summary>
    private const string        ACHIEVEMENTS_PATH = "Achievements/Definitions";
    private static UAchievement[]  allAchievements;
    public static UAchievement[] AllAchievements
    {
        get
        {
            // Loaded once and cached in a static, so every caller shares the same asset instances
            // and their Completed flags.
            if (allAchievements == null)
            {
                allAchievements = Resources.LoadAll<UAchievement>(ACHIEVEMENTS_PATH);
            }

            return allAchievements;
        }
    }

    private const string SAVED_ACHIEVEMENTS_KEY = "SAVED_ACHIEVEMENTS";
    public static event GenericEventHandler OnAchievementsLoaded;
    public static event GenericEventHandler OnAchievementProgress;
    /// <summary>
    /// Running totals and flags; this is the only achievement state written to the profile, since
    /// Completed flags are rebuilt from it.
    /// </summary>
    [System.NonSerialized, Inspector.Inspect]
    private AchievementStats stats = new AchievementStats();
    /// <summary>
    /// For each counter, the smallest goal among unfinished achievements of that type, or
    /// int.MaxValue when there is none; built by InitializeValidationTriggers.
    /// </summary>
    [System.NonSerialized, Inspector.Inspect]
    private AchievementStats validationTriggerStats;
    /// <summary>
    /// The list of achievements, not yet finished, that we do not have to validate every single changes for performance sake
    /// </summary>
    private List<UAchievement> activeAchievements; 

    void Start()
    {
        // Achievements are reloaded each time a profile loads, replacing stats with that profile's
        // saved values.
        Preference.OnProfileLoaded += LoadAchievements;
    }

    #region Game Hooks
    [Inspector.Inspect]
    public void LogCitizenSaved(int citizenCount)
    {
        // Validation runs only once the total reaches the lowest unfinished citizen goal: with
        // goals 10 and 50, saving 4 then 7 citizens reaches 11 and triggers a check.
        if ((stats.citizenSavedCount += citizenCount) >= validationTriggerStats.citizenSavedCount)
        {
            ValidateAchievements();
        }
        
        // Global achievements need that we collect everyone
        if (CitizenManager.Instance.AreAllCitizenCollected())
        {
            ValidateAchievements();
        }

        // Listeners hear of progress on every call, whether or not anything was completed.
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogIslandLanded()
    {
        // Same threshold rule as citizens, counted one landing per call.
        if ((++stats.islandLandedCount) >= validationTriggerStats.islandLandedCount)
        {
            ValidateAchievements();
        }

        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }

    }

    [Inspector.Inspect]
    public void LogCashCollected(int cashCollected)
    {
        // Cash is summed over the whole profile, so a goal of 1000 can be met across many runs.
        if ((stats.totalCashCount += cashCollected) >= validationTriggerStats.totalCashCount)
        {
            ValidateAchievements();
        }
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogScoreIncreased(int scoreObtained)
    {
        if ((stats.totalScoreCount += scoreObtained) >= validationTriggerStats.totalScoreCount)
        {
            ValidateAchievements();
        }

        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogItemIncreased(EItem itemBought)
    {
        // Only the latest purchase is kept, so a BUY goal is met only when checked right after its
        // item is bought; validation always runs here since item goals have no threshold.
        stats.lastItemBought = itemBought;
        ValidateAchievements();
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogUseMagicBall()
    {
        // A one-way flag; nothing in this class clears it once set.
        stats.wentOnMagicBall = true;
        ValidateAchievements();
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogUseHardJanice()
    {
        stats.wentOnHardJanice = true;
        ValidateAchievements();
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogHairsprayUse()
    {
        // Counts uses since the last LogResetHairsprayUses; DO_TRIPLE_JUMP compares this count
        // with its goal.
        stats.hairsprayUses++;
        ValidateAchievements();
        if (OnAchievementProgress != null)
        {
            OnAchievementProgress();
        }
    }

    [Inspector.Inspect]
    public void LogResetHairsprayUses()
    {
        // Resetting neither validates nor saves; the zero reaches the profile on the next
        // SaveAchievements.
        stats.hairsprayUses = 0;
    }
    #endregion

    #region Getters
    /// <summary>
    /// Checks if an achievement is completed or not
    /// </summary>
    public bool CheckIfCompleted(UAchievement achievement)
    {
        // Starts as completed, so any goal type the switch doesn't list counts as met at once.
        bool completed = true;
        switch (achievement.Goal.type)
        {
            case EAchievement.CASH:
                if (stats.totalCashCount < achievement.Goal.count)
                {
                    completed = false;
                }
                break;
            case EAchievement.CITIZEN:
                if (stats.citizenSavedCount < achievement.Goal.count)
                {
                    completed = false;
                }
                break;
            case EAchievement.ISLAND:
                if (stats.islandLandedCount < achievement.Goal.count)
                {
                    completed = false;
                }
                break;
            case EAchievement.SCORE:
                if (stats.totalScoreCount < achievement.Goal.count)
                {
                    completed = false;
                }
                break;
            case EAchievement.SAVE_ALL_CITIZEN:
                if(!CitizenManager.Instance.AreAllCitizenCollected())
                {
                    completed = false;
                }
                break;
            case EAchievement.BUY_HAIRSPRAY:
                completed = stats.lastItemBought == EItem.JETPACK;
                break;
            case EAchievement.BUY_MAGNET:
                completed = stats.lastItemBought == EItem.MAGNET;
                break;
            case EAchievement.BUY_REMOTE:
                completed = stats.lastItemBought == EItem.REMOTE;
                break;
            case EAchievement.BUY_STICKY_HAND:
                completed = stats.lastItemBought == EItem.HOOK;
                break;
            case EAchievement.USE_MAGIC_BALL:
                completed = stats.wentOnMagicBall;
                break;
            case EAchievement.USE_JANICE_HARD:
                completed = stats.wentOnHardJanice;
                break;
            case EAchievement.DO_TRIPLE_JUMP:
                if (stats.hairsprayUses < achievement.Goal.count)
                {
                    completed = false;
                }
                break;
            default:
                break;
        }

        return completed;
    }

    /// <summary>
    /// Progress number for display; flag-based and hairspray goals have no count here and return 0.
    /// </summary>
    public int GetCurrentGoalCount(UAchievement achievement)
    {
        int currentGoalCount = 0;
        switch (achievement.Goal.type)
        {
            case EAchievement.CASH:
                currentGoalCount = stats.totalCashCount;
                break;
            case EAchievement.CITIZEN:
                currentGoalCount = stats.citizenSavedCount;
                break;
            case EAchievement.ISLAND:
                currentGoalCount = stats.islandLandedCount;
                break;
            case EAchievement.SCORE:
                currentGoalCount = stats.totalScoreCount;
                break;
            case EAchievement.SAVE_ALL_CITIZEN:
                currentGoalCount = CitizenManager.Instance.GetCollectedCitizenCount();
                break;
            default:
                break;
        }

        return currentGoalCount;
    }

    /// <summary>
    /// Returns a fraction, not a percent: 30 cash towards a goal of 120 gives 0.25. It isn't
    /// clamped, so totals past the goal give values above 1, and flag-based types return 0.
    /// </summary>
    public float GetProgressionPercentage(UAchievement achievement)
    {
        float percentage = 0f;
        switch (achievement.Goal.type)
        {
            case EAchievement.CASH:
                percentage = (float)stats.totalCashCount / (float)achievement.Goal.count;
                break;
            case EAchievement.CITIZEN:
                percentage = (float)stats.citizenSavedCount / (float)achievement.Goal.count;
                break;
            case EAchievement.ISLAND:
                percentage = (float)stats.islandLandedCount / (float)achievement.Goal.count;
                break;
            case EAchievement.SCORE:
                percentage = (float)stats.totalScoreCount / (float)achievement.Goal.count;
                break;
            case EAchievement.SAVE_ALL_CITIZEN:
                // For this type the denominator is the citizen total, not the goal count.
                percentage = (float)CitizenManager.Instance.GetCollectedCitizenCount() / (float)CitizenManager.Instance.GetCitizenCount();
                break;
            default:
                break;
        }

        return percentage;
    }

    private void ValidateAchievements(bool displayUnlockPrompt = true)
    {
        // Walks only the unfinished list, so an achievement completed earlier is never prompted
        // again.
        for (int i = 0; i < activeAchievements.Count; ++i)
        {
            if (activeAchievements[i].Completed)
            {
                continue;
            }

            if (CheckIfCompleted(activeAchievements[i]))
            {
                // Marked before the list is rebuilt, so the rebuild leaves this achievement out.
                activeAchievements[i].Completed = true;
                if (displayUnlockPrompt)
                {
                    AchievementUnlockPrompt.Pop(activeAchievements[i]);
                }
                activeAchievements.Remove(activeAchievements[i]);
                // Where keeps the order of AllAchievements, so the rebuilt list is the old one
                // minus this entry, and --i makes the next pass look at the entry that moved into
                // index i. The thresholds rise to the next-lowest goals at the same time.
                InitializeValidationTriggers();
                --i;
            }
        }

        // Stats are saved after every validation, even when nothing was completed.
        SaveAchievements();
    }
    #endregion

    #region Talk to Save
    /// <summary>
    /// Reads the static cache directly, so AllAchievements must have been read first, as
    /// LoadAchievements does.
    /// </summary>
    public void InitializeValidationTriggers()
    {
        // Initialize the list of not validated achievements
        activeAchievements = allAchievements.Where(x => !x.Completed).ToList();

        // Keep the goals that we must fulfil to validate at least one type of achievement
        validationTriggerStats = new AchievementStats(int.MaxValue);
        // Example: unfinished CASH goals of 500 and 100 leave totalCashCount at 100, while a
        // counter with no unfinished goal stays at int.MaxValue and its Log method never triggers
        // validation.
        for (int i = 0; i < activeAchievements.Count; ++i)
        {
            int currentAchievementGoal = activeAchievements[i].Goal.count;

            switch (activeAchievements[i].Goal.type)
            {
                case EAchievement.CASH:
                    validationTriggerStats.totalCashCount = System.Math.Min(currentAchievementGoal, validationTriggerStats.totalCashCount);
                    break;
                case EAchievement.CITIZEN:
                    validationTriggerStats.citizenSavedCount = System.Math.Min(currentAchievementGoal, validationTriggerStats.citizenSavedCount);
                    break;
                case EAchievement.ISLAND:
                    validationTriggerStats.islandLandedCount = System.Math.Min(currentAchievementGoal, validationTriggerStats.islandLandedCount);
                    break;
                case EAchievement.SCORE:
                    validationTriggerStats.totalScoreCount = System.Math.Min(currentAchievementGoal, validationTriggerStats.totalScoreCount);
                    break;
                default:
                    // For any other type, we do not care
                    break;
            }
        }
    }

    public void LoadAchievements()
    {
        UAchievement[] allAchievements = AllAchievements;
        // Completed isn't saved, so it is rebuilt here from the restored stats.
        if (Preference.ActiveProfile.HasKey(SAVED_ACHIEVEMENTS_KEY))
        {
            stats = Preference.ActiveProfile.GetValue<AchievementStats>(SAVED_ACHIEVEMENTS_KEY);

            for (int i = 0; i < allAchievements.Length; ++i)
            {
                allAchievements[i].Completed = CheckIfCompleted(AllAchievements[i]);
            }
        }
        else
        {
            // A profile without the key starts from fresh stats, which are written so the key
            // exists from now on.
            stats = new AchievementStats();
            for (int i = 0; i < allAchievements.Length; ++i)
            {
                allAchievements[i].Completed = CheckIfCompleted(allAchievements[i]);
            }
            SaveAchievements();
        }

        // Built after the flags are set so completed achievements are left out of the active list
        // and thresholds.
        InitializeValidationTriggers();

        if (OnAchievementsLoaded != null)
        {
            OnAchievementsLoaded();
        }
    }

    public void SaveAchievements()
    {
        // Without an active profile the stats stay only in memory.
        if (Preference.ActiveProfile != null)
        {
            Preference.ActiveProfile.SetValue(SAVED_ACHIEVEMENTS_KEY, stats);
        }
    }
    #endregion
}

/// <summary>
/// Serializable so the profile can store and read it under SAVED_ACHIEVEMENTS_KEY.
/// </summary>
[System.Serializable]
public class AchievementStats
{
    public int          citizenSavedCount;
    public int          islandLandedCount;
    public int          totalCashCount;
    public int          totalScoreCount;
    public EItem        lastItemBought;
    public bool         wentOnMagicBall;
    public bool         wentOnHardJanice;
    public int          hairsprayUses;

    public AchievementStats()
    {
    }

    /// <summary>
    /// Sets every counter to defaultCount and clears the item and flags; built with int.MaxValue
    /// for the trigger thresholds.
    /// </summary>
    public AchievementStats(int defaultCount)
    {
        citizenSavedCount = defaultCount;
        islandLandedCount = defaultCount;
        totalCashCount = defaultCount;
        totalScoreCount = defaultCount;
        hairsprayUses = defaultCount;
        lastItemBought = EItem.NONE;
        wentOnMagicBall = false;
        wentOnHardJanice = false;
    }
}
