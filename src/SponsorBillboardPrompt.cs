/*
 * Static handling for a billboard ad. Init locks music, game sounds and voice sounds under this
 * type's name and subscribes to OnAdsFinished. When the ads finish, the handler unsubscribes,
 * routes to StoryScreen or HomeScreen if the ad came from loading, and unlocks all three sounds.
 * It then polls on a PublicityManager coroutine every 0.2 seconds until a billboard prompt
 * instance exists, and force-closes it.
 */
using System.Collections;
using UI;
using Audio;
using UnityEngine;

public class SponsorBillboardPrompt : View
{
    /// <summary>
    /// Static and reset to false after one use, so only the first ads finish after loading triggers
    /// the routing.
    /// </summary>
    public static bool FromLoading = false;

    public static void Init()
    {
        Manager<AudioManager>.Instance.LockMusic(typeof(SponsorBillboardPrompt).ToString());
        Manager<AudioManager>.Instance.LockGameSounds(typeof(SponsorBillboardPrompt).ToString());
        Manager<AudioManager>.Instance.LockVoiceSounds(typeof(SponsorBillboardPrompt).ToString());

        Manager<PublicityManager>.Instance.OnAdsFinished += OnAdsFinished;
    }

    private static void OnAdsFinished()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnAdsFinished;
        if (FromLoading)
        {
            FromLoading = false;
            // The story is shown when its key is missing or stored as false; StoryScreen writes
            // true on its Start.
            if (!Preference.ActiveProfile.HasKey(StoryScreen.STORY_SAVE) || !Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE))
            {
                UIManager.ShowView<StoryScreen>(ViewLayers.Main);
            }
            else
            {
                UIManager.ShowView<HomeScreen>(ViewLayers.Main);
            }
        }

        Manager<AudioManager>.Instance.UnlockMusic(typeof(SponsorBillboardPrompt).ToString());
        Manager<AudioManager>.Instance.UnlockGameSounds(typeof(SponsorBillboardPrompt).ToString());
        Manager<AudioManager>.Instance.UnlockVoiceSounds(typeof(SponsorBillboardPrompt).ToString());

        // A static method has no MonoBehaviour to run a coroutine on, so PublicityManager hosts
        // it. It keeps polling until an instance appears.
        Manager<PublicityManager>.Instance.StartCoroutine(WaitForScreen());
    }

    private static IEnumerator WaitForScreen()
    {
        while (UIManager.GetInstance<SponsorBillboardPrompt>() == null)
        {
            yield return new WaitForSeconds(0.2f);
        }

        UIManager.ForceClose(UIManager.GetInstance<SponsorBillboardPrompt>());
    }
}
