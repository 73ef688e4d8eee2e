using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UI;

/// <summary>
/// Screen to display during loading.
/// </summary>
public class LoadingScreen : View
{
	#region Types
	private enum LoadingMode { NONE, MANUAL, SCREEN_ONLY, SCENE };
	#endregion

	#region Class variables
	// Speed of the loading
	private const float LOADING_SPEED = 0.75f;
	// Loading start/completed percentages
	private const float LOADING_COMPLETE = 1f;
	/// <summary>
	/// The bar never starts fully empty; it begins at 2.5%.
	/// </summary>
	private const float LOADING_START_POSITION = 0.025f;

	// Loading variables
	private static float percentage;
	private static bool displayLoading;
	private static string sceneToLoad;
	private static System.Collections.IEnumerator coroutineToExecute;
	private static LoadingMode mode;

	// Singleton
	private static LoadingScreen instance;
	#endregion

	#region Fields
	[SerializeField]
	private GameObject loadingBarWrapper;
	[SerializeField]
	private Image progression;

	// Current fill value
	private float currentLoadingfill = LOADING_START_POSITION;
	#endregion

	#region Properties
	// Screen to go after the loadingScreen
	private static System.Type screenToGo = null;
	public static System.Type ScreenToGo
	{
		// An unset target screen falls back to HomeScreen.
		get { return screenToGo == null? typeof(HomeScreen) : screenToGo; }
		set { screenToGo = value; }
	}

	public static float Percentage
	{
		get { return LoadingScreen.percentage; }
		set { LoadingScreen.percentage = value; }
	}

	public static LoadingScreen Instance
	{
		get { return instance; }
	}

