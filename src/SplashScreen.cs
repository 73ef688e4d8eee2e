/*
 * Splash sequence. When UIManager reports this view shown, it plays a full-screen movie chosen by
 * screen aspect ratio, then shows the logo for 1.5 seconds or until SkipLogo. It records the
 * launch milestone and prepares a billboard with Upsight, then hands LoadToHomeScreen to
 * LoadingScreen. That loader shows PreStoryScreen and drives the loading percentage. If no
 * agreement is stored, it shows AgreementPrompt; otherwise it closes the loading screens and
 * starts the loading billboard ads.
 */
using System.Collections;
using Audio;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : View
{
    public string fourThreeVideoPath;
    public string sixteenNineVideoPath;

    private bool skipLogo;

    [SerializeField]
    private GameObject torrotorLogo;

    private void Start()
    {
        UIManager.OnShowedView += ShowedView;
    }

    private void ShowedView(IView view, IViewInfo info)
    {
        // OnShowedView fires for every view, so only this view's own show starts the sequence.
        if (view != (object) this)
        {
            return;
        }

        StartCoroutine(ShowPreloaderVideo());
    }

    private IEnumerator ShowPreloaderVideo()
    {
        var videoPath = sixteenNineVideoPath;
        // Example: 1024x768 is about 1.33, below 1.4, so it uses the 4:3 video; 1920x1080 is about
        // 1.78, so it keeps the 16:9 path.
        if (((float) Screen.currentResolution.width / Screen.currentResolution.height) < 1.4)
        {
            videoPath = fourThreeVideoPath;
        }

        Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Hidden,
            FullScreenMovieScalingMode.AspectFit);

        yield return new WaitForSeconds(0.25f);
        torrotorLogo.SetActive(true);

        var timer = 0.0f;

        while (timer < 1.5f)
        {
            // Skipping sets the timer to the limit, and the time added after the frame wait pushes
            // it past 1.5, so the loop ends at the next check.
            if (skipLogo)
                timer = 1.5f;

            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
        }

        Upsight.recordMilestoneEvent("game_launch");
        Upsight.prepareBillboard("game_launch");

        // Unsubscribed only after the whole sequence, once the loader is handed to LoadingScreen.
        UIManager.OnShowedView -= ShowedView;
        LoadingScreen.ManualTransition(LoadToHomeScreen());
    }

    public void SkipLogo()
    {
        skipLogo = true;
    }

    private IEnumerator LoadToHomeScreen()
    {
        UIManager.ShowView<PreStoryScreen>();
        // Set to half after requesting PreStoryScreen and to full once its instance exists; the
        // next loop then waits for the visible fill to reach 1.
        LoadingScreen.Percentage = 0.5f;
        while (UIManager.GetInstance(typeof(PreStoryScreen)) == null)
        {
            yield return null;
        }
        LoadingScreen.Percentage = 1.0f;
        while (LoadingScreen.Instance.CurrentLoadingFill < 1.0f)
        {
            yield return null;
        }
       
        // Only the branch with a stored agreement closes the LoadingScreen views and starts the
        // billboard; the agreement path ends once AgreementPrompt exists.
        if (!Preference.ActiveProfile.HasKey("AGREEMENT_KEY"))
        {
            UIManager.ShowView<AgreementPrompt>(ViewLayers.Modal);
            while (UIManager.GetInstance(typeof(AgreementPrompt)) == null)
            {
                yield return null;
            }
        }
        else
        {
            Upsight.recordMilestoneEvent("game_privacy");
            Upsight.prepareBillboard("game_privacy");

            UIManager.CloseAllViewOfType<LoadingScreen>();
            // Read by SponsorBillboardPrompt when the ads finish, to route to the story or home
            // screen.
            SponsorBillboardPrompt.FromLoading = true;
            Manager<PublicityManager>.Instance.ShowLoadingBillboardAds();
        }
    }
}
