/*
 * Defines one difficulty band: its module assets, background, priority and the range for its
 * module count. Load clones every module asset so that picks and weights change only the clones.
 * Reset restarts the clones, and Unload destroys them with their loaded modules. GetModule chooses
 * the next module for an exit by filtering on instances left, ignore list, fitting entries and
 * overlap, drawing by weight, and returning a fresh clone at the computed position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ModuleDifficulty : ScriptableObject
{
    // Gets
    public SpriteRenderer backgroundInstance { get; set; }
    public int totalModules { get; private set; }
    public int StartModule { get { return startModule; } set { startModule = value; } }
    public Vector3 MapColor { get { return mapColor; } }
    public bool Loaded { get; private set; }

    [HideInInspector]
    public const string RESOURCE_PATH = "Generator/Difficulties";

    // Serialized Members
    public SpriteRenderer backgroundPrefab;
    public List<ModuleData> moduleData = new List<ModuleData>();
    public bool disabled = false;
    public int priority = 0;
    public int startAt;
    public int stopAt;
    public int islandScore;

    // Private Members
    private ModuleData[] instantiatedModuleData;
    private int startModule = 0;
    [SerializeField]
    private Vector3 mapColor;

    public void Load()
    {
        if (Loaded)
        {
            return;
        }

        // The int form of Random.Range excludes the upper end, so totalModules lies in startAt up
        // to stopAt − 1.
        totalModules = Random.Range(startAt, stopAt);

        instantiatedModuleData = new ModuleData[moduleData.Count];
        for (int i = 0; i < instantiatedModuleData.Length; i++)
        {
            instantiatedModuleData[i] = Instantiate(moduleData[i]);
            instantiatedModuleData[i].Reset();
            // Strips the clone suffix so names match ignore-list entries and fromModule.name in
            // GetModule.
            instantiatedModuleData[i].name = instantiatedModuleData[i].name.Replace("(Clone)", string.Empty);
        }

        // The background survives Reset and is built only while none exists; Unity treats a
        // destroyed one as null, so Load after Unload builds another.
        if (backgroundPrefab != null && backgroundInstance == null)
        {
            backgroundInstance = Instantiate(backgroundPrefab);
            backgroundInstance.sortingOrder = -1002;
            backgroundInstance.transform.parent = CameraManager.Instance.backgroundCamera.transform;
            backgroundInstance.transform.localEulerAngles = Vector3.zero;
            backgroundInstance.transform.localScale = Vector3.one;
            backgroundInstance.transform.position = Vector3.forward * 9f;
        }

        Loaded = true;
    }

    public void Unload()
    {
        if (Loaded == false)
        {
            return;
        }

        for (int i = 0; i < instantiatedModuleData.Length; i++)
        {
            instantiatedModuleData[i].Unload();
            // The clone's Unload removes its module and junk objects before the clone itself is
            // destroyed.
            DestroyImmediate(instantiatedModuleData[i]);
        }

        if (backgroundInstance != null)
        {
            DestroyImmediate(backgroundInstance.gameObject);
        }

        Loaded = false;
    }

    public void Reset()
    {
        if (Loaded == false)
        {
            return;
        }

        for (int i = 0; i < instantiatedModuleData.Length; i++)
        {
            instantiatedModuleData[i].Reset();
        }

        if (backgroundInstance != null)
        {
            backgroundInstance.sortingOrder = -1002;
            backgroundInstance.transform.parent = CameraManager.Instance.backgroundCamera.transform;
            backgroundInstance.transform.localEulerAngles = Vector3.zero;
            backgroundInstance.transform.localScale = Vector3.one;
            backgroundInstance.transform.position = Vector3.forward * 9f;
        }
    }

    public ModuleData GetModule(List<string> ignoreList, ModuleData fromModule, TransitionPoint data, List<ModuleData> allModules)
    {
        int totalWeight = 0;
        List<ModuleData> acceptedModulesToSpawn = new List<ModuleData>();

        for (int i = 0; i < instantiatedModuleData.Length; i++)
        {
            bool accept = true;
            // Clones with no instances left are skipped with no weight change; -1 never reaches 0.
            if (instantiatedModuleData[i].currentInstances == 0)
            {
                continue;
            }

            if (ignoreList != null)
            {
                for (int j = 0; j < ignoreList.Count; j++)
                {
                    if (instantiatedModuleData[i].name == ignoreList[j])
                    {
                        accept = false;
                        break;
                    }
                }
            }

            // Tries each of the clone's entries that faces the exit, positioning the clone against
            // it. The first position clear of every placed module wins and stays on the clone. If
            // all fail, accept ends false and the clone keeps the last tried position.
            if (accept && data != null)
            {
                List<TransitionPoint> prefabTransitionPoint = instantiatedModuleData[i].InTransitionPointsFromDirection(GetInverseTransitionDirection(data));

                for (int j = 0; j < prefabTransitionPoint.Count; j++)
                {
                    // Each entry is judged on its own.
                    accept = true;
                    instantiatedModuleData[i].SetPosition(this, fromModule, data, prefabTransitionPoint[j]);
                    Rect selfRect = new Rect(
                        instantiatedModuleData[i].position.x - instantiatedModuleData[i].size.x / 2,
                        instantiatedModuleData[i].position.y - instantiatedModuleData[i].size.y / 2,
                        instantiatedModuleData[i].size.x,
                        instantiatedModuleData[i].size.y
                        );

                    for (int k = 0; k < allModules.Count; k++)
                    {
                        // Also rejected when both carry the tag held by LevelGenerator.Instance
                        // and the placed one belongs to this difficulty, so a second such module
                        // is refused.
                        if (instantiatedModuleData[i].modulePrefab.tag == LevelGenerator.Instance.Janice_Tag &&
                            allModules[k].modulePrefab.tag == LevelGenerator.Instance.Janice_Tag &&
                            instantiatedModuleData[i].difficulty.name == allModules[k].difficulty.name &&
                            allModules[k].difficulty == this)
                        {
                            accept = false;
                            break;
                        }

                        Rect otherRect = new Rect(
                            allModules[k].position.x - allModules[k].size.x / 2,
                            allModules[k].position.y - allModules[k].size.y / 2,
                            allModules[k].size.x,
                            allModules[k].size.y
                            );

                        if (RectContainsRect(selfRect, otherRect))
                        {
                            accept = false;
                            break;
                        }
                    }

                    if (accept)
                    {
                        break;
                    }
                }

                if (prefabTransitionPoint.Count == 0)
                {
                    accept = false;
                }
            }

            // Without an exit, every clone with instances left is listed, ignored names included.
            // Weights and totalWeight are untouched, so randWeight below is 1.
            if (data == null)
            {
                acceptedModulesToSpawn.Add(instantiatedModuleData[i]);
            }
            else if (accept)
            {
                // currentSpawnMax becomes the running total, so each accepted clone owns the range
                // above the previous total; a zero or negative weight gets -1 and can't be drawn.
                if (instantiatedModuleData[i].currentWeight > 0)
                {
                    totalWeight += instantiatedModuleData[i].currentWeight;
                    instantiatedModuleData[i].currentSpawnMax = totalWeight;
                }
                else
                {
                    instantiatedModuleData[i].currentSpawnMax = -1;
                }

                acceptedModulesToSpawn.Add(instantiatedModuleData[i]);
            }
            else
            {
                // Rejected clones gain weight with no maxWeight cap, which raises their odds in
                // later calls.
                instantiatedModuleData[i].currentWeight++;
                instantiatedModuleData[i].currentSpawnMax = -1;
            }
        }

        // Worked draw: A (weight 3) and B (weight 2) have currentSpawnMax 3 and 5. randWeight lies
        // in 1..5; with 4, A is passed and its weight rises to 4 if below maxWeight. B is picked
        // and its weight drops to 1.
        int randWeight = UnityEngine.Random.Range(1, totalWeight + 1);
        ModuleData toSpawn = null;
        for (int i = 0; i < acceptedModulesToSpawn.Count; i++)
        {
            if (toSpawn == null && randWeight <= acceptedModulesToSpawn[i].currentSpawnMax)
            {
                // A match whose name equals fromModule's is passed over with no weight change, and
                // the next listed clone whose total is large enough takes the pick.
                if (acceptedModulesToSpawn[i].name != fromModule.name)
                {
                    toSpawn = acceptedModulesToSpawn[i];
                    acceptedModulesToSpawn[i].currentWeight--;
                }
            }
            else if (acceptedModulesToSpawn[i].currentWeight < acceptedModulesToSpawn[i].maxWeight)
            {
                acceptedModulesToSpawn[i].currentWeight++;
            }
        }

        // Fallback when no draw succeeded: a uniform pick, its weight cut by 2, with no name check
        // against fromModule.
        if (toSpawn == null && acceptedModulesToSpawn.Count > 0)
        {
            toSpawn = acceptedModulesToSpawn[UnityEngine.Random.Range(0, acceptedModulesToSpawn.Count)];
            toSpawn.currentWeight -= 2;
        }

        if (toSpawn != null)
        {
            // The result is a further clone placed at the position found for the template, so
            // placements can share one template; only the template's instance count drops.
            ModuleData placedModule = Instantiate(toSpawn);
            placedModule.SetPosition(this, toSpawn.position, fromModule, data);
            placedModule.name = placedModule.name.Replace("(Clone)", string.Empty);

            if (toSpawn.currentInstances > 0)
            {
                toSpawn.currentInstances--;
            }

            return placedModule;
        }

        return null;
    }

    public static bool RectContainsRect(Rect firstRect, Rect secondRect)
    {
        // True when any corner of either rectangle lies inside the other, as tested by
        // Rect.Contains.
        Vector2 bottomLeft = new Vector2(secondRect.xMin, secondRect.yMin);
        Vector2 topLeft = new Vector2(secondRect.xMin, secondRect.yMax);
        Vector2 bottomRight = new Vector2(secondRect.xMax, secondRect.yMin);
        Vector2 topRight = new Vector2(secondRect.xMax, secondRect.yMax);
        if (firstRect.Contains(bottomLeft) || firstRect.Contains(topLeft) ||
            firstRect.Contains(bottomRight) || firstRect.Contains(topRight))
        {
            return true;
        }

        bottomLeft = new Vector2(firstRect.xMin, firstRect.yMin);
        topLeft = new Vector2(firstRect.xMin, firstRect.yMax);
        bottomRight = new Vector2(firstRect.xMax, firstRect.yMin);
        topRight = new Vector2(firstRect.xMax, firstRect.yMax);
        return secondRect.Contains(bottomLeft) || secondRect.Contains(topLeft) ||
               secondRect.Contains(bottomRight) || secondRect.Contains(topRight);
    }

    public static TransitionPoint.Direction GetInverseTransitionDirection(TransitionPoint currentPoint)
    {
        // DOWN and CENTER both map to UP, the default.
        TransitionPoint.Direction toReturn = TransitionPoint.Direction.UP;
        if (currentPoint.direction == TransitionPoint.Direction.UP)
        {
            toReturn = TransitionPoint.Direction.DOWN;
        }
        else if (currentPoint.direction == TransitionPoint.Direction.RIGHT)
        {
            toReturn = TransitionPoint.Direction.LEFT;
        }
        else if (currentPoint.direction == TransitionPoint.Direction.LEFT)
        {
            toReturn = TransitionPoint.Direction.RIGHT;
        }
        return toReturn;
    }

    /// <summary>
    /// Ascending by priority, usable as a Comparison for List.Sort.
    /// </summary>
    public static int CompareDifficulty(ModuleDifficulty x, ModuleDifficulty y)
    {
        if (x.priority > y.priority)
        {
            return 1;
        }
        if (x.priority < y.priority)
        {
            return -1;
        }
        return 0;
    }
}
