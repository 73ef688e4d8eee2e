/*
 * Plays the meta screens through the game host and checks what they show and save. Profile points
 * the save folder at the test's folder and loads profile "0" so a test can seed saved values
 * before Boot; Home then marks the agreement and story as seen, boots and plays six seconds to
 * reach home. Play takes script steps such as clicks, frame counts and seconds, and Texts returns
 * the TextMeshPro strings of the shown view in hierarchy order, which the tests index by position.
 */
using System.Collections.Generic;
using System.Linq;
using Audio;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J38, J39 and J41 to J44: achievements, the leaderboard, the yearbook, the settings and the credits.</summary>
    public class MetaScreenTests : GameplayTest
    {
        /// <summary>
        /// Profile key the tests seed with AchievementStats.
        /// </summary>
        const string STATS_KEY = "SAVED_ACHIEVEMENTS";

        /// <summary>The save profile, before the game starts.</summary>
        Preference.Profile Profile()
        {
            // The save folder is set before Load so the profile is read from the test's folder.
            EngineHost.SaveFolder = saveFolder;
            Preference.Load("0");
            return Preference.ActiveProfile;
        }

        /// <summary>A returning player's start, up to home.</summary>
        void Home()
        {
            // Profile() loads the profile first, so the next line writes to that same active
            // profile.
            Profile().SetValue(AgreementPrompt.AGREEMENT_KEY, true);
            Preference.ActiveProfile.SetValue(StoryScreen.STORY_SAVE, true);
            Boot();
            Play("seconds 6");
        }

        static string[] Texts<T>() where T : View
        {
            // Order follows the view's hierarchy, so callers skip and index by position.
            return Shown<T>().GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToArray();
        }

        [Fact]
        public void Run_ALandingReachesTheScoreAndIslandGoals_EachUnlockPopsInTurn_ANewStartKeepsThem()
        {
            // 9 islands and 990 points sit one landing short of both goals, 10 islands and 1000
            // points, so the first island unlocks both.
            Profile().SetValue(STATS_KEY, new AchievementStats { islandLandedCount = 9, totalScoreCount = 990 });
            PlayFromHome(true);
            JumpTo("Start/Island");
            // The unlocks pop one at a time: the score goal's popup shows first and the island
            // goal's four seconds later.
            Assert.Contains("AchievementUnlockPrompt [Modal]\n  \"Achievement unlocked!\"\n  \"High flyer\"", host.Screen());
            Play("seconds 4");
            Assert.Contains("\"Island hopper\"", host.Screen());
            Play("seconds 4");
            Assert.Null(Shown<AchievementUnlockPrompt>());
            // Each popup was shown once, two in all, and none remains open.
            Assert.Equal(2, host.Lines.Count(l => l == "view shown: AchievementUnlockPrompt"));

            // A fresh boot keeps both goals completed and shows no popup again.
            Home();
            Assert.Equal(new[] { "LandIslands", "Score" }, AchievementManager.AllAchievements.Where(a => a.Completed).Select(a => a.name));
            Assert.False(Printed("view shown: AchievementUnlockPrompt"));
        }

        [Fact]
        public void AchievementScreen_ListsEachGoalsProgress_FlagGoalsCountOnceDone_BackGoesToTheMenu()
        {
            // 12 landed islands against a goal of 10 show as 10/10, the score shows 400/1000 with
            // its reward name, and the magic-ball flag counts as 1/1 once set.
            Profile().SetValue(STATS_KEY, new AchievementStats { islandLandedCount = 12, totalScoreCount = 400, wentOnMagicBall = true });
            Home();
            Play("click MenuButton", "frames 5", "click AchievementsButton", "frames 5");
            string screen = string.Join("|", Texts<AchievementScreen>());
            Assert.Contains("Island hopper|Land on 10 islands.|10/10|Unlocked!", screen);
            Assert.Contains("High flyer|Score 1000 points in all.|400/1000|Fortune", screen);
            Assert.Contains("Attractive|Buy a Magnet.|0/1|Remote", screen);
            Assert.Contains("Fortune teller|Use the magic ball.|1/1|Unlocked!", screen);
            // There is one display row per achievement.
            Assert.Equal(AchievementManager.AllAchievements.Length, Shown<AchievementScreen>().GetComponentsInChildren<AchievementDisplay>().Length);

            Play("click BackButton", "frames 5");
            Assert.NotNull(Shown<MenuScreen>());
        }

        [Theory]
        [InlineData(750, 2)]
        [InlineData(25000, 0)]
        [InlineData(50, 9)]
        public void Leaderboard_ShowsTheBestScoreAtItsRankAmongTheSamples(int best, int rank)
        {
            // Each case puts the saved best at a different rank among ten scores: 750 at index 2,
            // 25000 at the top, 50 last.
            Profile().SetValue("SAVE_BEST_SCORE", best);
            Home();
            Play("click MenuButton", "frames 5", "click LeaderboardButton", "frames 5");
            // The first text is skipped; the next 20 are ten name and score pairs, so rank r's
            // name is at 2r and its score at 2r + 1.
            string[] rows = Texts<LeaderboardScreen>().Skip(1).Take(20).ToArray();
            Assert.Equal("You", rows[2 * rank]);
            Assert.Equal(best.ToString(), rows[2 * rank + 1]);
            List<int> scores = Enumerable.Range(0, 10).Select(i => int.Parse(rows[2 * i + 1])).ToList();
            // The whole list, samples and player alike, stays in descending order.
            Assert.Equal(scores.OrderByDescending(s => s), scores);

            Play("click BackButton", "frames 5");
            Assert.NotNull(Shown<MenuScreen>());
        }

        [Fact]
        public void Yearbook_PagesThroughAllCitizens_TheCollectedOnesNamed_TheWinLeadsToIt()
        {
            // Two collected citizens; every other slot shows ?.
            Profile().SetValue("SAVED_CITIZENS", new List<string> { "ALAN", "KAREN" });
            Home();
            Play("click YearbookButton", "frames 5");
            // The first page holds ten slots then the page label 1/3, and has no left arrow.
            Assert.Equal(new[] { "ALAN", "?", "?", "?", "?", "?", "?", "?", "?", "?", "1/3" }, Texts<YearbookScreen>().Skip(1).Take(11));
            Assert.DoesNotContain("[LeftArrowButton]", host.Screen());
            Play("click RightArrowButton", "frames 2");
            // Index 3 counts the view's first text, so KAREN is the third slot on page two.
            Assert.Equal("KAREN", Texts<YearbookScreen>()[3]);
            Play("click RightArrowButton", "frames 2");
            // The last page holds five slots and has no right arrow, and the screen lists the
            // page-three sound.
            Assert.Equal(new[] { "?", "?", "?", "?", "?", "3/3" }, Texts<YearbookScreen>().Skip(1).Take(6));
            Assert.DoesNotContain("[RightArrowButton]", host.Screen());
            Assert.Contains("SFX_YearbookPage03", host.Screen());
            Play("click BackButton", "frames 5");
            Assert.NotNull(Shown<HomeScreen>());

            // A new run reaches the tutorial's Janice, and the yearbook button there opens the
            // yearbook.
            PlayFromHome(false);
            ReachTheTutorialsJanice();
            Play("click YearbookButton", "seconds 3");
            Assert.NotNull(Shown<YearbookScreen>());
        }

        [Fact]
        public void Settings_TogglesMusicAndSound_ANewStartShowsTheKeptState()
        {
            Home();
            // Music is toggled once and sound twice, so music ends off and sound back on.
            Play("click MenuButton", "frames 5", "click SettingsButton", "frames 5", "click MusicToggle", "click SoundToggle", "click SoundToggle");
            AudioManager audio = Manager<AudioManager>.Instance;
            Assert.False(audio.GetMusicState());
            Assert.True(audio.GetSoundState());
            Play("click BackButton", "frames 5");
            Assert.Null(Shown<SettingsPrompt>());
            Assert.NotNull(Shown<MenuScreen>());

            // A second boot reads the kept state: the music toggle no longer overrides its
            // default, and one click turns music back on.
            Home();
            Play("click MenuButton", "frames 5", "click SettingsButton", "frames 5");
            Assert.False(Shown<SettingsPrompt>().transform.Find("MusicToggle").GetComponent<UToggleButton>().overrideDefaultState);
            Play("click MusicToggle");
            Assert.True(Manager<AudioManager>.Instance.GetMusicState());
        }

        [Fact]
        public void Credits_ShowTheTextWithTheBuildsVersion()
        {
            Home();
            // The version is set after boot and before the credits open, and the credits text
            // carries it.
            MiscWrapper.versionName = "2.3.4";
            Play("click MenuButton", "frames 5", "click CreditsButton", "frames 5");
            Assert.Contains("Version 2.3.4", Texts<CreditsPrompt>()[1]);
            Play("click BackButton", "frames 5");
            Assert.Null(Shown<CreditsPrompt>());
        }
    }
}
