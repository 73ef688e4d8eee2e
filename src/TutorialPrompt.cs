/*
 * A modal tutorial popup showing either a goal (title, description, counter) or a success message.
 * Callers use the static Pop, which keeps only the newest request in a one-slot queue and shows it
 * when no prompt is up and no in-game shop prompt is open. Because the view is created through
 * UIManager, its content reaches it through static fields that Show fills just before creating it.
 * A shared close coroutine, run on Universe so it outlives the view, closes the open prompts,
 * waits half a second, then shows any pending request.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;

public class TutorialPrompt : View
{
   [SerializeField]
   private GameObject goalContainer;
   [SerializeField]
   private GameObject successContainer;

   [SerializeField]
   private GameObject checkmark;
   [SerializeField]
   private GameObject rays;

   [SerializeField]
   private TextMeshProUGUI descGoal;
   [SerializeField]
   private TextMeshProUGUI counterGoal;
   [SerializeField]
   private TextMeshProUGUI titleSuccess;
   [SerializeField]
   private TextMeshProUGUI descriptionSuccess;

   /// <summary>
   /// Static fields set by Show and read in Start of the newly created view, so they must be filled
   /// before ShowView is called.
   /// </summary>
   private static TutorialData tutorialData;

   private static bool isSuccess = false;
   private static bool isWrongIsland = false;
   /// <summary>
   /// Stays true from Show until the close routine finishes or the HUD disappears, so only one
   /// prompt is created at a time.
   /// </summary>
   private static bool tutorialShown = false;
   private bool firstInputDone = false;

   private struct TutorialPromptData
   {
      public TutorialData tutorialData;
      public bool isSuccess;
      public bool isWrongIsland;
   }

   private static Queue<TutorialPromptData> showQueue = new Queue<TutorialPromptData>();

   public override bool CatchAndroidBackButton => false;

   [SerializeField, Inspector.Inspect]
   private float screenTimeLimit = 1.5f;

   // Start is called before the first frame update
   void Start()
   {
      // Success prompts play a sound and close on their own after screenTimeLimit; goal prompts
      // stay until the first click seen in Update.
      if (isSuccess)
      {
         Audio.AudioManager.Play(AudioTag.SFX_TaskCompleted);

         goalContainer.SetActive(false);
         successContainer.SetActive(true);
         titleSuccess.text = tutorialData.GetSuccessTitle();
         descriptionSuccess.text = tutorialData.GetSuccessDescription();

         // The checkmark and rays are hidden when the success layout is used for the wrong-island
         // message.
         checkmark.SetActive(!isWrongIsland);
         rays.SetActive(!isWrongIsland);
      }
      else
      {
         goalContainer.SetActive(true);
         successContainer.SetActive(false);
         descGoal.text = tutorialData.GetTitle();
         descGoal.text += tutorialData.GetDescription();
         counterGoal.text = tutorialData.GetFormatedCounter();
      }

      animator.SetTrigger("Intro");
      // Shifts z by one unit less per other open prompt; with two open prompts, this one moves to
      // z - 1.
      transform.position = new Vector3(transform.position.x, transform.position.y, 
         transform.position.z - (UIManager.GetInstances(typeof(TutorialPrompt)).Length - 1));

      if (isSuccess)
      {
         OnIntroEnded(screenTimeLimit);
      }
   }

   private static Coroutine closeRoutine = null;

   private void Update()
   {
      // The prompt cannot outlive the HUD, e.g. when leaving the level; a later prompt may show.
      if (HUD.Instance == null)
      {
         tutorialShown = false;
         UIManager.ForceClose(this);
      }
      else if (!isSuccess && !firstInputDone && Input.GetMouseButtonDown(0))
      {
         // Only the first click counts, and the goal prompt then closes after half a second.
         firstInputDone = true;
         OnIntroEnded(0.5f);
      }
   }

   /// <summary>
   /// Restarts the shared close timer, so a later call replaces any pending close instead of adding
   /// a second one.
   /// </summary>
   public void OnIntroEnded(float waitTime)
   {
      if (closeRoutine != null)
      {
         Universe.Instance.StopCoroutine(closeRoutine);
      }
      
      closeRoutine = Universe.Instance.StartCoroutine(WaitBeforeClosing(waitTime));
   }

   /// <summary>
   /// Pop with a wrong-island flag also plays a buzz. If a prompt is already open, its close is
   /// rescheduled to half a second so the new request can follow it.
   /// </summary>
   public static void Pop(TutorialData tutorialData, bool success, bool wrongIsland = false)
   {
      if (wrongIsland)
      {
         Audio.AudioManager.Play(AudioTag.SFX_Buzz);
      }
      
      TutorialPromptData data = new TutorialPromptData 
      {
         tutorialData = tutorialData,
         isSuccess = success,
         isWrongIsland = wrongIsland
      };

      // Clearing first means the queue never holds more than one request; a newer Pop discards an
      // unshown older one.
      showQueue.Clear();
      showQueue.Enqueue(data);

      if (UIManager.GetInstance<TutorialPrompt>() != null)
      {
         UIManager.GetInstance<TutorialPrompt>().OnIntroEnded(0.5f);
      }

      // Shows at once only when nothing is up; otherwise the request waits for WaitBeforeClosing
      // to call Show.
      Show();
   }

   private IEnumerator WaitBeforeClosing(float waitTime)
   {
      float timer = 0;
      // Unscaled time keeps the countdown running while the game's time scale is zero.
      while (timer < waitTime)
      {
         yield return new WaitForEndOfFrame();
         timer += Time.unscaledDeltaTime;
      }

      // Every prompt closes together, then the half-second gap below separates it from the next
      // one.
      UIManager.CloseAllViewOfType<TutorialPrompt>();

      timer = 0;
      waitTime = 0.5f;

      while (timer < 0.5f)
      {
         yield return new WaitForEndOfFrame();
         timer += Time.unscaledDeltaTime;
      }

      tutorialShown = false;
      Show();
      closeRoutine = null;
   }

   private static void Show()
   {
      // A pending request also waits while the in-game shop prompt is open; it is shown on a later
      // Show call.
      if (!tutorialShown && 
         showQueue.Count > 0 && 
         UIManager.GetInstance<ShopIngamePrompt>() == null)
      {
         tutorialShown = true;
         TutorialPromptData data = showQueue.Dequeue();
         isSuccess = data.isSuccess;
         isWrongIsland = data.isWrongIsland;
         tutorialData = data.tutorialData;
         UIManager.ShowView<TutorialPrompt>(ViewLayers.Modal, null);
      }
   }
}
