/*
 * End-to-end tests of startup that boot the game, drive it with scripted commands such as "seconds
 * 5", "click AcceptButton" and "key Escape", and check the views shown, the log lines printed and
 * the saved preferences. The tests cover the first-run path through the agreement, the billboard
 * and the story, the shorter path on a later start, and the online billboard. Further tests check
 * the loading screen's screen-only and scene modes, the home screen's buttons, and the menu's ad
 * reward and store link. A second Boot in the same test keeps the saved state unless the save
 * folder is changed.
 */
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J02 to J07: from the splash screen to home and the menu.</summary>
    public class StartupTests : GameTest
    {
        [Fact]
        public void FirstStart_AgreementAndStoryLeadHome_SecondStartGoesFromTheBillboardStraightHome()
        {
            // On the first boot nothing is saved yet, so after 5 s the pre-story screen, the
            // loading screen and the agreement prompt are all shown.
            Boot();
            Play("seconds 5");
            Assert.NotNull(Shown<PreStoryScreen>());
            Assert.NotNull(Shown<LoadingScreen>());
            Assert.NotNull(Shown<AgreementPrompt>());
            Play("click AcceptButton", "seconds 1");
            Assert.True(Printed("view shown: SponsorBillboardPrompt"));
            Assert.True(Printed("view closed: SponsorBillboardPrompt"));
            Assert.NotNull(Shown<StoryScreen>());
            Play("click NextButton", "click NextButton", "click NextButton", "seconds 1");
            Assert.NotNull(Shown<HomeScreen>());

            // This boot runs on the saved agreement and story flags, so the billboard leads
            // straight home.
            Boot();
            Play("seconds 6");
            Assert.True(Printed("view shown: SponsorBillboardPrompt"));
            Assert.False(Printed("view shown: AgreementPrompt"));
            Assert.False(Printed("view shown: StoryScreen"));
            Assert.NotNull(Shown<HomeScreen>());
        }

        [Fact]
        public void OnlineBillboard_PlaysABlankAdThatEnds()
        {
            // ReturningPlayer is called before Boot so that the first-run agreement and story do
            // not come between the billboard and home.
            ReturningPlayer();
            Boot(device => device.Online = true);
            Play("seconds 6");
            Assert.True(Printed("FW: callback: SLOT_LOADED"));
            Assert.True(Printed("FW: callback: SHOW_ENDED"));
            Assert.False(Printed("FW: callback: REQUEST_FAILED"));
            Assert.NotNull(Shown<HomeScreen>());
        }

        [Fact]
        public void Agreement_AcceptStoresTheKey_BackQuits()
        {
            Boot();
            Play("seconds 5", "click AcceptButton");
            Assert.True(Preference.ActiveProfile.GetValue<bool>(AgreementPrompt.AGREEMENT_KEY));
            Assert.Null(Shown<AgreementPrompt>());

            // A fresh save folder has no stored agreement, so the prompt appears again and can be
            // declined.
            Boot(device => device.SaveFolder = saveFolder + "-declined");
            Play("seconds 5");
            Assert.False(host.QuitRequested);
            // Back on the agreement prompt requests a quit rather than closing the prompt.
            Shown<AgreementPrompt>().Back();
            Assert.True(host.QuitRequested);
        }

        [Fact]
        public void Story_PagesTurnWithNextAndEndOnHome()
        {
            Boot();
            Play("seconds 5", "click AcceptButton", "seconds 1");
            StoryScreen story = Shown<StoryScreen>();
            Assert.True(Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE));
            Assert.Contains("sounds: MUSIC_ComicStrip", host.Screen());
            Transform pages = story.transform;
            Assert.True(pages.Find("Page1").gameObject.activeSelf);
            Play("click NextButton");
            Assert.False(pages.Find("Page1").gameObject.activeSelf);
            Assert.True(pages.Find("Page2").gameObject.activeSelf);
            Assert.Equal(1, story.CurrentPage);
            Play("click NextButton", "click NextButton", "frames 10");
            Assert.NotNull(Shown<HomeScreen>());
            Assert.Contains("sounds: MUSIC_Menu", host.Screen());
        }

        [Fact]
        public void Loading_ScreenOnlyAndSceneModesFillTheBarThenOpenTheTarget()
        {
            BootToHome(false);
            // In screen-only mode the bar stays hidden, and the target screen replaces the loading
            // screen within about a dozen frames.
            LoadingScreen.TransitionTo(typeof(MenuScreen));
            Play("frames 2");
            Assert.False(Shown<LoadingScreen>().transform.Find("LoadingBar").gameObject.activeSelf);
            Play("frames 10");
            Assert.NotNull(Shown<MenuScreen>());
            Assert.Null(Shown<LoadingScreen>());

            // With no target screen, both modes go home and close.
            LoadingScreen.TransitionTo((System.Type)null);
            Play("frames 12");
            Assert.NotNull(Shown<HomeScreen>());
            Assert.Null(Shown<LoadingScreen>());
            // Scene mode with no target screen also closes the loading screen once the scene has
            // loaded.
            LoadingScreen.TransitionTo("01-Menu", null);
            Play("seconds 3");
            Assert.Null(Shown<LoadingScreen>());

            // In scene mode the fill is below 1 while the scene loads and reaches exactly 1 once
            // 02-Game is active.
            LoadingScreen.TransitionTo("02-Game", typeof(HomeScreen));
            Play("frames 2");
            Image bar = Shown<LoadingScreen>().transform.Find("LoadingBar/Fill").GetComponent<Image>();
            Assert.True(bar.fillAmount < 1f);
            Play("seconds 3");
            Assert.Equal("02-Game", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, bar.fillAmount);
            Assert.NotNull(Shown<HomeScreen>());
            Assert.Null(Shown<LoadingScreen>());
        }

        [Fact]
        public void Home_PlayLoadsTheGameScene_MoreGamesNeedsTheInternet_BackAsksToQuit()
        {
            BootToHome(false);
            // The boot here is offline, so More Games shows a prompt instead of opening a page.
            Play("click MoreGamesButton", "frames 5");
            Assert.NotNull(Shown<GenericPrompt>());
            // Escape on the home screen asks for confirmation before quitting. CloseButton
            // dismisses that prompt.
            Play("click CloseButton", "frames 5", "key Escape", "frames 5");
            Assert.Contains("\"Do you really want to quit the game?\"", host.Screen());
            Play("click CloseButton", "frames 5");
            Assert.False(Shown<HomeScreen>().transform.Find("ShopRays").gameObject.activeSelf);
            Play("click PlayButton", "seconds 2");
            Assert.True(Printed("Upsight: milestone game_play"));
            Assert.Equal("02-Game", SceneManager.GetActiveScene().name);
            Assert.NotNull(Shown<HUD>());

            // With the device online and a sponsor set, the shop rays show and More Games opens
            // the sponsor's page with no prompt.
            BootToHome(true, sponsor: true);
            Assert.True(Shown<HomeScreen>().transform.Find("ShopRays").gameObject.activeSelf);
            Play("click MoreGamesButton");
            Assert.True(Printed("Application.OpenURL http://www.moregames.example/mobile/index.html"));
            Assert.Null(Shown<GenericPrompt>());
        }

        [Fact]
        public void Menu_AdsPayOnlineOnly_RateOpensTheStore_BackGoesHome()
        {
            // Online, the ad reward adds 50 to the cash.
            BootToHome(true);
            Play("click MenuButton", "frames 5");
            int cash = ScoreManager.Cash;
            Play("click WatchAdButton", "frames 10");
            Assert.Equal(cash + 50, ScoreManager.Cash);
            Play("click RateButton");
            Assert.True(Printed("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.app"));
            Play("key Escape", "frames 5");
            Assert.NotNull(Shown<HomeScreen>());

            // Offline, watching an ad leaves the cash at 0 and shows a prompt instead.
            BootToHome(false);
            Play("click MenuButton", "frames 5", "click WatchAdButton", "frames 10");
            Assert.Equal(0, ScoreManager.Cash);
            Assert.NotNull(Shown<GenericPrompt>());
        }
    }
}
