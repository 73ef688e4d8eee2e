using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J12: the special islands and zones, played in MediumB, which the generator places after MediumA, and MediumC.</summary>
    public class SpecialIslandTests : GameplayTest
    {
        /// <summary>A run whose character is carried into the module, which loads.</summary>
        ModuleData PlayInto(string module)
        {
            PlayFromHome(true, online: true);
            ModuleData specials = LevelGenerator.Instance.GetAllModules().First(m => m.name == module);
            MainCharacter.Instance.Jump(Vector3.up, 1f);
            MainCharacter.Instance.transform.position = specials.position + Vector3.up * 5f;
            Play("frames 2");
            return specials;
        }

        [Fact]
        public void Specials_GravityPullsIn_ACheckpointIsTheRespawn_AMovableIslandSlidesOnItsAxis_OnlyAnActiveTeslaKills()
        {
            ModuleData specials = PlayInto("MediumB");
            MainCharacter character = MainCharacter.Instance;
            Func<string, Island> island = name => specials.module.transform.Find(name).GetComponentInChildren<Island>();
            Island attract = island("AttractIsland"), checkpoint = island("Checkpoint"), movable = island("MovableIsland"), tesla = island("Tesla");

            // Drifting away inside a fully attracting gravity zone, the character is taken onto the island.
            character.transform.position = attract.transform.position + new Vector3(-2f, 2f, 0f);
            character.Jump(Vector3.right, 0.5f);
            Play("seconds 2");
            Assert.Same(attract, character.CurrentIsland);

            character.Jump(Vector3.up, 1f);
            character.transform.position = checkpoint.landing.position + new Vector3(0f, 1.5f, 0f);
            Play("frames 20");
            Assert.Same(checkpoint, character.CurrentIsland);

            // Dragging the movable island's handle sideways carries it, and the character on it, along x up to its delimiter.
            JumpTo("MediumB/MovableIsland");
            Vector3 start = movable.transform.position;
            Vector2 handle = OnScreen("island MediumB/MovableIsland") - new Vector2(0f, 110f);
            Play(FormattableString.Invariant($"drag {handle.x} {handle.y} {handle.x + 300f} {handle.y}"), "frames 10", "release");
            BoxCollider delimiter = specials.module.transform.Find("MovableZoneDelimiter").GetComponent<BoxCollider>();
            Assert.Equal(delimiter.transform.position.x + delimiter.size.x / 2f, movable.transform.position.x, 3);
            Assert.Equal(start.y, movable.transform.position.y, 3);
            Assert.Same(movable, character.CurrentIsland);

            // A tap stops the tesla: landing on it is safe until it turns active again, about 12 s after the tap.
            Vector2 coil = OnScreen("island MediumB/Tesla") - new Vector2(0f, 100f);
            Play(FormattableString.Invariant($"press {coil.x} {coil.y}"), "release");
            JumpTo("MediumB/Tesla", wait: 5f);
            Assert.Same(tesla, character.CurrentIsland);
            Assert.False(character.Dead);
            Play("seconds 10");
            Assert.True(character.CompletelyDead);

            // The checkpoint landed on is where the run goes on.
            Play("click WatchVideoButton", "seconds 2");
            Assert.False(character.Dead);
            Assert.Contains("on MediumB/Checkpoint", host.Screen());

            // A second tap while the tesla is stopped changes nothing: once active again, it stays so.
            character.Jump(Vector3.up, 1f);
            character.transform.position = movable.landing.position + new Vector3(0f, 1.5f, 0f);
            Play("frames 20");
            coil = OnScreen("island MediumB/Tesla") - new Vector2(0f, 100f);
            string tap = FormattableString.Invariant($"press {coil.x} {coil.y}");
            Play(tap, "release", "seconds 3", tap, "release", "seconds 11.5");
            Assert.False(((IslandTesla)tesla).IsSafe());
        }

        [Fact]
        public void MovableIsland_LetGoInTheAirInSlowMotion_IsReleased()
        {
            ModuleData specials = PlayInto("MediumB");
            MainCharacter.Instance.Jump(Vector3.up, 1f);
            MainCharacter.Instance.transform.position = specials.module.transform.Find("Checkpoint").GetComponentInChildren<Island>().landing.position + new Vector3(0f, 1.5f, 0f);
            Play("frames 20");
            // A press in the air slows time, so some frames, the release's among them, run no fixed step.
            JumpTo("MediumB/MovableIsland", wait: 0.1f);
            Vector2 handle = OnScreen("island MediumB/MovableIsland") - new Vector2(0f, 110f);
            Play(FormattableString.Invariant($"drag {handle.x} {handle.y} {handle.x + 100f} {handle.y}"), "frames 6", "release", "frames 3");
            Assert.False(MovableZone.IsInUse);
        }

        [Fact]
        public void CubeDog_KillsTheCharacterOnIt_TheRespawnAfterwardsGoesOn()
        {
            ModuleData specials = PlayInto("MediumC");
            MainCharacter character = MainCharacter.Instance;
            character.transform.position = specials.module.transform.Find("CubeDog").position + Vector3.up * 1.5f;
            Play("seconds 6");
            Assert.True(character.CompletelyDead);
            Assert.Contains("on MediumC/CubeDog", host.Screen());

            Play("click WatchVideoButton", "seconds 6");
            Assert.False(character.Dead);
        }
    }
}
