/*
 * In-game HUD kept as a static singleton from Awake to OnDestroy. Awake rebuilds the inventory bar
 * from unlocked items and keeps a map from item type to display object, which the inventory
 * methods look up. It also shows collected citizens, tutorials placed through a StayOnObject
 * container and, once the magic ball is activated, arrows from the current module toward each
 * module still to visit, re-aimed after each landing. Pause, map and inventory actions are ignored
 * while the character is rewinding, dead or otherwise blocked.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using UI;

using Audio;
using Inspector;

public class HUD : View
{
	private const string HIDE_INVENTORY_TRIGGER = "Close";
	public const string SAVED_TUTORIAL_KEY 	= "SAVED_TUTORIAL";
	private const string SHOW_INVENTORY_TRIGGER = "Open";

	private static HUD instance;

	[SerializeField]
	private CanvasGroup menuCanvasGroup;
    [SerializeField]
    private UnityEngine.UI.RawImage[] citizenCollectedImages;
    [SerializeField]
    private UnityEngine.UI.RawImage citizenFoundImage;
	[SerializeField]
	private Animator inventoryAnimator;
	[SerializeField]
	private GameObject inventoryContainer;

	[SerializeField]
	private GameObject rewindObject;
    [SerializeField]
    private UnityEngine.UI.RawImage rewindImage;

	[SerializeField]
	private GameObject menu;

	[SerializeField]
	private GameObject tutorialDoneObject;

    [SerializeField]
    private GameObject tutorialContainer;

	[SerializeField]
	private InventoryItemDisplay itemDisplayTemplate;

	[SerializeField]
	private GameObject magnetAnim;

	/// <summary>
	/// Keyed by item type for every unlocked item, including those hidden from the bar; filled once
	/// in LoadInventory.
	/// </summary>
	private Dictionary<EItem, GameObject> inventoryItem = new Dictionary<EItem, GameObject>();
	private bool inventoryIsOpen;

	private RectTransform hudTransformBeforeClosing;

    [SerializeField]
    private GameObject arrowPrefab;
    private GameObject currentTutorial;
    private bool isMagicBallActivated = false;

    /// <summary>
    /// Parallel lists: the arrow at index i points to the module at index i of specialModules.
    /// </summary>
    private List<GameObject> allArrows = new List<GameObject>();
    private List<ModuleData> specialModules = new List<ModuleData>();

    public static HUD Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// The last HUD to wake becomes the instance; OnDestroy clears it, so null checks such as
		// GachaMachinePrompt's see no HUD.
		instance = this;
		magnetAnim.SetActive( false );
        rewindObject.SetActive(false);
        tutorialDoneObject.SetActive(false);

		Initialize();

        Manager<PublicityManager>.Instance.ShowRawImageContent(rewindImage, true);
     
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void OnPausePressed()
	{
		// Pausing is refused while the character is missing, rewinding, completely dead or
		// InJanice.
		if( MainCharacter.Instance != null && !MainCharacter.Instance.IsRewinding && !MainCharacter.Instance.CompletelyDead && !MainCharacter.Instance.InJanice )
		{
			TimeManager.Pause = true;
			UIManager.ShowView<PauseMenuPrompt>(ViewLayers.Prompt);
		}
	}

	public void OnMapPressed()
	{
		// Same checks as pausing, plus no map while jumping.
		if( MainCharacter.Instance != null && !MainCharacter.Instance.IsRewinding && !MainCharacter.Instance.CompletelyDead && !MainCharacter.Instance.InJanice && !MainCharacter.Instance.Jumping )
		{
			UIManager.ShowView<MapPrompt>(ViewLayers.Prompt);
		}
	}

	public void OnCitizenCollected(int citizenID)
	{
        citizenFoundImage.transform.parent.gameObject.SetActive(true);
        citizenFoundImage.texture = Manager<CitizenManager>.Instance.AllCitizens[citizenID].Picture.Object;
        // The citizen count is read now, not after the delay, and picks the slot that is filled
        // later.
        StartCoroutine(HideCitizenCollectedAfter(TIME_TO_HIDE_CITIZEN, ScoreManager.Citizen));
    }

    private const float TIME_TO_HIDE_CITIZEN = 1.25f;
    private IEnumerator HideCitizenCollectedAfter(float seconds, int nbCitizen)
    {
        yield return new WaitForSeconds(seconds);
        citizenFoundImage.transform.parent.gameObject.SetActive(false);
        // Counts past the last slot leave the slots as they are, e.g. a count of 5 with 5 images
        // fills nothing.
        if(nbCitizen < citizenCollectedImages.Length)
        {
            citizenCollectedImages[nbCitizen].gameObject.SetActive(true);
            citizenCollectedImages[nbCitizen].texture = citizenFoundImage.texture;
        }
    }

    void Update()
	{   
    }          

	public void SetMagnetActive( bool enabled )
	{
		magnetAnim.SetActive( enabled );
	}

    public override void Init(IViewInfo viewInfo)
    {
        // Only a MagicBallViewInfo does anything here; other or null infos leave the HUD as it is.
        if (viewInfo != null && viewInfo is MagicBallViewInfo)
        {
            ActivateMagicBall();
        }
    }

	private void Initialize()
	{
        ClearInventory();
		LoadInventory();
	}

    private void ClearInventory()
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // walks the children.
        for(int i = 0; i < inventoryContainer.transform.childCount; i++)
        {
            Destroy(inventoryContainer.transform.GetChild(i).gameObject);
        }
    }

	public void SetRewindActive( bool isActive )
	{
		rewindObject.SetActive( isActive );
        tutorialDoneObject.SetActive(false);
    }

	public void SetTutorialActive( bool isActive )
	{
		tutorialDoneObject.SetActive( isActive );
	}

	[Inspect]
	public void HideInventory()
	{
		if( inventoryIsOpen )
		{
            inventoryAnimator.SetTrigger( HIDE_INVENTORY_TRIGGER );
			inventoryIsOpen = false;
        }
	}

	private void LoadInventory()
	{
		// Sorted by InventorySortID ascending, which sets the order items are parented into the
		// container.
		List<Item> unlockedItems = InventoryManager.AllItems.Where( x => x.Unlocked ).ToList();
		unlockedItems.Sort( (x, y) => x.InventorySortID.CompareTo( y.InventorySortID ) );

		for( int i = 0; i < unlockedItems.Count; i++ )
		{
			InventoryItemDisplay item = Instantiate( itemDisplayTemplate );
			item.Item = unlockedItems[i];
			// Add throws on a repeated item type, so each unlocked item type must appear once.
			inventoryItem.Add( item.Item.ItemType, item.gameObject );

			// Hidden items still get a map entry but are scaled to zero and never parented into
			// the container.
			if( item.Item.HideFromInventory )
			{
				item.transform.localScale = Vector3.zero;
				continue;
			}

			item.transform.SetParent( inventoryContainer.transform, false );
			item.transform.localPosition = Vector3.zero;
		}
	}

	public void DisableInventory()
	{
		menuCanvasGroup.interactable = false;
		menuCanvasGroup.alpha = 0;
		menuCanvasGroup.blocksRaycasts = false;
	}

	public void EnableInventory()
	{
		menuCanvasGroup.interactable = true;
		menuCanvasGroup.alpha = 1;
		menuCanvasGroup.blocksRaycasts = true;
	}

	public void EnableInventoryItem( EItem item )
	{
		// Indexing throws for an item type that was not unlocked when the inventory was loaded.
		inventoryItem[item].SetActive( true );
	}

	public GameObject GetInventoryItem( EItem item )
	{
		return inventoryItem[item];
	}

	public void ToggleInventory()
	{
		// No toggle while jumping, rewinding or dead.
		if( !MainCharacter.Instance.Jumping && !MainCharacter.Instance.IsRewinding && !MainCharacter.Instance.Dead )
		{
			if( inventoryIsOpen )
			{
				HideInventory();
			}
			else
			{
				ShowInventory();
			}
		}
	}

	[Inspect]
	public void ShowInventory()
	{
		// Guarded by the open flag so the Open trigger fires once per opening.
		if( !inventoryIsOpen )
		{
			inventoryAnimator.SetTrigger( SHOW_INVENTORY_TRIGGER );
			for( int i = 0; i < InventoryManager.AllItems.Length; i++ )
			{
				// Marks each item with stock as available; items at zero are left as they were.
				if(InventoryManager.AllItems[i].Quantity > 0)
				{
					InventoryManager.AllItems[i].Power.IsAvailable = true;
				}
			}
			inventoryIsOpen = true;
		}
	}

	public void SetHudActive(bool enabled)
	{
		// Only the Canvas is toggled, so the GameObject and its coroutines keep running.
		GetComponent<Canvas>().enabled = enabled;
	}

    public void HideCurrentTutorial()
    {
        if (currentTutorial != null)
        {
            Destroy(currentTutorial);
        }
    }

	public void ShowTutorial(TutorialData tutorialData, Transform tutorialFocus, Vector2 offset )
	{
        // Only one tutorial lives at a time; the previous one is destroyed first.
        HideCurrentTutorial();

		if (tutorialData.TutorialPrefab != null)
		{
            currentTutorial = Instantiate(tutorialData.TutorialPrefab, tutorialContainer.transform);
            currentTutorial.transform.ResetLocalPosition();
            currentTutorial.transform.ResetLocalScale();
            StayOnObject component = tutorialContainer.GetComponent<StayOnObject>();
            // The focus changes only when one is given; the offset is set whenever the container
            // has the component.
            if (component != null && tutorialFocus != null)
            {
                component.SetFocusPoint(tutorialFocus);
            }
            if (component != null)
            {
                component.SetOffset(offset);
            }
		}
	}

    public StayOnObject GetTutorialFocusComponent()
    {
        return tutorialContainer.GetComponent<StayOnObject>();
    }
  
    public RectTransform GetMenuTransform()
    {
        return menu.transform as RectTransform; 
    }

    public bool IsMagicBallActivated
    {
        get { return isMagicBallActivated; }
    }

    public void ClearHUD()
    {
        ClearMagicBall();
        foreach (UnityEngine.UI.RawImage item in citizenCollectedImages)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void ClearMagicBall()
    {
        for(int i = 0; i < allArrows.Count; i++)
        {
            Destroy(allArrows[i]);
        }
        allArrows.Clear();
        specialModules.Clear();
        isMagicBallActivated = false;
        // Unhooks the landing handler added in ActivateMagicBall; a later activation subscribes
        // again.
        if (MainCharacter.Instance != null)
            MainCharacter.Instance.OnLandingDone -= OnModuleLanding;
    }

    public void ActivateMagicBall()
    {
        // Runs once until ClearMagicBall resets the flag, so arrows are not duplicated.
        if(isMagicBallActivated)
        {
            return;
        }
        isMagicBallActivated = true;

        List<ModuleData> allModules = LevelGenerator.Instance.GetAllModules();
        for(int i = 0; i < allModules.Count; i++)
        {
            MapIconType mapIconType = allModules[i].GetMapIconType();
            // Every module whose citizen is not collected, and every JANICE module, gets an arrow.
            if(allModules[i].IsCitizenCollected == false || mapIconType == MapIconType.JANICE)
            {
                GameObject newArrow = Instantiate(arrowPrefab, this.transform);
                newArrow.transform.ResetLocalPosition();
                newArrow.transform.ResetLocalScale();
                newArrow.transform.ResetLocalRotation();
                allArrows.Add(newArrow);
                specialModules.Add(allModules[i]);
            } 
        }

        MainCharacter.Instance.OnLandingDone += OnModuleLanding;

        // Called once now so the arrows are aimed before the first landing.
        OnModuleLanding();
    }

    private void OnModuleLanding()
    {
        for (int i = 0; i < allArrows.Count; i++)
        {
            // Visited modules hide their arrow.
            if (specialModules[i].IsModuleVisited())
            {
                allArrows[i].SetActive(false);
            }
            else
            {
                allArrows[i].SetActive(true);
                // Direction runs from the current module's rect to the target's; e.g. a target
                // straight above gives (0, 1), Atan2 gives 90 degrees, and the arrow turns to
                // point up.
                Vector3 direction = specialModules[i].GetRect().position - LevelGenerator.Instance.GetCurrentModule().GetRect().position;
                Vector3 directionToMan = direction.normalized;
                float angle = Mathf.Atan2(directionToMan.y, directionToMan.x) * Mathf.Rad2Deg;
                allArrows[i].transform.rotation = Quaternion.Euler(0, 0, angle);
                // Moves the arrow 250 units along its rotated right axis, z zeroed, so it sits on
                // a ring around the HUD's centre pointing at the target.
                var position = allArrows[i].transform.right * 250;
                position.z = 0;
                (allArrows[i].transform as RectTransform).localPosition = position;
            }
        }
    }

    public void SkipTutorial()
    {
        
    }

    public override void Back()
    {
        base.Back();
        // Back opens the pause menu under the same checks as the pause button.
        OnPausePressed();
    }
}
