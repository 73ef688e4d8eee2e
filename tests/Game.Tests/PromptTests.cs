/*
 * Drives the in-run prompts through scripted input: the pause menu and its how-to pages, the map,
 * and the magic ball, gacha machine and in-game shop reached by jumping left from the starter
 * island. Each test opens a prompt and checks it through Shown<T>, the screen text, Time.timeScale
 * and the score manager. It then closes the prompt and checks that the run goes on. Runs started
 * online let the watch-video buttons pay; offline runs do not. GoLeftTo walks the special islands
 * in a fixed order, so reaching the shop means passing and closing the magic ball and gacha
 * prompts first.
 */
using System.Linq;
using Audio;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J25 to J30: the in-game prompts, and the magic ball, gacha and shop islands left of the Start module's starter island.</summary>
    public class PromptTests : GameplayTest
    {
        /// <summary>
        /// Short path to the AudioManager singleton, whose music and sound states the pause test
        /// checks.
        /// </summary>
        static AudioManager Audio { get { return Manager<AudioManager>.Instance; } }

        /// <summary>Jumps left from the starter island, one special island after another, closing the prompt of each one passed.</summary>
        void GoLeftTo(string island)
        {
            // The islands come in this fixed order, so GoLeftTo("Shop") passes the magic ball and
            // the gacha machine and closes both of their prompts; a name not in the list walks all
            // three and closes each one.
            foreach (string special in new[] { "MagicBall", "Gacha", "Shop" })
            {
                JumpTo("Start/" + special);
                // The target island's prompt is left open for the test to use.
                if (special == island) return;
                Play("click CloseButton", "frames 3");
            }
        }

        [Fact]
        public void Pause_StopsTimeAndShowsTheMenu_ResumeAndEscapeGoOn_TogglesAreKept_HomeGoesHome()
        {
            PlayFromHome(true);
            Play("click PauseButton", "frames 2");
            Assert.NotNull(Shown<PauseMenuPrompt>());
            // Pausing freezes the game clock at 0, and resuming sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[RetryButton]", host.Screen());
            // Both toggles are switched off from the pause menu before resuming, and both states
            // stay off afterwards.
            Play("click MusicToggle", "click SoundToggle", "click ResumeButton", "frames 3");
            Assert.Null(Shown<PauseMenuPrompt>());
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Audio.GetMusicState());
            Assert.False(Audio.GetSoundState());

            // Escape opens the pause menu, and a second Escape closes it as Resume does.
            Play("key Escape", "frames 2");
            Assert.NotNull(Shown<PauseMenuPrompt>());
            Play("key Escape", "frames 3");
            Assert.Null(Shown<PauseMenuPrompt>());
            Assert.Equal(1f, Time.timeScale);

            // A new run still has the music off, so the toggle outlives the run.
            PlayFromHome(true);
            Assert.False(Audio.GetMusicState());
            // Music is switched back on from the pause menu before Home; leaving through Home must
            // also set the time scale back to 1.
            Play("click PauseButton", "frames 2", "click MusicToggle", "click HomeButton", "seconds 3");
            Assert.True(Audio.GetMusicState());
            Assert.NotNull(Shown<HomeScreen>());
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void Pause_RetryStartsANewRun_OnlyAfterTheTutorial_RefusedWhileRewindingOrDead()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            // Retry goes back to the starter island with the score reset to 0.
            Play("click PauseButton", "frames 2", "click RetryButton", "seconds 3");
            Assert.Null(Shown<PauseMenuPrompt>());
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());
            Assert.Equal(0, ScoreManager.Score);
            Assert.Equal(1f, Time.timeScale);

            JumpTo("Start/Island");
            // The watch is set directly rather than through the REMOTE slot, so no stock is spent.
            MainCharacter.Instance.UsingWatch = true;
            Play("drag 540 960 540 460", "release");
            // Waits up to 60 frames for the rewind to begin; the bound stops the loop if the
            // rewind never starts.
            for (int frame = 0; frame < 60 && !MainCharacter.Instance.IsRewinding; frame++) Play("frames 1");
            // Pausing during the rewind is refused.
            Play("click PauseButton", "frames 2");
            Assert.Null(Shown<PauseMenuPrompt>());
            // After the rewind the watch is spent, so the next fall into the void is a full death,
            // and pausing is refused then too.
            Play("seconds 3", "drag 540 960 540 460", "release", "seconds 3");
            Assert.True(MainCharacter.Instance.CompletelyDead);
            Play("click PauseButton", "frames 2");
            Assert.Null(Shown<PauseMenuPrompt>());

            // This run goes through the tutorial, and its pause menu has no Retry button.
            PlayFromHome(false);
            // The tutorial's first card waits for a tap.
            Play("press 100 100", "release", "seconds 1", "click PauseButton", "frames 2");
            Assert.NotNull(Shown<PauseMenuPrompt>());
            Assert.DoesNotContain("[RetryButton]", host.Screen());
        }

        [Fact]
        public void Help_ShowsTheHowToPagesOverThePauseMenu_TheArrowsPageThrough()
        {
            PlayFromHome(true);
            Play("click PauseButton", "frames 2", "click HelpButton", "frames 2");
            Assert.NotNull(Shown<HowToPrompt>());
            // While the help pages are open, they replace the pause menu's buttons.
            Assert.DoesNotContain("[ResumeButton]", host.Screen());
            // Page 1 of 3 has only the right arrow, page 3 has only the left arrow, and page 2 has
            // both.
            Assert.Contains("\"Jump\"\n  \"Drag away from the character and let go to jump the other way.\"\n  \"1/3\"\n  [RightArrow]\n  [CloseButton]", host.Screen());
            Play("click RightArrow", "click RightArrow");
            Assert.Contains("\"Items\"", host.Screen());
            Assert.Contains("\"3/3\"\n  [LeftArrow]\n  [CloseButton]", host.Screen());
            Play("click LeftArrow");
            Assert.Contains("\"2/3\"\n  [LeftArrow]\n  [RightArrow]", host.Screen());
            // Paging swaps the page rather than stacking copies: after three moves only one page
            // animator is left.
            Assert.Single(Object.FindObjectsOfType<Animator>(), a => a.name == "Page(Clone)");

            // Closing the help returns to the pause menu, with the game still paused.
            Play("click CloseButton", "frames 3");
            Assert.Null(Shown<HowToPrompt>());
            Assert.Contains("[ResumeButton]", host.Screen());
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void Map_AFramePerModule_VisitedOnesColoured_TheCharactersMarked_RefusedWhileJumping()
        {
            PlayFromHome(true);
            // With no wait the character is still in the air, so the map button is refused.
            JumpTo("Start/Island", wait: 0f);
            Play("click MapButton", "frames 2");
            Assert.Null(Shown<MapPrompt>());
            // Three seconds let the first jump land.
            Play("seconds 3");
            JumpTo("EasyA/IslandA");
            Play("click MapButton", "frames 2");
            Assert.NotNull(Shown<MapPrompt>());

            var modules = LevelGenerator.Instance.GetAllModules();
            Transform frames = Shown<MapPrompt>().transform.Find("Frames");
            // There is one frame per module, and each frame sits at its own place.
            Assert.Equal(modules.Count, frames.childCount);
            Assert.Equal(modules.Count, frames.Cast<Transform>().Select(f => f.localPosition).Distinct().Count());
            // The frames follow the modules' order, so a module's index picks its frame.
            int easy = modules.FindIndex(m => m.name == "EasyA"), next = modules.FindIndex(m => m.name == "EasyB");
            // EasyA has been visited and takes its difficulty colour; EasyB has not been visited
            // yet and stays white.
            Assert.Equal(modules[easy].GetDifficultyColor(), frames.GetChild(easy).GetComponent<Image>().color);
            Assert.Equal(Color.white, frames.GetChild(next).GetComponent<Image>().color);
            // EasyA's icon holder shows a citizen icon and then a gumball icon; EasyB's holder
            // shows none.
            Assert.Equal(new[] { "citizen-icon", "gumball-icon" }, frames.GetChild(easy).GetChild(0).GetComponentsInChildren<Image>().Select(i => i.sprite.name));
            Assert.Equal(0, frames.GetChild(next).GetChild(0).childCount);

            // The map blocks the jump input until it closes.
            Play("drag 540 960 40 960", "release", "frames 2");
            Assert.False(MainCharacter.Instance.Jumping);
            Play("click CloseButton", "frames 3");
            Assert.Null(Shown<MapPrompt>());
            Play("drag 540 960 40 960", "release", "frames 2");
            Assert.True(MainCharacter.Instance.Jumping);
        }

        [Fact]
        public void MagicBall_PayingTurnsOnTheArrowsToTheUncollectedCitizensAndJanice_OnceOnly()
        {
            PlayFromHome(true);
            // The player starts with 300 cash and paying leaves 50, so the ball costs 250.
            ScoreManager.Cash = 300;
            JumpTo("Start/MagicBall");
            Assert.NotNull(Shown<MagicBallPrompt>());
            // The HUD canvas is hidden while the prompt is up and shown again once it closes.
            Assert.False(HUD.Instance.GetComponent<Canvas>().enabled);
            // Where an overlay canvas stands on a 1080 x 1920 screen.
            UIManager.Canvas.transform.position = new Vector3(540f, 960f, 0f);
            Play("click PayButton", "frames 3");
            Assert.Null(Shown<MagicBallPrompt>());
            Assert.Equal(50, ScoreManager.Cash);
            Assert.True(HUD.Instance.GetComponent<Canvas>().enabled);
            Assert.True(HUD.Instance.IsMagicBallActivated);
            // Arrows go to each module whose citizen is not collected, plus the Janice module:
            // here EasyA, MediumA and Janice, one arrow each, three in all.
            var targets = LevelGenerator.Instance.GetAllModules().Where(m => !m.IsCitizenCollected || m.GetMapIconType() == MapIconType.JANICE).Select(m => m.name);
            Assert.Equal(new[] { "EasyA", "MediumA", "Janice" }, targets);
            Assert.Equal(3, HUD.Instance.GetComponentsInChildren<RectTransform>().Count(t => t.name == "Arrow(Clone)"));
            // The modules lie to the right, whatever place the HUD's canvas takes.
            Assert.All(HUD.Instance.GetComponentsInChildren<RectTransform>().Where(t => t.name == "Arrow(Clone)"), t => Assert.Equal(0f, t.eulerAngles.z));
            // After payment the ball island's animation shows its Off texture.
            Assert.Equal("Off", Object.FindObjectOfType<IslandMagicBall>().GetComponent<SpriteSheetAnimator>().GetTexture());

            // Leaving the ball island and coming back does not open the prompt again.
            JumpTo("Start/StarterIsland");
            JumpTo("Start/MagicBall");
            Assert.Null(Shown<MagicBallPrompt>());
        }

        [Fact]
        public void MagicBall_AnAdWatchedOnlinePays250Once_EvenTappedTwice_AndTurnsOnTheArrows_NotOnceClosed()
        {
            PlayFromHome(true, online: true);
            JumpTo("Start/MagicBall");
            // Two taps before the ad ends still pay cashAmount only once.
            Play("click WatchVideoButton", "click WatchVideoButton", "seconds 2");
            Assert.Null(Shown<MagicBallPrompt>());
            Assert.Equal(MagicBallPrompt.cashAmount, ScoreManager.Cash);
            Assert.True(HUD.Instance.IsMagicBallActivated);

            // Closed before its ad ends, the prompt pays nothing.
            PlayFromHome(true, online: true);
            JumpTo("Start/MagicBall");
            // Close is clicked right after the ad starts.
            Play("click WatchVideoButton", "click CloseButton", "seconds 2");
            Assert.Equal(0, ScoreManager.Cash);
            Assert.False(HUD.Instance.IsMagicBallActivated);
        }

        [Fact]
        public void Gacha_FiveTokensDrawTokensOrTwoToFiveOfAnItem_Saved_FewerLeaveThePayButtonOff()
        {
            PlayFromHome(true);
            // Four tokens are one short of a draw, so Pay stays disabled.
            ScoreManager.GachaToken = 4;
            GoLeftTo("Gacha");
            Assert.NotNull(Shown<GachaMachinePrompt>());
            Assert.Contains("[PayButton] (disabled)", host.Screen());

            PlayFromHome(true);
            ScoreManager.GachaToken = 5;
            Item[] items = InventoryManager.AllItems;
            // Quantities before the draw, kept so the test can work out what the draw added to
            // each item.
            int[] before = items.Select(i => i.Quantity).ToArray();
            GoLeftTo("Gacha");
            Play("click PayButton", "frames 2");
            int[] gained = items.Select((item, i) => item.Quantity - before[i]).ToArray();
            // The prize is random, so both outcomes are checked. If tokens remain, five were paid
            // and 1 to 10 came back as the prize, with no item changed. If no tokens remain,
            // exactly one item rose, by 2 to 5.
            if (ScoreManager.GachaToken > 0)
            {
                Assert.InRange(ScoreManager.GachaToken, 1, 10);
                Assert.All(gained, g => Assert.Equal(0, g));
            }
            else
            {
                Assert.Single(gained, g => g != 0);
                Assert.InRange(gained.Sum(), 2, 5);
            }
            // A fresh run must show the same tokens and quantities, which shows the draw was
            // saved.
            int tokens = ScoreManager.GachaToken;
            int[] after = items.Select(i => i.Quantity).ToArray();
            Play("click CloseButton", "frames 3");
            Assert.Null(Shown<GachaMachinePrompt>());

            PlayFromHome(true);
            Assert.Equal(tokens, ScoreManager.GachaToken);
            Assert.Equal(after, InventoryManager.AllItems.Select(i => i.Quantity));
        }

        [Fact]
        public void Shop_BlocksTheJumpWhileOpen_AnAdWatchedOnlinePays250Once_OfflineItAsksForTheInternet()
        {
            PlayFromHome(true, online: true);
            GoLeftTo("Shop");
            Assert.NotNull(Shown<ShopIngamePrompt>());
            // A jump drag while the shop is open starts no jump.
            Play("drag 540 960 40 960", "release", "frames 2");
            Assert.False(MainCharacter.Instance.Jumping);
            // Two taps on the ad still pay 250 only once.
            Play("click WatchVideoButton", "click WatchVideoButton", "seconds 2");
            Assert.Equal(250, ScoreManager.Cash);
            Play("click CloseButton", "frames 3");
            Assert.Null(Shown<ShopIngamePrompt>());

            // Offline, the same button opens a generic prompt and pays nothing.
            PlayFromHome(true);
            GoLeftTo("Shop");
            Play("click WatchVideoButton", "seconds 2");
            Assert.NotNull(Shown<GenericPrompt>());
            Assert.Equal(0, ScoreManager.Cash);
        }
    }
}
