/// <summary>
/// Knows every citizen, which ones the player has collected, and picks the citizen a spawner
/// shows.
/// </summary>
public class CitizenManager : Manager<CitizenManager>
{
    public CitizenDefinition[] AllCitizens
    {
        get { throw new System.NotImplementedException(); }
    }

    public CitizenDefinition GetCitizen(ECitizen citizen)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Picks the citizen that a citizen spawner shows.
    /// </summary>
    public ECitizen GetAndSpawnRandomCitizen()
    {
        throw new System.NotImplementedException();
    }

    public void CollectCitizen(ECitizen citizen)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Keeps the citizens collected during the level, once it is won.
    /// </summary>
    public void UnlockCollectedCitizens()
    {
        throw new System.NotImplementedException();
    }

    public int GetCitizenCount()
    {
        throw new System.NotImplementedException();
    }

    public int GetCollectedCitizenCount()
    {
        throw new System.NotImplementedException();
    }

    public bool AreAllCitizenCollected()
    {
        throw new System.NotImplementedException();
    }
}
