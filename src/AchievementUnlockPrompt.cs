/*
 * Shows achievement-unlock prompts one at a time: Pop waits until no prompt of this type is open,
 * hands the achievement to Start through a static field and shows the view, which closes itself
 * screenTimeLimit seconds after OnIntroEnded.
 */
using UnityEngine;
using Audio;

public class AchievementUnlockPrompt : UI.View
{
    [SerializeField]
	private UnityEngine.UI.RawImage icon;
    [SerializeField]
    private TMPro.TextMeshProUGUI title;
    [SerializeField]
    private TMPro.TextMeshProUGUI description;
    [Inspector.Inspect]
    [SerializeField]
    private float screenTimeLimit = 3f;

    public override bool CatchAndroidBackButton
    {
        get { return false; }
    }

    private WaitForEndOfFrame waitFrameYielder;

    /// <summary>
    /// Set by WaitToPop just before ShowView and read in Start, so it must be assigned before the
    /// view is shown.
    /// </summary>
    private static UAchievement achievement;

	private void Start()
	{
        AudioManager.Play(AudioTag.SFX_TaskCompleted);

        waitFrameYielder = new WaitForEndOfFrame();

        title.text = achievement.Title;
        description.text = achievement.Description;
        icon.texture = achievement.Icon;
		animator.SetTrigger("Intro");

        // Pushes z back one unit per extra open instance: with three open, z drops by 2.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - (UI.UIManager.GetInstances(typeof(AchievementUnlockPrompt)).Length - 1));
	}

    public void OnIntroEnded()
    {
        StartCoroutine(WaitBeforeClosing());
    }

	public static void Pop(UAchievement achievement)
	{
        Universe.Instance.StartCoroutine(WaitToPop(achievement));
	}

    private System.Collections.IEnumerator WaitBeforeClosing()
    {
        float timer = screenTimeLimit;
        while (timer > 0f)
        {
            // Unscaled time keeps the countdown running while the game's time scale is zero.
            timer = timer - Time.unscaledDeltaTime;
            yield return null;
        }
        UI.UIManager.CloseView(this);
    }

    private static System.Collections.IEnumerator WaitToPop(UAchievement achievement)
    {        
        while (UI.UIManager.GetInstance<AchievementUnlockPrompt>() != null)
        {            
                yield return null;
        }
       
        AchievementUnlockPrompt.achievement = achievement;
        UI.UIManager.ShowView<AchievementUnlockPrompt>(UI.ViewLayers.Modal);        
    }
}
