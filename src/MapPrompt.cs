/*
 * Shows a map of the generated level that the player can pan. Start blocks camera drag and
 * character input and spawns one frame per module from LevelGenerator, tinting visited modules and
 * marking the current one. It then measures the frames' extent, finds its centre and shifts frames
 * and container so the map starts centred. Update pans the container while any key or button is
 * held, clamped to the map's scaled half-size. OnCloseClicked lifts the input block, and OnDestroy
 * and Back both call it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MapPrompt : UI.View
{
	#region Fields
	[SerializeField]
	GameObject mapFramePrefab;
	[SerializeField]
	GameObject mapIconPrefab;
	[SerializeField]
	GameObject frameContainer;
	[SerializeField]
	RectTransform frameContainerTransform;
	private List<ModuleData> allModules;
	private List<GameObject> frameObjects = new List<GameObject>();
	private Vector2 oldInputPosition;
	private GameObject gumballIcon; 
	private GameObject eastModule;
	private GameObject northModule;
	private GameObject westModule;
	private GameObject southModule;
	/// <summary>
	/// Span of all frames in container units and the centre of that span, filled in by the
	/// Calculate methods during Start.
	/// </summary>
	private float mapWidth;
	private float mapHeight;
	private float mapUIXOffset;
	private float mapUIYOffset;
	private Vector2 totalMapOffset = new Vector2();
	private GUIStyle style = new GUIStyle();
	/// <summary>
	/// Frames are sized at 1/BORDER_SIZE and scaled back up by BORDER_SIZE, so the width and height
	/// calculations multiply sizeDelta by it. BORDER_OFFSET widens every frame.
	/// </summary>
	private const float BORDER_SIZE = 5;
	private const float BORDER_OFFSET = 7.5f;
	#endregion

	#region Methods
	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		CameraManager.Instance.BlockDrag = true;
		CharacterInput.Instance.SetBlockAllInput(true);
		
		// Seeds the last pointer position, so a key still held when the prompt opens pans from the
		// current pointer position rather than from an unset value.
		oldInputPosition = Input.mousePosition;
		allModules = LevelGenerator.Instance.GetAllModules();

		for(int i = 0; i < allModules.Count; i++)
		{
			GameObject frameObject = Instantiate(mapFramePrefab, frameContainer.transform);
			frameObject.transform.ResetLocalScale();
			frameObject.transform.ResetLocalPosition();
			frameObject.transform.localPosition = new Vector3(allModules[i].GetRect().position.x, allModules[i].GetRect().position.y, 0);

			(frameObject.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (allModules[i].GetRect().width + BORDER_OFFSET) / BORDER_SIZE);
			(frameObject.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (allModules[i].GetRect().height + BORDER_OFFSET) / BORDER_SIZE);
			// Size is (width + BORDER_OFFSET) / BORDER_SIZE and scale is BORDER_SIZE, so a module
			// 20 wide ends up 27.5 units across: 5.5 wide at scale 5.
			frameObject.transform.localScale = new Vector3(BORDER_SIZE, BORDER_SIZE, BORDER_SIZE);

			// Visited is applied before current, so a current module's own icon already sits under
			// child 0 when the gumball icon is added after it.
			if(allModules[i].IsModuleVisited())
			{
				SetModuleVisited(allModules[i], frameObject);
			}
			if(allModules[i] == LevelGenerator.Instance.GetCurrentModule())
			{
				SetCurrentModule(allModules[i], frameObject);
			}
			frameObjects.Add (frameObject);
		}

		// The Calculate steps read frame positions before InitializeMapPosition moves them, and
		// the offsets need the width and height first, so this order must hold.
		frameContainer.transform.localScale = new Vector3(0.15f, 0.15f, 0f);
		CalculateMapWidth();
		CalculateMapHeight();
		CalculateMapOffsetX();
		CalculateMapOffsetY();
		InitializeMapPosition();
	}
  
  	/// <summary>
  	/// Called on application pause
  	/// </summary>
  	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
  	private void OnApplicationPause(bool pauseStatus)
  	{
  		// pauseStatus is not checked, so this runs on both pausing and resuming.
  		StartCoroutine(Intro()); 
  	}
  	
  	/// <summary>
  	/// Called on destroy
  	/// </summary>
  	private void OnDestroy()
  	{
  		OnCloseClicked();
  	}
  
	/// <summary>
	/// Initialize starting map position
	/// </summary>
	private void InitializeMapPosition()
	{
		for(int i = 0; i < frameObjects.Count; i++)
		{
			RectTransform rectangle = frameObjects[i].GetComponent<RectTransform>();
			// Subtracts the map centre, so the frames' span is centred on the container origin.
			rectangle.localPosition = rectangle.localPosition + new Vector3(-mapUIXOffset, -mapUIYOffset, 0);
		}
		frameContainerTransform.sizeDelta = new Vector2(mapWidth, mapHeight);
		// The 0.15 matches the scale Start gives frameContainer. totalMapOffset starts from the
		// same centre, scaled by frameContainerTransform's own scale, so the first drag continues
		// from this position.
		frameContainerTransform.localPosition = new Vector3(mapUIXOffset * 0.15f, mapUIYOffset * 0.15f, 0);
		totalMapOffset.x = mapUIXOffset * frameContainerTransform.localScale.x;
		totalMapOffset.y = mapUIYOffset * frameContainerTransform.localScale.y;
	}
  
	/// <summary>
	/// Sets a module as visited; show all module informations
	/// </summary>
	/// <param name="moduleData">Module data.</param>
	/// <param name="frameObject">Frame Object.</param>
	private void SetModuleVisited(ModuleData moduleData, GameObject frameObject)
	{
		// Tints the frame by the module's difficulty. Icons go under the frame's first child,
		// which the frame prefab must have.
		frameObject.GetComponent<Image>().color = moduleData.GetDifficultyColor();

		if(moduleData.GetMapIcon() != null)
		{
			GameObject moduleIconObj = Instantiate(mapIconPrefab, frameObject.transform.GetChild(0));
			moduleIconObj.transform.ResetLocalScale();
			moduleIconObj.transform.ResetLocalPosition();
			moduleIconObj.GetComponent<Image>().sprite = moduleData.GetMapIcon();
		}
	}
	
	/// <summary>
	/// Sets the current module
	/// </summary>
	/// <param name="moduleData">Module data.</param>
	/// <param name="frameObject">Frame Object.</param>
	private void SetCurrentModule(ModuleData moduleData, GameObject frameObject)
	{
		// If Gumball icon is supposed to appear on top of a map module icon...
		if(moduleData.GetMapIcon() != null)
		{
			// Double the scale of the map icon container
			Vector3 scale = frameObject.transform.GetChild(0).localScale;
			// Doubles the icon holder, which scales both the module icon and the gumball icon
			// placed in it.
			frameObject.transform.GetChild(0).localScale = new Vector3(scale.x *2f, scale.y*2f, scale.z*2f);
		}
		// Add the gumball icon to the current module
		GameObject gumballIconObj = Instantiate(mapIconPrefab, frameObject.transform.GetChild(0));
		gumballIconObj.transform.ResetLocalScale();
		gumballIconObj.transform.ResetLocalPosition();
		gumballIconObj.GetComponent<Image>().sprite = MapIconContainer.Instance.MapIcons[MapIconType.GUMBALL];
	}

	/// <summary>
	/// Map prompt closed
	/// </summary>
	public void OnCloseClicked()
	{
		CharacterInput.Instance.SetBlockAllInput(false);
		CameraManager.Instance.BlockDrag = false;
	}

	/// <summary>
	/// Method called every frame
	/// </summary>
	private void Update()
	{
		// On a new press, the stored position is replaced, so panning starts from where the
		// pointer is now rather than where the last drag ended.
		if(Input.anyKeyDown)
		{
			oldInputPosition = Input.mousePosition;
		}
		// Pan limits are half the map span times the container scale. For example, a map 400 tall
		// at scale 0.15 can move 30 up or down.
		float heightRestriction = (mapHeight / 2) * frameContainerTransform.localScale.y;
		float widthRestriction = (mapWidth / 2) * frameContainerTransform.localScale.x;
		if (Input.anyKey) 
		{
			totalMapOffset.x += Input.mousePosition.x - oldInputPosition.x;
			totalMapOffset.y += Input.mousePosition.y - oldInputPosition.y;
			
			// Prevent the player from transcending the mapcontainer boundaries
			totalMapOffset.x = Mathf.Clamp(totalMapOffset.x, -widthRestriction, widthRestriction);
			totalMapOffset.y = Mathf.Clamp(totalMapOffset.y, -heightRestriction,heightRestriction);
			
			frameContainerTransform.localPosition = new Vector2(totalMapOffset.x, totalMapOffset.y );
			
			oldInputPosition = Input.mousePosition;
		}
	}
	
	/// <summary>
	/// Calculate the map width
	/// </summary>
	private void CalculateMapWidth()
	{
		// Boundaries start at 0, so the origin always lies inside the span even when every frame
		// is on one side of it.
		float westBoundary = 0, eastBoundary = 0;
		float oldWestPoint = 0, oldEastPoint = 0;
		float width = 0;
		
		for(int i = 0; i < frameObjects.Count; i++)
		{
			float thisWidth = frameObjects[i].GetComponent<RectTransform>().sizeDelta.x;
			float newWestPoint = frameObjects[i].GetComponent<RectTransform>().localPosition.x - ((thisWidth /2) * BORDER_SIZE);
			float newEastPoint = frameObjects[i].GetComponent<RectTransform>().localPosition.x + ((thisWidth / 2) * BORDER_SIZE);
			
			// For example, a frame at x = -10 with sizeDelta.x 4 spans -20 to 0, and a frame at x
			// = 30 with sizeDelta.x 6 spans 15 to 45, giving a width of 65.
			westBoundary = Mathf.Min(westBoundary, newWestPoint);
			eastBoundary = Mathf.Max(eastBoundary, newEastPoint);
			
			// A frame becomes the west or east module only when it moves that boundary, so each
			// ends as the last frame to extend its side.
			if(westBoundary != oldWestPoint)
			{
				westModule = frameObjects[i];
			}
			if(eastBoundary != oldEastPoint)
			{
				eastModule = frameObjects[i];
			}
			
			oldWestPoint = westBoundary;
			oldEastPoint = eastBoundary;
		}
		
		width = eastBoundary - westBoundary;
		mapWidth = width;
	}
	
	/// <summary>
	/// Calculate the map height
	/// </summary>
	private void CalculateMapHeight()
	{
		float southBoundary = 0, northBoundary = 0;
		float oldSouthPoint = 0, oldNorthPoint = 0;
		float height = 0;
		
		for(int i = 0; i < frameObjects.Count; i++)
		{
			float thisHeight = frameObjects[i].GetComponent<RectTransform>().sizeDelta.y;
			float newSouthPoint = frameObjects[i].GetComponent<RectTransform>().localPosition.y - ((thisHeight / 2) * BORDER_SIZE);
			float newNorthPoint = frameObjects[i].GetComponent<RectTransform>().localPosition.y + ((thisHeight / 2) * BORDER_SIZE); 
			
			southBoundary = Mathf.Min(southBoundary, newSouthPoint);
			northBoundary = Mathf.Max(northBoundary, newNorthPoint);
			
			if(southBoundary != oldSouthPoint)
			{
				southModule = frameObjects[i];
			}
			if(northBoundary != oldNorthPoint)
			{
				northModule = frameObjects[i];
			}
			
			oldSouthPoint = southBoundary;
			oldNorthPoint = northBoundary;
		}
		
		height = northBoundary - southBoundary;
		mapHeight = height; 
	}
	
	/// <summary>
	/// Calculate the map width offset
	/// </summary>
	private void CalculateMapOffsetX()
	{
		RectTransform rectangle = eastModule.GetComponent<RectTransform>();
		float width = rectangle.sizeDelta.x * BORDER_SIZE;
		float eastUIEdge = rectangle.localPosition.x + (width / 2);
		// East edge minus half the width is the span's midpoint. With the span -20 to 45, this
		// gives 45 - 32.5 = 12.5.
		float newOffset = eastUIEdge - (mapWidth / 2);
		
		mapUIXOffset = newOffset;
	}
	
	/// <summary>
	/// Calculate the map height offset
	/// </summary>
	private void CalculateMapOffsetY()
	{
		RectTransform rectangle = northModule.GetComponent<RectTransform>();
		float height = rectangle.sizeDelta.y * BORDER_SIZE;
		float northUIEdge = rectangle.localPosition.y + (height / 2);
		float newOffset = northUIEdge - (mapHeight / 2);
		mapUIYOffset = newOffset;
	}
	#endregion	
	
	#region Overrides
	/// <summary>
	/// Android back button editor
	/// </summary>
	public override void Back()
	{
		base.Back();
		OnCloseClicked();
    	UI.UIManager.CloseView(this);
	}
	#endregion
}