    public float CurrentLoadingFill
    {
        get { return currentLoadingfill; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Called on Awake().
    /// </summary>
    private void Awake()
    {
      instance = this;
      // The view manager's shown event starts loading once this view is actually visible; the
      // handler unsubscribes itself.
      UIManager.OnShowedView += StartLoading;
      ResetTimeScale();
    }
    
  	/// <summary>
  	/// Called on Start()
  	/// </summary>
  	private void Start()
  	{
    	instance.progression.fillAmount = LOADING_START_POSITION;
    	Percentage = 0f;
  	}
  
  	/// <summary>
  	/// Reset Timescale if we replay
  	/// </summary>
  	private void ResetTimeScale()
  	{
    	// Stop all time manager action like fading
    	if (MainCharacter.Instance != null && MainCharacter.Instance.rewindAudio != null)
    	{
      		MainCharacter.Instance.rewindAudio.Stop();
    	}

    	// Time scale and pause are reset so a scene loaded after gameplay does not stay slowed or
    	// paused.
    	TimeManager.SetTarget(1f, 0f);
    	Manager<GameManager>.Instance.GameTimeScale = 1f;
    	TimeManager.Pause = false;
  	}
  
  	/// <summary>
  	/// Called every frame
  	/// </summary>
  	private void Update()
  	{
    	// Update loading
    	if(instance.progression.fillAmount < Percentage)
    	{
      		// The fill advances at a fixed 0.75 per second toward the Lerp, whatever the real
      		// progress. It only steps while the bar is behind Percentage, and it can overshoot it.
      		currentLoadingfill += LOADING_SPEED * Time.deltaTime;
      		// Lerp clamps, so the fill tops out at exactly 1 once currentLoadingfill reaches 1. At
      		// that speed a full bar takes about 1.33 seconds.
      		instance.progression.fillAmount = Mathf.Lerp(LOADING_START_POSITION, LOADING_COMPLETE, currentLoadingfill);
    	}
  	}
  	
  	/// <summary>
  	/// Load all coroutines (used to make events/tests while the loading screen is diplayed)
  	/// </summary>
  	/// <returns>The coroutine.</returns>
  	private System.Collections.IEnumerator LoadCoroutine()
  	{
    	yield return StartCoroutine(coroutineToExecute);
  	}
  
  	/// <summary>
  	/// Loads the scene and screen
  	/// </summary>
  	/// <returns>The scene and screen.</returns>
  	private System.Collections.IEnumerator LoadSceneAndScreen()
  	{
      // Removing the handler before adding it prevents a double subscription if a scene load runs
      // again.
      LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
    	LevelGenerator.OnGenerationFinished += SetLoadingFinished;
    	// Loading of the scene
    	if(sceneToLoad != null && !sceneToLoad.Equals("")) 
    	{
      		AsyncOperation async = SceneManager.LoadSceneAsync(sceneToLoad);

      		while(!async.isDone)
      		{
        			// Loading of the scene is only half of the loading bar progression
        			Percentage = async.progress / 2;
        			yield return 0;
     		}
    	}

    	// Only the HUD target waits for level generation; any other screen completes immediately.
    	if(ScreenToGo != typeof(HUD))
    	{
      		LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
      		SetLoadingFinished();
    	}

    	// This waits for the visual fill, not Percentage, so the bar is always seen reaching full.
    	// It relies on Lerp clamping to exactly 1.
    	while(instance.progression.fillAmount != 1)
    	{
      		yield return null;
    	}

    	// Loading of the view
    	UIManager.ShowView(ScreenToGo);
    	// The loading view closes only after the target view exists, so no frame shows neither
    	// view.
    	while(UIManager.GetInstance(ScreenToGo) == null)
    	{
      		yield return null;
    	}      
    	Manager<GameManager>.Instance.leavingGame = false;
    	// Close the loading screen
    	UIManager.CloseView(this);
  	}
  	
  	/// <summary>
  	/// Raises the level generation finished event.
  	/// </summary>
  	private void SetLoadingFinished()
  	{
    	LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
    	Percentage = 1;
  	}
  	
  	/// <summary>
  	/// Loads the screen
  	/// </summary>
  	/// <returns>The screen.</returns>
  	private System.Collections.IEnumerator LoadScreen()
  	{    
    	UIManager.ShowView(ScreenToGo);
    	while(UIManager.GetInstance(ScreenToGo) == null)
    	{
      		yield return null;
    	}
    	// Close the loading screen
    	UIManager.CloseView(this);
  	}
  	
  	/// <summary>
  	/// Manual transition with a specific Coroutine, if the boolean is true, activate the loading bar
  	/// </summary>
  	/// <param name="coroutine">Coroutine.</param>
  	/// <param name="hasLoading">If set to <c>true</c> has loading.</param>
  	/// <param name="delay">Delay.</param>
  	public static void ManualTransition(System.Collections.IEnumerator coroutine, bool hasLoading = true, float delay = 0)
  	{	  
    	// These statics configure the next StartLoading, so they must be set before ShowView
    	// raises the shown event.
    	displayLoading = hasLoading;
    	mode = LoadingMode.MANUAL;
    	coroutineToExecute = coroutine;
      UIManager.ShowView<LoadingScreen>(ViewLayers.Modal);
  	}

  	/// <summary>
  	/// Occurs when Loading screen is visible
  	/// </summary>
  	/// <param name="view">View.</param>
  	/// <param name="viewInfo">View info.</param>
  	public void StartLoading(IView view, IViewInfo viewInfo)
  	{
    	// The event fires for every view shown, so all views except this screen are ignored.
    	if(view.GetType() != typeof(LoadingScreen)) 
    	{
      		return;
    	}
    	UIManager.OnShowedView -= StartLoading;

    	switch(mode)
    	{
    		// Manual mode never closes this screen itself; the supplied coroutine is expected to
    		// handle the exit.
    		case LoadingMode.MANUAL:      
				this.loadingBarWrapper.SetActive(displayLoading);
	      		if(coroutineToExecute != null)
	      		{     
	        		StartCoroutine(LoadCoroutine());
	      		}
	      		break;
    		case LoadingMode.SCREEN_ONLY:
	      		this.loadingBarWrapper.SetActive(displayLoading);
	      		StartCoroutine(LoadScreen());
	      		break;
    		case LoadingMode.SCENE:           
				this.loadingBarWrapper.SetActive(displayLoading);
	      		StartCoroutine(LoadSceneAndScreen());
	      		break;
    	}      
  	}
  
  	/// <summary>
  	/// Manual transition to specific screen without a loading bar
  	/// </summary>
  	/// <param name="screen">Screen.</param>
  	public static void TransitionTo(System.Type screen)
  	{ 	
    	mode = LoadingMode.SCREEN_ONLY;
    	ScreenToGo = screen;
    	displayLoading = false;
      UIManager.ShowView<LoadingScreen>(ViewLayers.Modal);
  	}
  
  	/// <summary>
  	/// Manual transition to specific screen with a specific scene with a loading bar
  	/// </summary>
  	/// <param name="scene">Scene.</param>
  	/// <param name="screen">Screen.</param>
  	public static void TransitionTo(string scene, System.Type screen)
  	{    	
    	mode = LoadingMode.SCENE;
    	sceneToLoad = scene;
    	ScreenToGo = screen;
    	displayLoading = true;
      UIManager.ShowView<LoadingScreen>(ViewLayers.Modal);
  	}
	#endregion
}
