using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows every citizen, which ones the player has collected, and picks the citizen a spawner
/// shows.
/// </summary>
public class CitizenManager : Manager<CitizenManager>
{
    private const string SAVED_CITIZENS_KEY = "SAVED_CITIZENS";

    /// <summary>
    /// Every citizen, in ECitizen order from the first after NONE.
    /// </summary>
    [SerializeField]
    private CitizenDefinition[] citizens;

    // Kept in the profile: the citizens of the levels won.
    private List<string> unlockedCitizens = new List<string>();
    // The current level's citizens: shown by a spawner, and collected.
    private List<ECitizen> spawnedCitizens = new List<ECitizen>();
    private List<ECitizen> collectedCitizens = new List<ECitizen>();

    public CitizenDefinition[] AllCitizens
    {
        get { return citizens; }
    }

    void Awake()
    {
        Preference.OnProfileLoaded += LoadCitizens;
        GameManager.OnLevelFlushed += ClearLevel;
    }

    private void LoadCitizens()
    {
        unlockedCitizens = Preference.ActiveProfile.GetValue<List<string>>(SAVED_CITIZENS_KEY) ?? new List<string>();
    }

    private void ClearLevel()
    {
        spawnedCitizens.Clear();
        collectedCitizens.Clear();
    }

    public CitizenDefinition GetCitizen(ECitizen citizen)
    {
        return citizens[(int)citizen - 1];
    }

    /// <summary>
    /// Picks the citizen that a citizen spawner shows: one not yet unlocked nor shown in this level,
    /// or NONE when none is left.
    /// </summary>
    public ECitizen GetAndSpawnRandomCitizen()
    {
        List<ECitizen> left = new List<ECitizen>();
        for (int i = 1; i <= citizens.Length; i++)
        {
            ECitizen citizen = (ECitizen)i;
            if (!unlockedCitizens.Contains(citizen.ToString()) && !spawnedCitizens.Contains(citizen))
            {
                left.Add(citizen);
            }
        }

        if (left.Count == 0)
        {
            return ECitizen.NONE;
        }

        ECitizen picked = left[Random.Range(0, left.Count)];
        spawnedCitizens.Add(picked);
        return picked;
    }

    /// <summary>
    /// Shows the citizen on the HUD, then counts it for the level.
    /// </summary>
    public void CollectCitizen(ECitizen citizen)
    {
        collectedCitizens.Add(citizen);
        HUD.Instance.OnCitizenCollected((int)citizen - 1);
        ScoreManager.Citizen++;
    }

    /// <summary>
    /// Keeps the citizens collected during the level, once it is won.
    /// </summary>
    public void UnlockCollectedCitizens()
    {
        foreach (ECitizen citizen in collectedCitizens)
        {
            if (!unlockedCitizens.Contains(citizen.ToString()))
            {
                unlockedCitizens.Add(citizen.ToString());
            }
        }
        collectedCitizens.Clear();
        Preference.ActiveProfile.SetValue(SAVED_CITIZENS_KEY, unlockedCitizens);
    }

    public int GetCitizenCount()
    {
        return citizens.Length;
    }

    public int GetCollectedCitizenCount()
    {
        return unlockedCitizens.Count;
    }

    public bool IsCitizenCollected(ECitizen citizen)
    {
        return unlockedCitizens.Contains(citizen.ToString());
    }

    public bool AreAllCitizenCollected()
    {
        return GetCollectedCitizenCount() >= GetCitizenCount();
    }
}
