/// <summary>
/// Remembers where the character comes back: the last checkpoint island (respawn) and the last
/// island landed on (watch), each with its module.
/// </summary>
public class RespawnManager : Manager<RespawnManager>
{
    public void SetRespawnIsland(ModuleData module, IslandCheckpoint island)
    {
        throw new System.NotImplementedException();
    }

    public void SetWatchIsland(ModuleData module, Island island)
    {
        throw new System.NotImplementedException();
    }

    public ModuleData CurrentRespawnModule()
    {
        throw new System.NotImplementedException();
    }

    public ModuleData CurrentWatchModule()
    {
        throw new System.NotImplementedException();
    }
}
