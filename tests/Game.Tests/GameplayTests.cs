using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J09 and J32: a run of the game scene, from Play on home.</summary>
    public class GameplayTests : GameTest
    {
        /// <summary>A returning player presses Play on home; tutorialDone is the profile's tutorial state, null leaving it as saved.</summary>
        void PlayFromHome(bool? tutorialDone = null)
        {
            EngineHost.SaveFolder = saveFolder;
            Preference.Load("0");
            Preference.ActiveProfile.SetValue(AgreementPrompt.AGREEMENT_KEY, true);
            Preference.ActiveProfile.SetValue(StoryScreen.STORY_SAVE, true);
            if (tutorialDone.HasValue) Preference.ActiveProfile.SetValue(HUD.SAVED_TUTORIAL_KEY, tutorialDone.Value);
            Boot();
            Play("seconds 6", "click PlayButton", "seconds 3");
        }

        static string Label(string name) { return HUD.Instance.transform.Find(name).GetComponent<TextMeshProUGUI>().text; }

        [Fact]
        public void Play_TutorialLevelUntilTheFirstWin_ThenARegularLevelWhoseModulesStream()
        {
            PlayFromHome();
            Assert.NotNull(UIManager.GetInstance<HUD>());
            Assert.Contains(host.Lines, l => l.StartsWith("Valid level with 0 easy, 0 medium, 0 hard, 0 janice"));
            Assert.Equal("Tutorial", LevelGenerator.Instance.GetCurrentModule().name);
            Assert.Contains("character (540, 960) on Tutorial/StarterIsland", host.Screen());
            MainCharacter.Instance.IsTutorialComplete = true;

            PlayFromHome();
            Assert.Contains(host.Lines, l => Regex.IsMatch(l, "^Valid level with [1-9] easy, [1-9] medium, 1 hard, 1 janice, [1-5] citizens"));
            Assert.Equal("Start", LevelGenerator.Instance.GetCurrentModule().name);
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());

            var modules = LevelGenerator.Instance.GetAllModules();
            ModuleData second = modules[1], last = modules.Last();
            Assert.True(second.module != null);
            Assert.True(last.module == null);
            MainCharacter.Instance.transform.parent = null;
            MainCharacter.Instance.transform.position = last.position + Vector3.right * 30f;
            Play("frames 2");
            Assert.True(second.module == null);
            Assert.True(last.module != null);
            Assert.True(modules[0].module != null);
        }

        [Fact]
        public void Hud_CountersShowScoreManagersValuesAndFollowThem()
        {
            PlayFromHome(true);
            Assert.Equal("0", Label("ScoreLabel"));
            Assert.Equal("0/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            Assert.True(ScoreManager.MaxCitizen > 0);

            ScoreManager.Score = 120;
            ScoreManager.Cash = 40;
            ScoreManager.GachaToken = 3;
            ScoreManager.Citizen = 1;
            Play("frames 1");
            Assert.Equal("120", Label("ScoreLabel"));
            Assert.Equal("40", Label("CashLabel"));
            Assert.Equal("3", Label("GachaTokenLabel"));
            Assert.Equal("1/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            Assert.Contains("score 120, cash 40, tokens 3, citizens 1/" + ScoreManager.MaxCitizen, host.Screen());
        }

        [Fact]
        public void Citizens_EachShownOncePerLevel_ThoseOfAWonLevelAreKeptAndNotShownAgain()
        {
            PlayFromHome(true);
            CitizenManager citizens = CitizenManager.Instance;
            var shown = Enumerable.Range(0, 26).Select(i => citizens.GetAndSpawnRandomCitizen()).ToList();
            Assert.Equal(ECitizen.NONE, shown.Last());
            shown.RemoveAll(c => c == ECitizen.NONE);
            Assert.Equal(shown.Count, shown.Distinct().Count());

            citizens.CollectCitizen(shown[0]);
            Assert.Equal("1/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            citizens.UnlockCollectedCitizens();

            PlayFromHome();
            Assert.Equal(1, CitizenManager.Instance.GetCollectedCitizenCount());
            var again = Enumerable.Range(0, 25).Select(i => CitizenManager.Instance.GetAndSpawnRandomCitizen()).ToList();
            Assert.DoesNotContain(shown[0], again);
        }
    }
}
