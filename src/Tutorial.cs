/*
 * Base component for one step of a scripted tutorial. Steps share static progress,
 * CurrentTutorialID and the count of enabled steps, and a step starts only once the shared ID has
 * reached its own tutorialID. TryActivate waits for the HUD, and Activate then empties four
 * inventory items, disables the inventory and hooks objective landing and rewind. After a short
 * delay it shows the hint and starts rewinding the character off wrong islands. Subclasses watch
 * for the taught action, call OnActionStarted to hide the hint, and call OnActionFinished to
 * advance the shared ID and chain to the next step.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private TutorialData tutorialData;

    [SerializeField]
    private SpawnerIsland objectiveIsland;

    [SerializeField]
    bool enable = true;
    [SerializeField]
    bool rewindOnLandWrongIsland = true;
    [SerializeField]
    bool showTutorialOnActivate = true;
    
    [SerializeField]
    private int tutorialID = 0;
    private bool isActive = false;
    private bool isFinished = false;
    
    [SerializeField]
    private Transform tutorialFocus;

    [SerializeField]
    private Vector2 tutorialFocusOffset;

    public static int CurrentTutorialID = 0;

    /// <summary>
    /// Loaded once from Resources and kept in a static field, so later steps and scene loads reuse
    /// it.
    /// </summary>
    private static TutorialData wrongIslandData = null;

    /// <summary>
    /// Counts enabled steps as their Start runs; the steps' Awake sets it back to zero first, so
    /// each tutorial level counts its own.
    /// </summary>
    private static int totalTutorialCount = 0;

    static Tutorial instance = null;
    /// <summary>
    /// Lazily finds some Tutorial in the scene and caches it; with several steps present, it is
    /// whichever one FindObjectOfType returns.
    /// </summary>
    public static Tutorial Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Tutorial)FindObjectOfType(typeof(Tutorial));
            }
            return instance;
        }
    }

    public TutorialData TutorialData 
    {
        get { return tutorialData; }
        protected set { tutorialData = value; }
    }

    /// <summary>
    /// Every step resets the shared progress in Awake; Unity runs the Awake calls of a loaded scene
    /// before its Start calls, so the counting in Start starts from zero.
    /// </summary>
    void Awake()
    {
        CurrentTutorialID = 0;
        totalTutorialCount = 0;
    }

    private void Start()
    {
        if (enable)
        {
            totalTutorialCount++;
        }

        if (wrongIslandData == null)
        {
            wrongIslandData = (TutorialData)Resources.Load("Tutorials/TutorialWrong");
        }
    }

    public void TryActivate()
    {
        if (isFinished || isActive || !enable)
        {
            return;
        }

        // A step whose ID is ahead of the shared progress stays dormant until an earlier step
        // finishes and calls TryActivate on it.
        if (CurrentTutorialID < tutorialID)
        {
           return;
        }
        else
        {
            StartCoroutine(ActivateAsync());
        }
    }

    IEnumerator ActivateAsync()
    {
        // Activate and the hint display use HUD.Instance, so activation waits frame by frame until
        // the HUD exists.
        while (HUD.Instance == null)
        {
            yield return null;
        }

        Activate();
    }

    protected virtual void Activate()
    {
        //Make sure we have all inventory item empty, this is because we need the player to interact with inventory first
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Quantity = 0;
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Quantity = 0;
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity = 0;
        Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity = 0;

        SetFocusPoint(MainCharacter.Instance.transform);
        SetFocusPointOffset(Vector2.zero);
        HUD.Instance.DisableInventory();

        // The objective island is optional; without one, only a subclass override can detect
        // completion.
        if (objectiveIsland)
        {
            objectiveIsland.OnLanding += OnObjectiveLanded;
        }

        MainCharacter.Instance.OnRewindCompleted += OnRewindCompleted;
        MainCharacter.Instance.UsingWatch = true;

        // isActive becomes true only after the hint is shown, so OnActiveUpdate and rewind
        // re-showing do nothing during the delay. Without the hint, the wrong-island rewind hook
        // is never added.
        if (showTutorialOnActivate)
        {
            StartCoroutine(ShowTutorialIn(0.5f));
        }
        else
        {
            isActive = true;
        }
    }

    IEnumerator ShowTutorialIn(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        while (HUD.Instance == null)
        {
            yield return new WaitForSeconds(seconds);
        }

        // Removing the handler first keeps a repeated activation from subscribing it twice.
        MainCharacter.Instance.OnLanding -= OnAnyIslandLanded;
        MainCharacter.Instance.OnLanding += OnAnyIslandLanded;

        ShowCurrentTutorial();
        isActive = true;
    }

    private void Update()
    {
        if (isActive)
        {
            OnActiveUpdate();
        }

        // Any click hides the hint, whether or not this step is active.
        if (Input.GetMouseButtonDown(0) && HUD.Instance != null)
        {
            HUD.Instance.HideCurrentTutorial();
        }
    }

    protected virtual void OnActiveUpdate()
    {
        
    }

    private void OnAnyIslandLanded(object sender)
    {
        Island newIsland = (Island)sender;

        // Rewind applies only to islands that are neither the objective, the subclass's special
        // objective, nor the island this step sits under, and only while the tutorial is
        // incomplete.
        bool shouldRewind = rewindOnLandWrongIsland
            && newIsland.islandSpawner != objectiveIsland
            && newIsland.islandSpawner != GetSpecialObjectiveIsland()
            && !MainCharacter.Instance.IsTutorialComplete
            && newIsland.islandSpawner != base.GetComponentInParent<SpawnerIsland>();

        // Assigned on every landing, so a true value left by an earlier wrong landing is cleared
        // on a correct one.
        MainCharacter.Instance.RewindOnLanding = shouldRewind;

        if (shouldRewind)
        {
            TutorialPrompt.Pop(wrongIslandData, true, true);
        }
    }

    protected virtual SpawnerIsland GetSpecialObjectiveIsland()
    {
        return objectiveIsland;
    }

    private void OnObjectiveLanded(bool rewindOnLanding)
    {
        StartCoroutine(OnObjectiveLandedAsync());
    }

    IEnumerator OnObjectiveLandedAsync()
    {
        // Waiting one frame lets every other handler of the landing event run before the subclass
        // reacts.
        yield return null;
        OnObjectiveIslandLanded();
    }

    protected virtual void OnObjectiveIslandLanded()
    {
    }

    void OnRewindCompleted()
    {
        if (isActive && !isFinished)
        {
            ShowCurrentTutorial();
        }
    }

    protected void ShowCurrentTutorial()
    {
        HUD.Instance.ShowTutorial(tutorialData, tutorialFocus, tutorialFocusOffset);
        TutorialPrompt.Pop(tutorialData, false);
        OnTutorialShown();
    }

    protected virtual void OnTutorialShown()
    {
    }

    protected void OnActionStarted()
    {
        HUD.Instance.HideCurrentTutorial();
    }

    protected void OnActionFinished()
    {

        // Only the current step can finish, so a repeated call after CurrentTutorialID has
        // advanced is ignored.
        if(CurrentTutorialID == tutorialID)
        {
            Debug.Log("Tutorial " +tutorialID.ToString()+ " done");
            
            if (tutorialData.HasSuccessText())
            {
                TutorialPrompt.Pop(tutorialData, true);
            }
            
            CurrentTutorialID++;
            isActive = false;
            isFinished = true;

            HUD.Instance.HideCurrentTutorial();

            MainCharacter.Instance.OnLanding -= OnAnyIslandLanded;
            MainCharacter.Instance.OnRewindCompleted -= OnRewindCompleted;

            // The next step is searched for under the parent of the island the character stands
            // on, and TryActivate starts it only if its ID now matches the advanced progress.
            Tutorial childTutorial = MainCharacter.Instance.CurrentIsland.transform.parent.GetComponentInChildren<Tutorial>();
            if (childTutorial != null)
            {
                childTutorial.TryActivate();
            }

            // With three enabled steps (IDs 0, 1 and 2), finishing the third brings
            // CurrentTutorialID to 3, which equals the count and ends the tutorial.
            if (CurrentTutorialID == totalTutorialCount)
            {
                StartCoroutine(ExitTutorialIn(0.0f));
            }
        }
    }

    protected void SetFocusPoint(Transform focusPoint)
    {
        // Each focus helper fetches the HUD focus component and does nothing when the HUD has
        // none.
        StayOnObject tutorialFocus = HUD.Instance.GetTutorialFocusComponent();
        if (tutorialFocus != null)
        {
            tutorialFocus.SetFocusPoint(focusPoint);
        }
    }

    protected void SetFocusPoint2D(RectTransform focusPoint)
    {
        StayOnObject tutorialFocus = HUD.Instance.GetTutorialFocusComponent();
        if (tutorialFocus != null)
        {
            tutorialFocus.SetFocusPoint2D(focusPoint);
        }
    }

    protected void SetFocusPointOffset(Vector2 offset)
    {
        StayOnObject tutorialFocus = HUD.Instance.GetTutorialFocusComponent();
        if (tutorialFocus != null)
        {
            tutorialFocus.SetOffset(offset);
        }
    }

    protected void SetFocusPointAnchor(Vector4 anchor)
    {
        StayOnObject tutorialFocus = HUD.Instance.GetTutorialFocusComponent();
        if (tutorialFocus != null)
        {
            tutorialFocus.SetAnchors(anchor);
        }
    }

    protected SpawnerIsland GetObjectiveIsland()
    {
        return objectiveIsland;
    }

    protected void SetObjectiveIsland(SpawnerIsland newObjectiveSpawner)
    {
        objectiveIsland = newObjectiveSpawner;
        if (objectiveIsland)
        {
            objectiveIsland.OnLanding += OnObjectiveLanded;
        }
    }

    protected bool IsObjectiveIsland(Island island)
    {
        // Islands are compared by their spawner's guid, not by object reference.
        return island.islandSpawner.guid == objectiveIsland.guid;
    }

    protected bool IsSameIsland(Island island)
    {
        return island.islandSpawner.guid == gameObject.GetComponentInParent<SpawnerIsland>().guid;
    }

    /// <summary>
    /// Undoes the tutorial-wide setup from Activate by stopping the watch, unhooking rewind and
    /// re-enabling the inventory.
    /// </summary>
    IEnumerator ExitTutorialIn(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        MainCharacter.Instance.OnRewindCompleted -= OnRewindCompleted;
        MainCharacter.Instance.UsingWatch = false;
        HUD.Instance.EnableInventory();
    }
}
