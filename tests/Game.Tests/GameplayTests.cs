using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J09 and J32: a run of the game scene, from Play on home.</summary>
    public class GameplayTests : GameplayTest
    {
        [Fact]
        public void Play_TutorialLevelUntilTheFirstWin_ThenARegularLevelWhoseModulesStream()
        {
            PlayFromHome();
            Assert.NotNull(UIManager.GetInstance<HUD>());
            // With the tutorial not yet complete, the level holds no easy, medium, hard or janice
            // modules.
            Assert.Contains(host.Lines, l => l.StartsWith("Valid level with 0 easy, 0 medium, 0 hard, 0 janice"));
            Assert.Equal("Tutorial", LevelGenerator.Instance.GetCurrentModule().name);
            Assert.Contains("character (540, 960) on Tutorial/StarterIsland", host.Screen());
            // The next Play then builds a regular level that starts at Start.
            MainCharacter.Instance.IsTutorialComplete = true;

            PlayFromHome();
            // A regular level has 1 to 9 easy and medium modules, exactly one hard, one janice and
            // 1 to 5 citizens.
            Assert.Contains(host.Lines, l => Regex.IsMatch(l, "^Valid level with [1-9] easy, [1-9] medium, 1 hard, 1 janice, [1-5] citizens"));
            Assert.Equal("Start", LevelGenerator.Instance.GetCurrentModule().name);
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());

            var modules = LevelGenerator.Instance.GetAllModules();
            ModuleData second = modules[1], last = modules.Last();
            Assert.True(second.module != null);
            Assert.True(last.module == null);
            // Detached from its island so the position set next is in world space.
            MainCharacter.Instance.transform.parent = null;
            MainCharacter.Instance.transform.position = last.position + Vector3.right * 30f;
            Play("frames 2");
            // Two frames after the character moves beside the last module, the second module is
            // unloaded and the last loaded; the first stays loaded.
            Assert.True(second.module == null);
            Assert.True(last.module != null);
            Assert.True(modules[0].module != null);
            // A module's Unload reaches the spawners that its Load loaded.
            modules[0].module.Unload();
            Assert.Null(modules[0].module.GetComponentInChildren<Island>());
        }

        [Fact]
        public void Generation_ARoomWhoseFirstEntryOverlapsIsPlacedByItsSecond()
        {
            PlayFromHome(true);
            Module prefab = new GameObject("Two").AddComponent<Module>();
            BoxCollider2D box = new GameObject("BoxDelimiter").AddComponent<BoxCollider2D>();
            box.size = new Vector2(8f, 12f);
            box.transform.parent = prefab.transform;
            Transform entries = new GameObject("Transitions").transform;
            entries.parent = prefab.transform;
            // Two left-facing entries, at local y 0 and -20.
            foreach (float y in new[] { 0f, -20f })
            {
                TransitionPoint entry = new GameObject("In").AddComponent<TransitionPoint>();
                entry.direction = TransitionPoint.Direction.LEFT;
                entry.inDirection = true;
                entry.transform.parent = entries;
                entry.transform.localPosition = new Vector3(0f, y, 0f);
            }
            ModuleData from = ScriptableObject.CreateInstance<ModuleData>(), room = ScriptableObject.CreateInstance<ModuleData>();
            from.modulePrefab = room.modulePrefab = prefab;
            from.size = box.size;
            ModuleDifficulty difficulty = ScriptableObject.CreateInstance<ModuleDifficulty>();
            difficulty.moduleData.Add(room);
            difficulty.Load();
            TransitionPoint exit = new GameObject("Out").AddComponent<TransitionPoint>();
            exit.direction = TransitionPoint.Direction.RIGHT;

            // The exit sits at the origin. The room is placed by its entry at -20 because the
            // first one overlaps: y is 20 to bring that entry onto the exit, and x is 4, half the
            // 8-wide box.
            ModuleData placed = difficulty.GetModule(null, from, exit, new System.Collections.Generic.List<ModuleData> { from });
            Assert.NotNull(placed);
            Assert.Equal(new Vector3(4f, 20f, 0f), placed.position);
        }

        [Fact]
        public void Hud_CountersShowScoreManagersValuesAndFollowThem()
        {
            PlayFromHome(true);
            Assert.Equal("0", Label("ScoreLabel"));
            Assert.Equal("0/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            // A positive maximum keeps the "0/N" label from matching by chance.
            Assert.True(ScoreManager.MaxCitizen > 0);

            ScoreManager.Score = 120;
            ScoreManager.Cash = 40;
            ScoreManager.GachaToken = 3;
            ScoreManager.Citizen = 1;
            // One frame lets the labels pick up the new values.
            Play("frames 1");
            Assert.Equal("120", Label("ScoreLabel"));
            Assert.Equal("40", Label("CashLabel"));
            Assert.Equal("3", Label("GachaTokenLabel"));
            Assert.Equal("1/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            Assert.Contains("score 120, cash 40, tokens 3, citizens 1/" + ScoreManager.MaxCitizen, host.Screen());

            // Gone with the HUD, the counters listen no more.
            QuantityDisplay[] labels = HUD.Instance.GetComponentsInChildren<QuantityDisplay>();
            Play("click PauseButton", "frames 2", "click HomeButton", "seconds 3");
            Assert.NotNull(Shown<HomeScreen>());
            foreach (string changed in new[] { "OnScoreChanged", "OnCashChanged", "OnGachaTokenChanged", "OnCitizenChanged", "OnMaxCitizenChanged" })
            {
                // The private static events are read by reflection; a null event has no listeners,
                // so it is checked as an empty list.
                var listeners = (Delegate)typeof(ScoreManager).GetField(changed, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Assert.DoesNotContain(listeners?.GetInvocationList() ?? new Delegate[0], l => labels.Contains(l.Target));
            }
        }

        [Fact]
        public void Citizens_EachShownOncePerLevel_ThoseOfAWonLevelAreKeptAndNotShownAgain()
        {
            PlayFromHome(true);
            CitizenManager citizens = CitizenManager.Instance;
            // Twenty-six draws: the last must be NONE once every citizen has been shown, and no
            // citizen may be drawn twice.
            var shown = Enumerable.Range(0, 26).Select(i => citizens.GetAndSpawnRandomCitizen()).ToList();
            Assert.Equal(ECitizen.NONE, shown.Last());
            shown.RemoveAll(c => c == ECitizen.NONE);
            Assert.Equal(shown.Count, shown.Distinct().Count());

            citizens.CollectCitizen(shown[0]);
            Assert.Equal("1/" + ScoreManager.MaxCitizen, Label("CitizenLabel"));
            // This keeps the collected citizen past the level, so the next level shows it no more.
            citizens.UnlockCollectedCitizens();

            PlayFromHome();
            Assert.Equal(1, CitizenManager.Instance.GetCollectedCitizenCount());
            var again = Enumerable.Range(0, 25).Select(i => CitizenManager.Instance.GetAndSpawnRandomCitizen()).ToList();
            Assert.DoesNotContain(shown[0], again);
        }
    
        [Fact]
        public void Drag_ReleaseJumpsAgainstTheDrag_AShortDragDoesNothing_HoldingInTheAirSlowsTime()
        {
            PlayFromHome(true);
            // A drag of only 10 by 5 pixels neither moves nor jumps the character.
            Play("drag 540 960 530 955", "release", "frames 5");
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());
            Assert.False(MainCharacter.Instance.Jumping);

            Play("press 540 960");
            Assert.False(MainCharacter.Instance.transform.Find("Arrow").gameObject.activeSelf);
            // A leftward drag shows the arrow and charges; releasing it jumps the opposite way,
            // rightward and level.
            Play("drag 540 960 40 960");
            Assert.True(MainCharacter.Instance.transform.Find("Arrow").gameObject.activeSelf);
            Assert.True(MainCharacter.Instance.Charging);
            Play("release");
            Rigidbody2D body = MainCharacter.Instance.GetComponent<Rigidbody2D>();
            Assert.True(MainCharacter.Instance.Jumping);
            Assert.Null(MainCharacter.Instance.CurrentIsland);
            Assert.True(body.velocity.x > 0f && Math.Abs(body.velocity.y) < 0.01f);
            Assert.Equal(MainCharacter.Instance.GetVelocity(), body.velocity.magnitude, 3);

            // Pressing while airborne slows time to 0.25; releasing restores 1.
            Play("press 100 100", "frames 5");
            Assert.Equal(0.25f, Time.timeScale, 2);
            Play("release", "frames 5");
            Assert.Equal(1f, Time.timeScale, 3);

            PlayFromHome(true);
            // A very long drag is capped at maxVelocity.
            Play("drag 540 960 540 -2000", "release");
            Assert.Equal(MainCharacter.Instance.maxVelocity, MainCharacter.Instance.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        }

        [Fact]
        public void Landing_FirstVisitScoresTheDifficultysIslandScore_ARevisitFive_TheBestScoreIsKept()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            Assert.Contains("character (540, 960) on Start/Island", host.Screen());
            // Start/Island scores 10 on a first visit, EasyA/IslandA adds 10, and the revisit of
            // Start/Island adds 5, giving 10, 20, 25.
            Assert.Equal(10, ScoreManager.Score);
            JumpTo("EasyA/IslandA");
            Assert.Equal(20, ScoreManager.Score);
            JumpTo("Start/Island");
            Assert.Equal(25, ScoreManager.Score);
            Assert.Equal(25, Preference.ActiveProfile.GetValue<int>("SAVE_BEST_SCORE"));
            Assert.Equal("25", Label("ScoreLabel"));
        }

        [Fact]
        public void Pickups_MoneyOnTheWayAddsToTheCash_TheCitizenIsCollected_NeitherComesBackWithItsModule()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            JumpTo("EasyA/IslandA");
            JumpTo("EasyA/IslandB");
            // Three first visits give a score of 30, the money on the way 10 cash, and the citizen
            // 1 of 2.
            Assert.Contains("score 30, cash 10, tokens 0, citizens 1/2", host.Screen());
            Assert.Equal(10, ScoreManager.CurrentCash);
            Assert.Equal("1/2", Label("CitizenLabel"));
            Assert.True(HUD.Instance.transform.Find("CitizenCollected1").gameObject.activeSelf);

            ModuleData easy = LevelGenerator.Instance.GetCurrentModule();
            Assert.True(easy.IsCitizenCollected);
            // Unloading and reloading the module must not respawn the money or the citizen already
            // taken.
            easy.Unload();
            easy.Load();
            Play("frames 1");
            Assert.Null(easy.module.GetComponentInChildren<Money>());
            Assert.Null(easy.module.GetComponentInChildren<SpawnerCitizen>(true).instance);
        }

        [Fact]
        public void Camera_FollowsTheJump_AFocusModuleTakesTheCameraToItsFocusZoomedOut()
        {
            PlayFromHome(true);
            Transform camera = Camera.main.transform;
            float fov = Camera.main.fieldOfView, start = camera.position.x;
            JumpTo("Start/Island", wait: 0.5f);
            Assert.True(camera.position.x > start + 2f);
            // After 0.5 s the camera has moved over 2 units and trails the character by at most
            // 0.5.
            Assert.InRange(MainCharacter.Instance.transform.position.x - camera.position.x, 0f, 0.5f);
            Play("seconds 3");
            foreach (string island in new[] { "EasyA/IslandA", "EasyA/IslandB", "EasyB/IslandA", "EasyB/IslandB", "Transition/IslandA" })
                JumpTo(island);
            Module transition = LevelGenerator.Instance.GetCurrentModule().module;
            Assert.Equal("Transition", LevelGenerator.Instance.GetCurrentModule().name);
            Assert.Equal(transition.focusPoint.position.x, camera.position.x, 1);
            Assert.Equal(fov + transition.focusFovChange, Camera.main.fieldOfView, 1);
        }

        [Fact]
        public void Camera_FollowsTheFirstJumpAfterARespawn_KeepsItsLookOffsetsBackgroundsAndParallaxInOrder()
        {
            PlayFromHome(true, online: true);
            // This run ends in a respawn through WatchVideoButton; the jump that follows must
            // still be tracked by the camera.
            Play("drag 540 960 540 460", "release", "seconds 3", "click WatchVideoButton", "seconds 2");
            JumpTo("Start/Island", wait: 0.2f);
            Assert.InRange(MainCharacter.Instance.transform.position.x - Camera.main.transform.position.x, 0f, 0.5f);

            // The second and third arguments become the up and down offsets.
            CameraManager.Instance.setMouseOffsets(20f, 10f, 4f);
            Assert.Equal(10f, CameraManager.Instance.mouseOffsetYup);
            Assert.Equal(4f, CameraManager.Instance.mouseOffsetYdown);

            // A switch during a cross-fade finishes the one it interrupts: the sprite fading out is opaque again, at the back.
            CameraBackground background = CameraBackground.Instance;
            SpriteRenderer first = background.defaultSprite, last = new GameObject("Last").AddComponent<SpriteRenderer>();
            background.SwitchTo(new GameObject("Second").AddComponent<SpriteRenderer>());
            Play("frames 10");
            background.SwitchTo(last);
            Play("seconds 2");
            Assert.Equal(1f, first.color.a);
            // The interrupted fade is finished: the first sprite is opaque again and sorted behind
            // the newest, -1002 against -1000.
            Assert.Equal(-1002, first.sortingOrder);
            Assert.Equal(-1000, last.sortingOrder);

            ParallaxCamera parallax = Camera.main.GetComponent<ParallaxCamera>();
            // Destroying the background must unsubscribe it from the camera's onCameraTranslate.
            UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<ParallaxBackground>().gameObject);
            Play("frames 1");
            Assert.Null(parallax.onCameraTranslate);
        }

        [Fact]
        public void SolidIsland_LandingOnTopCounts_ASideHitBounces()
        {
            PlayFromHome(true);
            Island island = LevelGenerator.Instance.GetAllModules().First(m => m.name == "MediumA").module.GetComponentInChildren<Island>();
            MainCharacter character = MainCharacter.Instance;
            // A jump first, so the character is airborne before it is moved beside the island.
            character.Jump(Vector3.up, 1f);
            // Below the landing and off to its side, so the jump meets the island's side, not its
            // top, and the bounce sends it back with negative x velocity.
            character.transform.position = island.landing.position + new Vector3(-2.5f, -1f, 0f);
            character.Jump(Vector3.left, 1f);
            Play("frames 10");
            Assert.True(character.Bouncing);
            Assert.True(character.GetComponent<Rigidbody2D>().velocity.x < 0f);
            Assert.Null(character.CurrentIsland);

            character.Jump(Vector3.up, 1f);
            // Placed 1.5 above the landing and falling onto the top, so it lands there.
            character.transform.position = island.landing.position + new Vector3(0f, 1.5f, 0f);
            Play("frames 20");
            Assert.Same(island, character.CurrentIsland);
            Assert.False(character.Bouncing);
        }
    }
}
