/*
 * Describes one kind of module as an asset and, once cloned by ModuleDifficulty, holds the state
 * of one placement. A clone is Reset, then SetPosition fixes its difficulty, size and world
 * position against a neighbour's exit. Load instantiates the prefab, its junk and its map
 * rectangle. Unload destroys those objects but keeps the spawner, island and junk records, so a
 * later Load restores them. Spawners query ShouldSpawn and the random-choice methods to keep their
 * state across reloads.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

[CreateAssetMenu]
public class ModuleData : ScriptableObject
{
    // Gets
    public int currentInstances { get; set; }
    /// <summary>
    /// currentWeight and currentSpawnMax drive ModuleDifficulty.GetModule's weighted pick. The
    /// weight rises while the module is passed over and drops when it is chosen. currentSpawnMax
    /// holds the running weight total up to this module, or -1 when it can't be drawn.
    /// </summary>
    public int currentWeight { get; set; }
    public int currentSpawnMax { get; set; }

    public bool IsCitizenCollected
    {
        get { return isCitizenCollected; }
        set { isCitizenCollected = value; }
    }

    public Vector3 position { get; private set; }
    public Module module { get; private set; }
    public ModuleDifficulty difficulty { get; private set; }

    [HideInInspector]
    public const string DATA_RESOURCE_PATH = "Generator/Modules/Data";
    [HideInInspector]
    public const string PREFAB_RESOURCE_PATH = "Generator/Modules/Prefabs";
    [HideInInspector]
    public const string RESOURCE_PATH = "Generator/Modules";
    
    // Serialized Members
    public int nbCitizen = 0;
    /// <summary>
    /// Reset copies this into currentInstances; GetModule skips only at 0 and decrements only above
    /// 0, so -1 never runs out.
    /// </summary>
    public int maxInstances = -1;
    public int startWeight = 1;
    /// <summary>
    /// Caps only the raise GetModule gives to accepted modules passed over in the draw; other
    /// raises and cuts are not capped.
    /// </summary>
    public int maxWeight = 10;
    [HideInInspector]
    public Vector2 size;
    public Module modulePrefab;

    // Private Members
    private bool useRespawnAfterLoading = false;
    private bool useWatchAfterLoading = false;
    private TransitionPoint fromTransition;
    /// <summary>
    /// Created once per Reset together with the junk choice and given to each junk instance, so
    /// reloads rebuild the same junk with the same identity.
    /// </summary>
    private string junkGuid;
    private bool isCitizenCollected = true;
    private JunkDelimiter junk;
    private JunkDelimiter junkInstance;
    private Sprite mapIcon;
    [SerializeField]
    private MapIconType mapIconType;
    private Color difficultyColor;
    private Dictionary<string, bool> spawners = new Dictionary<string, bool>();
    private Dictionary<string, int> spawnerRandomChoices = new Dictionary<string, int>();
    private List<string> visitedIslands = new List<string>();
    /// <summary>
    /// A default pair has a null key, which HasRespawnIsland reads as no island.
    /// </summary>
    private KeyValuePair<string, SpawnerIsland> currentRespawnIsland = new KeyValuePair<string, SpawnerIsland>();
    private KeyValuePair<string, SpawnerIsland> currentWatchIsland = new KeyValuePair<string, SpawnerIsland>();
    /// <summary>
    /// All zero means not computed yet; GetRect fills it on demand.
    /// </summary>
    private Rect uiRect = Rect.MinMaxRect(0, 0, 0, 0);
    private Vector2 offset = new Vector2();

    public void Reset()
    {
        junk = null;
        junkGuid = string.Empty;
        // Instance count and weight restart from the serialized values, so each ModuleDifficulty
        // Load or Reset begins with fresh odds.
        currentInstances = maxInstances;
        currentWeight = startWeight;
        currentRespawnIsland = new KeyValuePair<string,SpawnerIsland>();
        currentWatchIsland = new KeyValuePair<string,SpawnerIsland>();
        visitedIslands.Clear();
        useWatchAfterLoading = false;
        useRespawnAfterLoading = false;
        spawnerRandomChoices.Clear();
        spawners.Clear();
    }

    public void SetPosition(ModuleDifficulty moduleDifficulty, ModuleData fromModule, TransitionPoint outTransition, TransitionPoint inTransition)
    {
        difficulty = moduleDifficulty;
        // MapColor holds 0–255 channels; for example (255, 128, 0) becomes about (1, 0.5, 0).
        difficultyColor = new Color(difficulty.MapColor.x / 255f, difficulty.MapColor.y / 255f, difficulty.MapColor.z / 255f);
        size = modulePrefab.transform.FindChild("BoxDelimiter").GetComponent<BoxCollider2D>().size;
        // With the prefab at the origin, the world positions of its transition points equal their
        // offsets inside the module, which GetModulePosition subtracts.
        modulePrefab.transform.position = Vector3.zero;
        fromTransition = outTransition;
        position = GetModulePosition(fromModule, outTransition, inTransition);
    }

    public void SetPosition(ModuleDifficulty moduleDifficulty, Vector3 newPosition, ModuleData fromModule, TransitionPoint outTransition)
    {
        // With a null entry point GetModulePosition returns zero, so the given position replaces
        // it while difficulty, colour, size and source exit are still set.
        this.SetPosition(moduleDifficulty, fromModule, outTransition, null);
        position = newPosition;
    }

    public void SetMainSpawner(MapIconType type)
    {
        mapIcon = Manager<MapIconContainer>.Instance.MapIcons[type];
    }

    public void Load(bool useRespawn = false, bool useWatch = false)
    {
        if (module == null)
        {
            // Runs only while no instance exists; after Unload destroys it, Unity reports the
            // destroyed object as null, so the next Load builds a fresh one.
            module = Instantiate(modulePrefab);
            module.Load(this);
            module.transform.position = position;
            LoadMapData();

            // Junk is chosen once per Reset; later loads reuse the stored prefab and guid, and a
            // null pick with a set guid is not retried.
            if (junk == null && string.IsNullOrEmpty(junkGuid))
            {
                junk = JunkManager.Instance.GetJunk(size);
                junkGuid = System.Guid.NewGuid().ToString();
            }

            if (junk != null)
            {
                junkInstance = Instantiate(junk, module.transform.position, module.transform.rotation, module.transform);
                junkInstance.SetGuid(junkGuid);
            }

            // Kept for ShouldSpawn, which calls MainCharacter.FinishRespawn when the stored island
            // spawner asks.
            useRespawnAfterLoading = useRespawn;
            useWatchAfterLoading = useWatch;
        }
    }

    public void Unload()
    {
        if (module != null)
        {
            // Only scene objects are removed; spawner states, visited islands, random choices and
            // the junk choice stay for the next Load.
            DestroyImmediate(module.gameObject);
        }

        if (junkInstance != null)
        {
            DestroyImmediate(junkInstance.gameObject);
        }
    }

    private void LoadMapData()
    {
        // Position becomes a grid index in module sizes plus the map offset, then it is scaled by
        // the frame texture. For example, position (40, 0), size (20, 10), zero offset and a 64×64
        // frame give index (2, 0) and a rect at (2560, 0) sized 1280×640.
        Vector2 moduleIndex = new Vector2((position.x / size.x) + offset.x, (position.y / size.y) + offset.y);
        Vector2 moduleScale = size;
        Vector2 frameTextureSize = new Vector2(
            Manager<MapIconContainer>.Instance.mapFrameTexture.width,
            Manager<MapIconContainer>.Instance.mapFrameTexture.height
            );

        uiRect = new Rect(
            frameTextureSize.x * moduleIndex.x * moduleScale.x,
            frameTextureSize.y * moduleIndex.y * moduleScale.y,
            frameTextureSize.x * moduleScale.x,
            frameTextureSize.y * moduleScale.y
            );
    }

    #region RandomSpawnner

    public void AddRandomSpawnerChoice(string guid, int choice)
    {
        if (spawnerRandomChoices.ContainsKey(guid))
        {
            spawnerRandomChoices[guid] = choice;
        }
        else
        {
            spawnerRandomChoices.Add(guid, choice);
        }
    }

    public bool ContainsRandomSpawnerChoice(string guid)
    {
        return spawnerRandomChoices.ContainsKey(guid);
    }

    public int RandomSpawnerChoice(string guid)
    {
        if (spawnerRandomChoices.ContainsKey(guid))
        {
            return spawnerRandomChoices[guid];
        }
        // A missing entry also gives 0, the same as a stored 0; ContainsRandomSpawnerChoice tells
        // the two apart.
        return 0;
    }

    #endregion

    #region SpawnerStatuses

    public void EnableSpawner(bool state, string guid)
    {
        if (spawners.ContainsKey(guid))
        {
            spawners[guid] = state;
        }
        else
        {
            spawners.Add(guid, state);
        }
    }

    public bool ShouldSpawn(Spawner spawner)
    {
        // If the stored reference is null, it is rebound to the asking spawner. The as-cast yields
        // null for other spawner types, which clears the respawn island.
        if (currentRespawnIsland.Key == spawner.guid)
        {
            if (currentRespawnIsland.Value == null)
            {
                SetRespawnIsland(spawner as SpawnerIsland);
            }
            if (useRespawnAfterLoading)
            {
                MainCharacter.Instance.FinishRespawn(false);
            }
        }
        if (currentWatchIsland.Key == spawner.guid)
        {
            if (currentWatchIsland.Value == null)
            {
                SetWatchIsland(spawner as SpawnerIsland);
            }
            if (useWatchAfterLoading)
            {
                MainCharacter.Instance.FinishRespawn(true);
            }
        }
        // Unknown spawners default to enabled and are recorded, so a later EnableSpawner(false,
        // guid) holds across reloads.
        if (spawners.ContainsKey(spawner.guid))
        {
            return spawners[spawner.guid];
        }
        spawners.Add(spawner.guid, true);
        return true;
    }

    public bool HasRespawnIsland()
    {
        return string.IsNullOrEmpty(currentRespawnIsland.Key) == false;
    }

    public void SetRespawnIsland(SpawnerIsland islandSpawner)
    {
        if (islandSpawner == null)
        {
            currentRespawnIsland = new KeyValuePair<string, SpawnerIsland>(string.Empty, null);
        }
        else
        {
            currentRespawnIsland = new KeyValuePair<string, SpawnerIsland>(islandSpawner.guid, islandSpawner);
        }
    }

    public void SetWatchIsland(SpawnerIsland islandSpawner)
    {
        if (islandSpawner == null)
        {
            currentWatchIsland = new KeyValuePair<string, SpawnerIsland>(string.Empty, null);
        }
        else
        {
            currentWatchIsland = new KeyValuePair<string, SpawnerIsland>(islandSpawner.guid, islandSpawner);
        }
    }

    public Island GetRespawnIsland()
    {
        // Requires a respawn island whose instance exists; with a default pair, Value is null and
        // the dereference fails.
        return currentRespawnIsland.Value.instance.GetComponent<Island>();
    }

    public Island GetWatchIsland()
    {
        return currentWatchIsland.Value.instance.GetComponent<Island>();
    }

    #endregion

    public Vector2 GetModulePosition(ModuleData fromModule, TransitionPoint outTransition, TransitionPoint inTransition)
    {
        // Any null argument yields the origin; the overload taking newPosition relies on this.
        if (fromModule == null || outTransition == null || inTransition == null)
        {
            return Vector2.zero;
        }

        // Worked case: exit at (10, 5), source module at (0, 0), direction RIGHT, size (20, 10)
        // and entry offset (−10, 5). Then x = 10 + 10 = 20 and y = 5 − 5 = 0, so this module's
        // centre is (20, 0).
        Vector2 position = outTransition.transform.position;
        position.x += fromModule.position.x;
        position.y += fromModule.position.y;
        if (outTransition.direction == TransitionPoint.Direction.UP)
        {
            position.y += size.y / 2;
            position.x -= inTransition.transform.position.x;
        }
        else if (outTransition.direction == TransitionPoint.Direction.DOWN)
        {
            position.y -= size.y / 2;
            position.x -= inTransition.transform.position.x;
        }
        else if (outTransition.direction == TransitionPoint.Direction.LEFT)
        {
            position.x -= size.x / 2;
            position.y -= inTransition.transform.position.y;
        }
        else if (outTransition.direction == TransitionPoint.Direction.RIGHT)
        {
            position.x += size.x / 2;
            position.y -= inTransition.transform.position.y;
        }
        return position;
    }

    public List<TransitionPoint> InTransitionPointsFromDirection(TransitionPoint.Direction direction)
    {
        // Used by GetModule to find the entries facing a given exit; the prefab is read again on
        // every call.
        List<TransitionPoint> prefabTransitionPoint = modulePrefab.TransitionPoints(true);
        List<TransitionPoint> acceptedTransitionPoint = new List<TransitionPoint>();

        for (int i = 0; i < prefabTransitionPoint.Count; i++)
        {
            if (prefabTransitionPoint[i].direction == direction)
            {
                acceptedTransitionPoint.Add(prefabTransitionPoint[i]);
            }
        }

        return acceptedTransitionPoint;
    }

    public void VisitIsland(string guid)
    {
        // Keeps the list free of duplicates; IsModuleVisited then means at least one island was
        // visited since Reset.
        if (visitedIslands.Contains(guid) == false)
        {
            visitedIslands.Add(guid);
        }
    }

    public bool HasVisisitedIsland(string guid)
    {
        return visitedIslands.Contains(guid);
    }

    public bool IsModuleVisited()
    {
        return visitedIslands.Count != 0;
    }

    public void AddOffsetMapPosition(Vector2 deltaOffset)
    {
        // Shifts add up, but uiRect is recomputed only on the next Load or when GetRect finds it
        // all zero, so a cached rect keeps the old offset.
        offset.x += deltaOffset.x;
        offset.y += deltaOffset.y;
    }

    public Rect GetRect()
    {
        if (uiRect.x == 0 && uiRect.y == 0 && uiRect.width == 0 && uiRect.height == 0)
        {
            LoadMapData();
        }
        return uiRect;
    }


    #region Gets

    public Color GetDifficultyColor()
    {
        return difficultyColor;
    }

    public Sprite GetMapIcon()
    {
        return mapIcon;
    }

    public MapIconType GetMapIconType()
    {
        return mapIconType;
    }

    #endregion

}
