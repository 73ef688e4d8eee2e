using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Plays runs of the game scene as a player does, from home.</summary>
    public abstract class GameplayTest : GameTest
    {
        /// <summary>A returning player presses Play on home; tutorialDone is the profile's tutorial state, null leaving it as saved.</summary>
        protected void PlayFromHome(bool? tutorialDone = null, bool online = false)
        {
            ReturningPlayer();
            if (tutorialDone.HasValue) Preference.ActiveProfile.SetValue(HUD.SAVED_TUTORIAL_KEY, tutorialDone.Value);
            Boot(device => device.Online = online);
            Play("seconds 6", "click PlayButton", "seconds 3");
        }

        protected static string Label(string name) { return HUD.Instance.transform.Find(name).GetComponent<TextMeshProUGUI>().text; }

        /// <summary>Where `screen` shows the character or an island.</summary>
        protected Vector2 OnScreen(string what)
        {
            Match m = Regex.Match(host.Screen(), Regex.Escape(what) + @" \((-?\d+), (-?\d+)\)");
            Assert.True(m.Success, what + " is not on screen");
            return new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        }

        /// <summary>As a player aims: a drag from the character away from a point a little above the island's top, then the release.</summary>
        protected void JumpTo(string island, float length = 500f, float wait = 3f)
        {
            Vector2 from = OnScreen("character"), target = OnScreen("island " + island) + new Vector2(0f, 80f);
            Vector2 end = from - (target - from).normalized * length;
            Play(FormattableString.Invariant($"drag {from.x} {from.y} {end.x:0} {end.y:0}"), "release", FormattableString.Invariant($"seconds {wait}"));
        }

        /// <summary>In the tutorial level: Janice shows once the last step's island is reached; the character drops onto her.</summary>
        protected void ReachTheTutorialsJanice()
        {
            Transform tutorial = LevelGenerator.Instance.GetCurrentModule().module.transform;
            tutorial.Find("Island9").GetComponent<TutorialRevealIsland>().Reveal();
            MainCharacter.Instance.Jump(Vector3.up, 1f);
            MainCharacter.Instance.transform.position = tutorial.Find("Janice").position + Vector3.up;
            Play("frames 20");
        }
    }
}
