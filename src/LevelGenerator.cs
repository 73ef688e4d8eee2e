/*
 * Builds the level as a graph of modules, grown from one starter or tutorial module through
 * transition points, then streams modules in and out around the main character each frame.
 * Difficulties are loaded as copies of resource assets, sorted, and used in order. Each one yields
 * modules until its StartModule plus totalModules budget is reached, and then a transition module
 * moves generation on to the next. Each generated level is checked and, if invalid, thrown away
 * through Reset and built again. allModules holds every generated ModuleData, and after generation
 * each also sits in either loadedModules or unloadedModules.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI;

public class LevelGenerator : MonoBehaviour
{
	/// <summary>
	/// Distance from the character, in world units, beyond which a loaded module is unloaded and
	/// within which an unloaded one is loaded again. The unload test measures to the module's
	/// transform; the reload test measures to the stored position.
	/// </summary>
	private float MODULE_DISTANCE_THRESHOLD = 50.0f;

	private static LevelGenerator instance = null;
	public static LevelGenerator Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (LevelGenerator)FindObjectOfType(typeof(LevelGenerator));
            }
            return instance;
        }
    }
    
    private List<ModuleDifficulty> difficulties = new List<ModuleDifficulty>();
    private List<ModuleData> loadedModules = new List<ModuleData>();
    private List<ModuleData> unloadedModules = new List<ModuleData>();
    private List<ModuleData> allModules = new List<ModuleData>();

	/// <summary>
	/// Number of frames in a row the character must be outside every loaded module's rectangle
	/// before it takes an out-of-screen hit.
	/// </summary>
	private const int OUT_OF_SCREEN_COUNT = 5;
	private int currentOutOfScreenCount = 0;

	private ModuleDifficulty tutorialDifficulty;
	private ModuleDifficulty starterDifficulty;
	private ModuleDifficulty transitionDifficulty;
	/// <summary>
	/// Index into the sorted difficulties list. Once it reaches the list's count, GetModule stops
	/// placing modules.
	/// </summary>
	private int currentDifficulty = 0;
	private ModuleData currentModule = null;
	/// <summary>
	/// Modules placed so far, counting the first one. It is compared against the current
	/// difficulty's StartModule plus totalModules to decide when to switch to a transition.
	/// </summary>
	private int moduleCount = 0;

	public static event GenericEventHandler OnGenerationFinished;

	//When set to true, will not unload modules and will spawn everything from the first island. Don't use in release
	public bool HACK_KEEP_EVERYTHING = false;

	[HideInInspector]
	public MapIconContainer MapIcons;

	/// <summary>
	/// Tag that IsLevelValid looks for on module prefabs.
	/// </summary>
	public string Janice_Tag = "Janice";

	/// <summary>
	/// Keeps Update idle until CreateLevel has finished. Reset clears it again before generation
	/// starts over.
	/// </summary>
	private bool activated = false;

    
    void Awake()
    {
        // Makes sure a Universe component exists, creating an empty object to hold one if none is
        // found.
        Universe universe = (Universe)FindObjectOfType(typeof(Universe));
        if(universe == null)
        {
            GameObject universeObject = new GameObject("Universe");
            universeObject.AddComponent<Universe>();
        }
    }
    
	IEnumerator Start ()
	{
		this.MapIcons = this.GetComponent<MapIconContainer>();
		// Generation waits, polling every 0.1 s, until a preference profile is active.
		// Difficulties must be loaded before the first level is created.
		while (Preference.ActiveProfile == null)
		{
			yield return new WaitForSeconds(0.1f);
		}

		this.LoadDifficulties();
		this.CreateLevel();
	}

	void Update()
	{
		if (!this.activated)
		{
			return;
		}

		Vector3 mainCharacterPosition = MainCharacter.Instance.transform.position;
		mainCharacterPosition.z = 0;

		bool characterInScreen = false;
		// A single pass both tests whether the character lies in a loaded module's rectangle
		// (centre position minus half the size) and unloads far modules. The rectangle test stops
		// after the first hit, but unloading goes on over the whole list. Removing at i and then
		// decrementing keeps the loop from skipping the entry that moves into that slot.
		for (int i = 0; i < this.loadedModules.Count; i++)
		{
			if (!characterInScreen)
			{
				Rect moduleRect = new Rect(this.loadedModules[i].position.x - this.loadedModules[i].size.x/2, this.loadedModules[i].position.y - this.loadedModules[i].size.y/2, this.loadedModules[i].size.x, this.loadedModules[i].size.y);
				characterInScreen = moduleRect.Contains(mainCharacterPosition);
			}

			// The current module is never unloaded, however far away it is.
			if (!HACK_KEEP_EVERYTHING && this.currentModule != this.loadedModules[i] && Vector3.Distance(MainCharacter.Instance.transform.position, this.loadedModules[i].module.transform.position) > this.MODULE_DISTANCE_THRESHOLD)
			{
				this.unloadedModules.Add(this.loadedModules[i]);
				this.loadedModules[i].Unload();
				this.loadedModules.RemoveAt(i);
				i--;
			}
		}

		if (characterInScreen)
		{
			// Coming back after a hit, five frames or more out, revives the character before the
			// counter resets.
			if (this.currentOutOfScreenCount >= OUT_OF_SCREEN_COUNT)
			{
				MainCharacter.Instance.Revive();
			}

			this.currentOutOfScreenCount = 0;
		}
		else
		{
			this.currentOutOfScreenCount++;
			// Hits once, at the fifth frame out; the count goes on, so the return revives.
			if (this.currentOutOfScreenCount == OUT_OF_SCREEN_COUNT)
			{
				MainCharacter.Instance.OutOfScreenHit();
			}
		}

		// Reloads happen after the on-screen check, so a module brought back this frame is only
		// tested for containment on the next frame.
		for (int i = 0; i < this.unloadedModules.Count; i++)
		{
			if (Vector3.Distance(MainCharacter.Instance.transform.position, this.unloadedModules[i].position) < this.MODULE_DISTANCE_THRESHOLD)
			{
				this.loadedModules.Add(this.unloadedModules[i]);
				this.unloadedModules[i].Load();
				this.unloadedModules.RemoveAt(i);
				i--;
			}
		}
	}

	#region Respawn

    /// <summary>
    /// Takes the respawn or watch module from RespawnManager and loads it with the same flags. If
    /// both flags are false, the existing current module is loaded again.
    /// </summary>
    public void Respawn(bool useRespawn, bool useWatch)
	{
		this.currentOutOfScreenCount = 0;

        if (useRespawn)
        {
            this.currentModule = RespawnManager.Instance.CurrentRespawnModule();
        }
        else if (useWatch)
        {
            this.currentModule = RespawnManager.Instance.CurrentWatchModule();
        }

        this.currentModule.Load(useRespawn, useWatch);
	}

	#endregion

	/// <summary>
	/// Restores every difficulty, empties the module lists, unloads each generated module and then
	/// generates a new level at once. The character is detached from its parent before any module
	/// is unloaded. transitionDifficulty is checked first because it only exists when a resource
	/// named Transition was loaded.
	/// </summary>
	public void Reset()
	{
		this.activated = false;
		this.tutorialDifficulty.Reset();
		this.starterDifficulty.Reset();
		if (this.transitionDifficulty)
		{
			this.transitionDifficulty.Reset();
		}
		for (int i = 0; i < this.difficulties.Count; i++)
		{
			this.difficulties[i].Reset();
		}
        
        this.moduleCount = 0;
        this.currentDifficulty = 0;
        this.currentModule = null;
		
		MainCharacter.Instance.transform.parent = null;        
        this.loadedModules.Clear();
        this.unloadedModules.Clear();

		for (int i = 0; i < this.allModules.Count; i++)
		{
			this.allModules[i].Unload();
		}
		this.allModules.Clear();


		CameraBackground.Instance.Reset();
		CreateLevel();
	}

	private void LoadDifficulties()
	{
		this.difficulties.Clear();

		// The assets are instantiated, so Reset and generation change copies and not the loaded
		// assets. Disabled entries are skipped. The names Transition, Starter and Tutorial fill
		// their own slots, and any other name goes into the ordered list. If two assets share one
		// of the special names, the later one in load order wins.
		ModuleDifficulty[] difficultyInstances = Resources.LoadAll<ModuleDifficulty>(ModuleDifficulty.RESOURCE_PATH);
		for(int i = 0; i < difficultyInstances.Length; i++)
		{
			if (!difficultyInstances[i].disabled)
			{
				if (difficultyInstances[i].name == "Transition")
				{
					this.transitionDifficulty = Instantiate(difficultyInstances[i]);
				}
				else if (difficultyInstances[i].name == "Starter")
				{
					this.starterDifficulty = Instantiate(difficultyInstances[i]);
				}
				else if (difficultyInstances[i].name == "Tutorial")
				{
					this.tutorialDifficulty = Instantiate(difficultyInstances[i]);
				}
				else
				{
					this.difficulties.Add(Instantiate(difficultyInstances[i]));
				}
			}
		}

		// Sorted with CompareDifficulty, so currentDifficulty steps through the difficulties in
		// that order.
		this.difficulties.Sort(new System.Comparison<ModuleDifficulty>(ModuleDifficulty.CompareDifficulty));
	}

	private void CheckLoadedDifficulties()
	{
		// After the tutorial, the tutorial difficulty is unloaded and every other one is loaded.
		// Before it, only the tutorial difficulty is loaded.
		if (MainCharacter.Instance.IsTutorialComplete)
		{
			this.tutorialDifficulty.Unload();
			this.starterDifficulty.Load();
			this.transitionDifficulty.Load();
			for (int i = 0; i < this.difficulties.Count; i++)
			{
				this.difficulties[i].Load();
			}
		}
		else
		{
			this.tutorialDifficulty.Load();
		}
	}

	private void CreateLevel()
	{
		this.CheckLoadedDifficulties();

		StartGrid();

		// Compute the max citizen possible
		for (int i = 0; i < this.allModules.Count; i++)
		{
			ScoreManager.MaxCitizen += this.allModules[i].nbCitizen;
		}

		// Reset calls CreateLevel again, so generation repeats until IsLevelValid passes. The
		// return keeps this call from spawning the character on the discarded level.
		if (!this.IsLevelValid())
		{
			Debug.Log("Reloaded level as it was not valid: ");
			this.Reset();
			return;
		}
		
		Debug.Log("Valid level with " + GetModuleCountWithPriority(1) + " easy, " + GetModuleCountWithPriority(2) + " medium, " + GetModuleCountWithPriority(3) + " hard, " + GetModuleCountWithMapIcon(MapIconType.JANICE) + " janice, " + ScoreManager.MaxCitizen + " citizens, " + GetModuleCountWithMapIcon(MapIconType.GAMCHA) + " gasha machines, " + GetModuleCountWithMapIcon(MapIconType.MAGIC_BALL) + " 8ball.");

		// The character spawns at the starter point of the island created by the spawner tagged
		// StarterIslandSpawner, and that island is marked as the current checkpoint.
		GameObject tutorialSpawner = GameObject.FindGameObjectWithTag("StarterIslandSpawner");
		IslandCheckpoint checkpoint = tutorialSpawner.GetComponent<SpawnerIsland>().instance.GetComponent<IslandCheckpoint>();
		checkpoint.SetOnThisIsland(true);
		MainCharacter.Instance.Spawn(checkpoint.starterPoint, true);

		// After the tutorial, the sponsor prompt shows only when a sponsor is available and the
		// player holds no REMOTE item.
		if(MainCharacter.Instance.IsTutorialComplete
			&& Manager<PublicityManager>.Instance.HasSponsor()
			&& Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity == 0)
		{
			UIManager.ShowView<ShopSponsorPrompt>(ViewLayers.Prompt);
		}

		this.activated = true;
	}

	/// <summary>
	/// A level is valid when some module's prefab carries the Janice tag and the citizen total is
	/// between 1 and 5. Before the tutorial is complete, every level is valid. For example, a level
	/// with one Janice module and MaxCitizen 6 fails and is built again.
	/// </summary>
	private bool IsLevelValid()
	{
		bool isValid = false;
		for (int i = 0; i < this.allModules.Count; i++)
		{
			if (this.allModules[i].modulePrefab.tag == Instance.Janice_Tag)
			{
				isValid = true;
			}
		}

		if (ScoreManager.MaxCitizen == 0 || ScoreManager.MaxCitizen > 5)
		{
			isValid = false;
		}

		if (!MainCharacter.Instance.IsTutorialComplete)
		{
			isValid = true;
		}

		return isValid;
	}

	public void StartGrid()
	{		
		// transitions and models are parallel lists: entry i is an open transition point and the
		// module that owns it.
		List<TransitionPoint> transitions = new List<TransitionPoint>();
		List<ModuleData> models = new List<ModuleData>();
		
		if (MainCharacter.Instance.IsTutorialComplete)
		{
			this.currentModule = starterDifficulty.GetModule(null, null, null, this.allModules);
		}
		else
		{
			this.currentModule = this.tutorialDifficulty.GetModule(null, null, null, this.allModules);
		}

		// The first module is placed with no source module or transition point, and it is always
		// loaded and made current.
		this.currentModule.SetPosition(this.starterDifficulty, null, null, null);
		this.currentModule.Load();
		this.loadedModules.Add(this.currentModule);
		this.allModules.Add(this.currentModule);



		this.moduleCount++;

		if (MainCharacter.Instance.IsTutorialComplete)
		{
			List<TransitionPoint> transitionPoints = this.currentModule.modulePrefab.TransitionPoints(false);
			for (int i = 0; i < transitionPoints.Count; i++)
			{
				transitions.Add(transitionPoints[i]);
				models.Add(this.currentModule);
			}

			// The for loop also reaches points appended during the same pass. Entries are removed
			// only when no module fits them, and both lists are emptied when a transition module
			// is placed or the difficulties run out; that is what ends the while loop.
			while (transitions.Count > 0)
			{
				for (int i = 0; i < transitions.Count; i++)
				{
					TransitionPoint transitionData = transitions[i];
					ModuleData fromModule = models[i];
					transitionData.transitionModuleData = this.GetModule(fromModule, transitionData, ref transitions, ref models, ref i);

					if (transitionData.transitionModuleData != null)
					{		
						// Only modules attached to the current (first) module are loaded at once.
						// The rest wait in unloadedModules until Update brings them in by
						// distance.
						if (fromModule == this.currentModule || HACK_KEEP_EVERYTHING)
						{
							transitionData.transitionModuleData.Load();
							this.loadedModules.Add(transitionData.transitionModuleData);
						}
						else
						{
							this.unloadedModules.Add(transitionData.transitionModuleData);
						}

						List<TransitionPoint> newTransitions = transitionData.transitionModuleData.modulePrefab.TransitionPoints(false);
						for (int j = 0; j < newTransitions.Count; j++)
						{
							transitions.Add(newTransitions[j]);
							models.Add(transitionData.transitionModuleData);
						}
	
						this.allModules.Add(transitionData.transitionModuleData);
					}
				}
			}
		}
		else
		{
			// Before the tutorial is complete, only the first module is built, and the starter
			// island's reveal runs instead.
			GameObject tutorialSpawner = GameObject.FindGameObjectWithTag("StarterIslandSpawner");
			TutorialRevealIsland revealIsland = tutorialSpawner.GetComponent<TutorialRevealIsland>();
			revealIsland.HideAndReveal(false);
		}

		ScoreManager.MaxCitizen = this.GetCitizenCount();

        // Fires after every StartGrid, including runs whose level is later rejected and built
        // again.
        if (OnGenerationFinished != null)
        {
            OnGenerationFinished();
        }
	}

	/// <summary>
	/// Counts generated modules whose difficulty has the given priority. CreateLevel logs
	/// priorities 1, 2 and 3 as easy, medium and hard.
	/// </summary>
	public int GetModuleCountWithPriority(int priority)
	{
		int result = 0;

		for (int i = 0; i < this.allModules.Count; i++)
		{
			if (this.allModules[i].difficulty.priority == priority)
			{
				result++;
			}
		}

		return result;
	}

	public int GetModuleCountWithMapIcon(MapIconType icon)
	{
		int result = 0;

		for (int i = 0; i < this.allModules.Count; i++)
		{
			if (this.allModules[i].GetMapIconType() == icon)
			{
				result++;
			}
		}

		return result;
	}

	/// <summary>
	/// Counts citizen spawners under each module's prefab that currently hold a spawned instance,
	/// so spawners in unloaded modules, or ones whose Spawn returned early, add nothing.
	/// </summary>
	public int GetCitizenCount()
	{
		int result = 0;
		for (int i = 0; i < this.allModules.Count; i++)
		{
			SpawnerCitizen[] citizens = this.allModules[i].modulePrefab.GetComponentsInChildren<SpawnerCitizen>();
			for (int j = 0; j < citizens.Length; j++)
			{
				if (citizens[j].instance != null)
				{
					result++;
				}
			}
		}
		return result;
	}

	public void SetGUIDs()
	{
	}

	/// <summary>
	/// Chooses the next module for one open transition point. Below the current difficulty's
	/// StartModule plus totalModules, that difficulty supplies the module. At or past that budget
	/// the transition difficulty is asked, and on success generation moves to the next difficulty,
	/// whose StartModule becomes the current count. Both open lists are then emptied, so growth
	/// goes on only from the transition module's own points. For example, StartModule 1 and
	/// totalModules 4 serve moduleCount 1 to 4, and at 5 the transition difficulty is asked.
	/// </summary>
	private ModuleData GetModule(ModuleData fromModule, TransitionPoint transitionData, ref List<TransitionPoint> transitions, ref List<ModuleData> fromModuleList, ref int index)
	{
		ModuleData result = null;

		// Once every difficulty is used up, emptying both lists ends StartGrid's while loop.
		if (this.currentDifficulty >= this.difficulties.Count)
		{
			fromModuleList.Clear();
			transitions.Clear();
			return null;
		}

		if (this.moduleCount >= this.difficulties[this.currentDifficulty].StartModule + this.difficulties[this.currentDifficulty].totalModules)
		{
			result = this.transitionDifficulty.GetModule(transitionData.cantSpawnModules, fromModule, transitionData, this.allModules);

			if(result != null)
			{
				this.currentDifficulty++;
				if (this.currentDifficulty < this.difficulties.Count)
				{
					difficulties[this.currentDifficulty].StartModule = this.moduleCount;
				}
				transitions.Clear();
				fromModuleList.Clear();
			}
		}
		else
		{
			result = this.difficulties[this.currentDifficulty].GetModule(transitionData.cantSpawnModules, fromModule, transitionData, this.allModules);
		}

		// A point that nothing can fill is dropped from both parallel lists. index is stepped back
		// so the caller's loop does not skip the entry that moves into its slot.
		if (result == null)
		{
			transitions.RemoveAt(index);
			fromModuleList.RemoveAt(index);
			index--;
		}
		else
		{
			this.moduleCount++;
		}

		return result;
	}

	public void SetCurrentModule(ModuleData moduleData)
    {
		this.currentModule = moduleData;
    }
    
    public ModuleData GetCurrentModule()
    {
        return this.currentModule;
    }
    
    /// <summary>
    /// Returns the live list rather than a copy, so callers see generation state and can change it.
    /// </summary>
    public List<ModuleData> GetAllModules()
    {
        return this.allModules;
    }
    
    /// <summary>
    /// id is a position in allModules, in generation order, with the first module at 0.
    /// </summary>
    public ModuleData GetModule(int id)
    {
        return this.allModules[id];
    }
}
