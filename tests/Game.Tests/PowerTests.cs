/*
 * Plays the inventory powers (hook, magnet, the JETPACK item the tests call hairspray, and remote)
 * through the base test's scripted input. After each action it checks the character's flags, the
 * screen text, the score and cash, and each item's stock. Stock reads the live Item from the
 * InventoryManager singleton. Saved reads the quantity stored in the active profile, so a test can
 * tell an item spent in this run from one whose use was also written to the profile. Tests seed
 * stock by setting Quantity on the live item; the last test calls SaveItems before PlayFromHome so
 * the new run reads the seeded values.
 */
using System;
using System.Linq;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J16 to J20: the powers, used from the HUD's inventory bar in a run.</summary>
    public class PowerTests : GameplayTest
    {
        /// <summary>
        /// Returns the manager's own Item, so setting Quantity on it changes the stock that the HUD
        /// and the powers use in this run.
        /// </summary>
        static Item Stock(EItem type) { return Manager<InventoryManager>.Instance.GetItem(type); }

        static int Saved(EItem type)
        {
            // SAVED_ITEMS is a JSON object keyed by the enum name, and each entry holds a
            // quantity; ToJson on that number node gives its digits, e.g. "0" once the only hook
            // is spent, which int.Parse turns back into an int.
            string json = Preference.ActiveProfile.GetValue<LitJson.JsonData>("SAVED_ITEMS")[type.ToString()]["quantity"].ToJson();
            return int.Parse(json);
        }

        [Fact]
        public void Hook_ATapOnAnIslandInRangeCarriesTheCharacterThere_UsesOne()
        {
            // The true argument starts a run past the tutorial; PlayFromHome(false) in the other
            // test classes leads into it.
            PlayFromHome(true);
            Play("click HOOK", "seconds 1.5");
            // The press goes 30 units below the island's screen point, lower in y.
            Vector2 island = OnScreen("island Start/Island") - new Vector2(0f, 30f);
            // Invariant formatting keeps '.' as the decimal mark in the coordinates whatever the
            // machine's culture, so the command text parses the same everywhere.
            Play(FormattableString.Invariant($"press {island.x} {island.y}"), "release", "seconds 2");
            Assert.Contains("character (540, 960) on Start/Island", host.Screen());
            Assert.Equal(10, ScoreManager.Score);
            // Both counts fall to 0, so the run began with one hook and its use was saved straight
            // away.
            Assert.Equal(0, Stock(EItem.HOOK).Quantity);
            Assert.Equal(0, Saved(EItem.HOOK));
            Assert.Contains("[HOOK] (disabled)", host.Screen());
        }

        [Fact]
        public void Hook_MoneyInTheWayBlocksIt_ACancelledHookLeavesTheJumpFree()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            JumpTo("EasyA/IslandA");
            Play("click HOOK", "seconds 1.5");
            Vector2 island = OnScreen("island EasyA/IslandB") - new Vector2(0f, 30f);
            Play(FormattableString.Invariant($"press {island.x} {island.y}"), "release", "seconds 2");
            // The hook at IslandB was refused, so the character stays where it was.
            Assert.Contains("on EasyA/IslandA", host.Screen());
            // A second click on the armed hook cancels it, and the ordinary jump that follows must
            // then land.
            Play("click HOOK", "seconds 1");
            JumpTo("EasyA/IslandB");
            Assert.Contains("on EasyA/IslandB", host.Screen());
        }

        [Fact]
        public void Hook_ASolidIslandDoesNotBlockItsOwnLineOfSight()
        {
            PlayFromHome(true);
            // The starting island is IslandB inside the Transition module, found by the module's
            // name and its child path.
            Island from = LevelGenerator.Instance.GetAllModules().First(m => m.name == "Transition").module.transform.Find("IslandB").GetComponentInChildren<Island>();
            // The jump gets the character off the ground; it is then set one unit above that
            // island's landing point so it falls onto it, and the two-second wait lets it land
            // before the hook is armed.
            MainCharacter.Instance.Jump(Vector3.up, 1f);
            MainCharacter.Instance.transform.position = from.landing.position + Vector3.up;
            Play("seconds 2", "click HOOK", "seconds 1.5");
            Vector2 island = OnScreen("island MediumA/IslandA") - new Vector2(0f, 30f);
            Play(FormattableString.Invariant($"press {island.x} {island.y}"), "release", "seconds 2");
            Assert.Contains("on MediumA/IslandA", host.Screen());
        }

        [Fact]
        public void Magnet_MoneyInRangeFliesToTheCharacterAndCounts()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            JumpTo("EasyA/IslandA");
            Assert.Equal(0, ScoreManager.Cash);
            Play("click MAGNET", "seconds 2");
            // Ten cash arrive within two seconds of the click with no jump made, so the magnet
            // alone brought the money in.
            Assert.Equal(10, ScoreManager.Cash);
            Assert.True(MainCharacter.Instance.UsingMagnet);
            Assert.Equal(0, Saved(EItem.MAGNET));
            // The magnet was on two seconds after the click and is off twelve seconds after it.
            Play("seconds 10");
            Assert.False(MainCharacter.Instance.UsingMagnet);
        }

        [Fact]
        public void Magnet_EndsOnTimeThoughTheHairsprayArmedBeforeItEndsFirst()
        {
            PlayFromHome(true);
            Play("click JETPACK", "click MAGNET");
            JumpTo("Start/Island");
            // The JETPACK armed before the jump is no longer in use once the character lands,
            // while the magnet armed after it still runs.
            Assert.False(Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Power.InUse);
            Assert.True(MainCharacter.Instance.UsingMagnet);
            Play("seconds 8");
            Assert.False(MainCharacter.Instance.UsingMagnet);
        }

        [Fact]
        public void Hairspray_ASecondJumpInTheAirWorksAndUsesOne()
        {
            PlayFromHome(true);
            // The take-off drag alone, with no JETPACK click, turns UsingJetPack on ten frames
            // later.
            Play("drag 540 960 540 460", "release", "frames 10");
            Assert.True(MainCharacter.Instance.UsingJetPack);
            // A press a little above the feet, as the character flies up.
            Vector2 at = OnScreen("character") + new Vector2(0f, 40f);
            // The second drag runs the opposite way in y to the take-off drag; after it the
            // character has jet-packed, is moving down, the saved stock is 0 and a Spray object
            // exists.
            Play(FormattableString.Invariant($"drag {at.x} {at.y} {at.x} {at.y + 500}"), "release");
            Assert.True(MainCharacter.Instance.HasJetPacked);
            Assert.True(MainCharacter.Instance.GetComponent<Rigidbody2D>().velocity.y < 0f);
            Assert.Equal(0, Saved(EItem.JETPACK));
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<Spray>());
        }

        [Fact]
        public void Hairspray_ArmedOnTheGround_TheTakeOffKeepsIt_TheJumpInTheAirUsesOne()
        {
            PlayFromHome(true);
            Stock(EItem.JETPACK).Quantity = 3;
            Play("click JETPACK", "drag 540 960 540 460", "release", "frames 10");
            // Still 3 after the take-off, so arming and leaving the ground spend nothing.
            Assert.Equal(3, Stock(EItem.JETPACK).Quantity);
            Vector2 at = OnScreen("character") + new Vector2(0f, 40f);
            Play(FormattableString.Invariant($"drag {at.x} {at.y} {at.x} {at.y + 500}"), "release");
            Assert.True(MainCharacter.Instance.HasJetPacked);
            // The saved count is 2 although only the live stock was set to 3, so the use writes
            // the live quantity minus one to the profile.
            Assert.Equal(2, Saved(EItem.JETPACK));
        }

        [Fact]
        public void Remote_DyingRewindsInsteadOfTheCheckpointPrompt_UsesOne()
        {
            PlayFromHome(true);
            JumpTo("Start/Island");
            Play("click REMOTE", "frames 2");
            Assert.True(MainCharacter.Instance.UsingWatch);
            Play("drag 540 960 540 460", "release", "seconds 4");
            // Four seconds after the death jump no checkpoint prompt is open and the character is
            // back on the island it left.
            Assert.Null(UIManager.GetInstance<CheckpointPrompt>());
            Assert.Contains("character (540, 960) on Start/Island", host.Screen());
            // The hook slot stays enabled after the rewind.
            Assert.DoesNotContain("[HOOK] (disabled)", host.Screen());
            Assert.Equal(0, Saved(EItem.REMOTE));
        }

        [Fact]
        public void Inventory_DeactivatingAllItemsBeforeAnyProfileLoadReadsTheItems()
        {
            // No run or profile is loaded here; the call must still work, and AllItems must still
            // hold four items.
            Add<InventoryManager>().DeactivateAllItems();
            Assert.Equal(4, InventoryManager.AllItems.Length);
        }

        [Fact]
        public void Inventory_OpensAndCloses_ShowsTheSavedStock_AnEmptySlotCannotBeUsed()
        {
            PlayFromHome(true);
            // inventoryIsOpen is a private instance field of HUD, so its state is read through
            // reflection.
            var open = typeof(HUD).GetField("inventoryIsOpen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Play("click InventoryButton");
            Assert.True((bool)open.GetValue(HUD.Instance));
            Play("click InventoryButton");
            Assert.False((bool)open.GetValue(HUD.Instance));

            // The new stock is saved and a fresh run is started, so the HUD shows what the profile
            // holds.
            Stock(EItem.MAGNET).Quantity = 0;
            Stock(EItem.REMOTE).Quantity = 3;
            Manager<InventoryManager>.Instance.SaveItems();
            PlayFromHome();
            Assert.Contains("[MAGNET] (disabled)", host.Screen());
            // The REMOTE slot's quantity label shows the saved 3.
            Assert.Equal("3", HUD.Instance.transform.Find("Menu/Inventory/Container/REMOTE/QuantityLabel").GetComponent<TMPro.TextMeshProUGUI>().text);
            // Clicking the disabled magnet slot must not start the magnet.
            Play("click MAGNET", "frames 2");
            Assert.False(MainCharacter.Instance.UsingMagnet);

            // A slot emptied stays empty when emptied again.
            ItemDisplay slot = HUD.Instance.GetInventoryItem(EItem.MAGNET).GetComponent<ItemDisplay>();
            slot.Item = null;
            slot.Item = null;
            Assert.Null(slot.Item);
        }
    }
}
