/// <summary>
/// Remembers where the character comes back: the last checkpoint island (respawn) and the last
/// island landed on (watch), each with its module.
/// </summary>
public class RespawnManager : Manager<RespawnManager>
{
    private ModuleData respawnModule;
    private ModuleData watchModule;

    public void SetRespawnIsland(ModuleData module, IslandCheckpoint island)
    {
        // Only one module keeps a respawn island.
        if (respawnModule != null && respawnModule != module)
        {
            respawnModule.SetRespawnIsland(null);
        }
        respawnModule = module;
        module.SetRespawnIsland(island.islandSpawner);
    }

    public void SetWatchIsland(ModuleData module, Island island)
    {
        if (watchModule != null && watchModule != module)
        {
            watchModule.SetWatchIsland(null);
        }
        watchModule = module;
        module.SetWatchIsland(island.islandSpawner);
    }

    public ModuleData CurrentRespawnModule()
    {
        return respawnModule;
    }

    public ModuleData CurrentWatchModule()
    {
        return watchModule;
    }
}
