/*
 * Plays runs to their end: death in the void with the checkpoint prompt and its paid ad, the
 * rewind the remote's watch gives, the tutorial's win at Janice, and the fail screen's Retry and
 * Home buttons. Each test starts from home, drives input through Play, and checks the prompt
 * shown, Time.timeScale, the character's flags and the screen text. JumpIntoTheVoid is the shared
 * way to die. Each test chains a second outcome onto the first, so its later assertions also check
 * the state the earlier prompt left behind.
 */
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>J14, J15, J23 and J24: a run's end: death and the checkpoint, the rewind, the win at Janice and the fail.</summary>
    public class RunEndTests : GameplayTest
    {
        /// <summary>A drag down from the character: it flies up, where no island is, and leaves the level.</summary>
        void JumpIntoTheVoid()
        {
            // Three seconds are long enough for the character to die, as the first test checks.
            Play("drag 540 960 540 460", "release", "seconds 3");
        }

        [Fact]
        public void Void_DeathShowsTheCheckpointPrompt_BackShowsTheFail_OnlineTheAdPaysAndTheRunGoesOn()
        {
            PlayFromHome(true);
            JumpIntoTheVoid();
            Assert.True(MainCharacter.Instance.CompletelyDead);
            Assert.NotNull(Shown<CheckpointPrompt>());
            // The checkpoint prompt freezes the game clock.
            Assert.Equal(0f, Time.timeScale);
            // Back turns down the checkpoint and shows the fail result.
            Play("click BackButton", "frames 5");
            Assert.Null(Shown<CheckpointPrompt>());
            Assert.NotNull(Shown<ResultPromptFail>());

            PlayFromHome(true, online: true);
            JumpTo("Start/Island");
            JumpIntoTheVoid();
            Play("click WatchVideoButton", "seconds 2");
            // The ad pays cashAmount and the run resumes at time scale 1. The character comes back
            // on the starter island even though it fell from Start/Island, and the jump that
            // follows shows the run goes on.
            Assert.Equal(CheckpointPrompt.cashAmount, ScoreManager.Cash);
            Assert.Null(Shown<CheckpointPrompt>());
            Assert.False(MainCharacter.Instance.Dead);
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("on Start/StarterIsland", host.Screen());
            JumpTo("Start/Island");
            Assert.Contains("on Start/Island", host.Screen());
        }

        [Fact]
        public void Remote_DeathRewindsToTheIslandLeft_OnceOnly()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            MainCharacter character = MainCharacter.Instance;
            // Set by the rewind-completed event, so the test can see the rewind finished.
            bool rewound = false;
            character.OnRewindCompleted += () => rewound = true;
            // The watch is set directly, without spending a REMOTE.
            character.UsingWatch = true;
            Play("drag 540 960 540 460", "release");
            // Waits up to 60 frames for the rewind to start.
            for (int frame = 0; frame < 60 && !character.IsRewinding; frame++) Play("frames 1");
            Assert.True(character.IsRewinding);
            Assert.Contains("sounds: SFX_RemoteRewind, MUSIC_Game", host.Screen());
            Play("seconds 3");
            Assert.True(rewound);
            Assert.Null(Shown<CheckpointPrompt>());
            // The character is back on the island it jumped from, and the watch is spent.
            Assert.Contains("character (540, 960) on Start/Island", host.Screen());
            Assert.False(character.UsingWatch);

            // Without the watch, the next death opens the checkpoint prompt.
            JumpIntoTheVoid();
            Assert.NotNull(Shown<CheckpointPrompt>());
        }

        [Fact]
        public void Janice_TheFirstWinEndsTheTutorial_HomeAndRetryLeadOn()
        {
            PlayFromHome(false);
            ReachTheTutorialsJanice();
            Assert.True(MainCharacter.Instance.InJanice);
            Assert.NotNull(Shown<ResultPromptWin>());
            Assert.True(MainCharacter.Instance.IsTutorialComplete);
            // Retry after the win builds a new level, logged as a valid level with 2 easy, and
            // starts with every counter at zero.
            Play("click RetryButton", "seconds 3");
            Assert.Null(Shown<ResultPromptWin>());
            Assert.Contains(host.Lines, l => l.StartsWith("Valid level with 2 easy"));
            Assert.Contains("score 0, cash 0, tokens 0, citizens 0/2", host.Screen());

            // Dies, turns down the checkpoint, then goes home from the fail result.
            Play("drag 540 960 540 460", "release", "seconds 3", "click BackButton", "frames 5", "click HomeButton", "seconds 3");
            Assert.NotNull(Shown<HomeScreen>());
            // Home loads the 01-Menu scene, and no character is left.
            Assert.Equal("01-Menu", SceneManager.GetActiveScene().name);
            Assert.Null(MainCharacter.Instance);
        }

        [Fact]
        public void Fail_RetryStartsANewRunWhoseItemsWork_HomeGoesHome()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            JumpIntoTheVoid();
            Play("click BackButton", "frames 5", "click RetryButton", "seconds 3");
            Assert.Null(Shown<ResultPromptFail>());
            Assert.Equal(0, ScoreManager.Score);
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());
            Assert.Equal(1f, Time.timeScale);
            // The HUD outlives the run: its items serve the new run's character.
            Play("click REMOTE", "frames 2");
            Assert.True(MainCharacter.Instance.UsingWatch);
            // Cleared so that the next void jump is a death, not a rewind.
            MainCharacter.Instance.UsingWatch = false;

            JumpIntoTheVoid();
            Play("click BackButton", "frames 5", "click HomeButton", "seconds 3");
            Assert.NotNull(Shown<HomeScreen>());
            // At home the HUD is gone.
            Assert.Null(Shown<HUD>());
        }
    }
}
