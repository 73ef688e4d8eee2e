using UnityEngine;
using UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J33, J34, J35 and J46: the shop, buying items, the sponsor prompts and the saved currency.</summary>
    public class ShopTests : GameplayTest
    {
        static Item Stock(EItem type) { return Manager<InventoryManager>.Instance.GetItem(type); }

        /// <summary>A returning player whose save holds that cash starts the game and waits on home.</summary>
        void BootToHomeWithCash(bool online, int cash, bool sponsor = false)
        {
            ReturningPlayer();
            // Only cash is set; the other currencies start at zero.
            Preference.ActiveProfile.SetValue("SAVE_SCORE", new ScoreManager.CurrencySave { cash = cash });
            Boot(device => { device.Online = online; device.Sponsor = sponsor; });
            // Six seconds bring the boot to home.
            Play("seconds 6");
        }

        /// <summary>
        /// Read from the save, not from ScoreManager, to show the value was written.
        /// </summary>
        static int SavedCash() { return Preference.ActiveProfile.GetValue<ScoreManager.CurrencySave>("SAVE_SCORE").cash; }

        [Fact]
        public void Shop_ListsTheItems_TheSponsorPromptAfterTwoSeconds_AnAdPaysDoubleAndIsSaved_BackGoesHome()
        {
            BootToHome(true, sponsor: true);
            Play("click ShopButton", "seconds 1");
            Assert.True(Printed("Upsight: milestone game_shop"));
            string screen = host.Screen();
            Assert.Contains("[HOOK]\n    \"Gummy Hand\"\n    \"x1\"\n    \"100\"", screen);
            Assert.Contains("[JETPACK]\n    \"Hairspray\"\n    \"x1\"\n    \"150\"", screen);
            // With a sponsor the ad pays 500, twice the 250 paid without one.
            Assert.Contains("\"+500\"", screen);
            Assert.Contains("sounds: MUSIC_Shop", screen);
            Assert.Null(Shown<ShopSponsorPrompt>());
            // One second plus 1.2 makes 2.2 s in the shop, past the two-second wait.
            Play("seconds 1.2");
            Assert.NotNull(Shown<ShopSponsorPrompt>());

            Play("click OkButton", "click WatchAdButton", "seconds 1");
            Assert.Equal(500, ScoreManager.Cash);
            Assert.Equal(500, SavedCash());
            Assert.Contains("\"$500\"", host.Screen());
            Play("click BackButton", "frames 5");
            Assert.NotNull(Shown<HomeScreen>());
        }

        [Fact]
        public void Shop_WithoutASponsorAnAdPays250OnceAndNoSponsorPromptShows_OfflineTheAdNeedsTheInternet()
        {
            BootToHome(true);
            Play("click ShopButton", "seconds 3");
            Assert.Null(Shown<ShopSponsorPrompt>());
            Assert.Contains("\"+250\"", host.Screen());
            // A second click pays nothing more.
            Play("click WatchAdButton", "click WatchAdButton", "seconds 1");
            Assert.Equal(250, SavedCash());

            BootToHome(false);
            Play("click ShopButton", "seconds 3", "click WatchAdButton", "frames 5");
            Assert.Null(Shown<ShopSponsorPrompt>());
            Assert.NotNull(Shown<GenericPrompt>());
            // The 250 saved by the online boot carries over.
            Assert.Equal(250, ScoreManager.Cash);
        }

        [Fact]
        public void ItemTiles_AFullItemIsOutOfStockOnlyUnderASponsorsMaximum_ALockedOneShowsLocked_BothCannotBeClicked()
        {
            BootToHome(false);
            // Ten is the sponsor's maximum, so without a sponsor the tile stays enabled.
            Stock(EItem.HOOK).Quantity = 10;
            Stock(EItem.MAGNET).Unlocked = false;
            Play("click ShopButton", "frames 5");
            string screen = host.Screen();
            Assert.Contains("[HOOK]\n    \"Gummy Hand\"\n    \"x10\"\n    \"100\"\n  [MAGNET] (disabled)\n    \"Magnet\"\n    \"x1\"\n    \"Locked\"", screen);
            Play("click MAGNET", "frames 5");
            Assert.Null(Shown<PowerupInfoPrompt>());

            BootToHome(true, sponsor: true);
            Stock(EItem.HOOK).Quantity = 10;
            Play("click ShopButton", "frames 5");
            // Under a sponsor the same ten hooks fill the item.
            Assert.Contains("[HOOK] (disabled)\n    \"Gummy Hand\"\n    \"x10\"\n    \"100\"\n    \"Full\"", host.Screen());
        }

        [Fact]
        public void Buy_TwoHooksTakeTwiceThePriceAndAddTwo_BothAreSaved()
        {
            BootToHomeWithCash(false, 1000);
            Play("click ShopButton", "frames 5", "click HOOK", "frames 5");
            Assert.Contains("\"Gummy Hand\"\n  \"Grab a far island and pull yourself onto it.\"\n  \"x1\"\n  \"1\"", host.Screen());
            // Two hooks at 100 each.
            Play("click PlusButton");
            Assert.Contains("[PurchaseButton]\n    \"Buy\"\n    \"200\"", host.Screen());
            Play("click PurchaseButton", "frames 5");
            Assert.Null(Shown<PowerupInfoPrompt>());
            Assert.Equal(800, ScoreManager.Cash);
            // One owned plus two bought.
            Assert.Equal(3, Stock(EItem.HOOK).Quantity);
            Assert.Contains("[HOOK]\n    \"Gummy Hand\"\n    \"x3\"", host.Screen());

            BootToHome(false);
            Assert.Equal(800, ScoreManager.Cash);
            Assert.Equal(3, Stock(EItem.HOOK).Quantity);
        }

        [Fact]
        public void Quantity_StaysFromOneToTheLesserOf50AndTheRoomLeft_TooLittleCashDisablesTheBuy()
        {
            // A sponsor caps hooks at ten and one is owned, so nine can be bought. The 250 cash
            // covers only two.
            BootToHomeWithCash(true, 250, sponsor: true);
            Play("click ShopButton", "frames 5", "click HOOK", "frames 5");
            PowerupInfoPrompt prompt = Shown<PowerupInfoPrompt>();
            // At a quantity of one the minus button is hidden.
            Assert.False(prompt.transform.Find("MinusButton").gameObject.activeSelf);
            for (int i = 0; i < 12; i++) Play("click PlusButton");
            Assert.Equal(9, prompt.SelectedQuantity);
            Assert.False(prompt.transform.Find("PlusButton").gameObject.activeSelf);
            // Nine at 100 is 900, more than the 250 held.
            Assert.Contains("[PurchaseButton] (disabled)\n    \"Buy\"\n    \"900\"", host.Screen());
            Play("click PurchaseButton", "frames 5");
            Assert.NotNull(Shown<PowerupInfoPrompt>());
            Assert.Equal(250, ScoreManager.Cash);
            Assert.Equal(1, Stock(EItem.HOOK).Quantity);
            // Down from nine to two costs 200, which the cash covers.
            for (int i = 0; i < 7; i++) Play("click MinusButton");
            Assert.Contains("[PurchaseButton]\n    \"Buy\"\n    \"200\"", host.Screen());

            BootToHomeWithCash(false, 0);
            Play("click ShopButton", "frames 5", "click HOOK", "frames 5");
            prompt = Shown<PowerupInfoPrompt>();
            Assert.Contains("[PurchaseButton] (disabled)\n    \"Buy\"\n    \"100\"", host.Screen());
            // Without a sponsor the cap is 50; with no cash the buy stays disabled.
            for (int i = 0; i < 60; i++) Play("click PlusButton");
            Assert.Equal(50, prompt.SelectedQuantity);
            Play("click CancelButton", "frames 5");
            Assert.Null(Shown<PowerupInfoPrompt>());
        }

        [Fact]
        public void SponsorPrompt_TopsRemotesUpToThree_TitleSaysHowMany_AtLevelStartOnlyWithNoneLeft()
        {
            BootToHome(true, sponsor: true);
            Stock(EItem.REMOTE).Quantity = 2;
            Play("click ShopButton", "seconds 3");
            // Two remotes are held, so one is given to reach three, and the title is singular.
            Assert.Contains("\"Our sponsor gives you a remote!\"\n  \"x<size=140>1</size>\"", host.Screen());
            Assert.Equal(3, Stock(EItem.REMOTE).Quantity);
            Stock(EItem.REMOTE).Quantity = 5;
            Play("click OkButton", "click BackButton", "frames 5", "click ShopButton", "seconds 3");
            // Above three, nothing is taken away.
            Assert.Contains("\"Our sponsor keeps your remotes full.\"\n  \"\"", host.Screen());
            Assert.Equal(5, Stock(EItem.REMOTE).Quantity);

            // A finished tutorial, so Play starts a regular level with a HUD.
            Preference.ActiveProfile.SetValue(HUD.SAVED_TUTORIAL_KEY, true);
            BootToHome(true, sponsor: true);
            Stock(EItem.REMOTE).Quantity = 0;
            Play("click PlayButton", "seconds 3");
            Assert.NotNull(Shown<HUD>());
            // At level start with none left, all three are given.
            Assert.Contains("\"Our sponsor gives you remotes!\"\n  \"x<size=140>3</size>\"", host.Screen());
            Assert.Equal(3, Stock(EItem.REMOTE).Quantity);

            BootToHome(true, sponsor: true);
            Stock(EItem.REMOTE).Quantity = 1;
            Play("click PlayButton", "seconds 3");
            // With one left at level start, no prompt shows.
            Assert.Null(Shown<ShopSponsorPrompt>());
        }

        [Fact]
        public void SponsoredAd_GivesThreeRemotesWithASponsor_250CashWithout_NeitherIsSaved()
        {
            BootToHome(true, sponsor: true);
            Stock(EItem.REMOTE).Quantity = 5;
            Play("click ShopButton", "seconds 3", "click OkButton", "click SponsoredAdButton", "frames 5");
            Assert.NotNull(Shown<SponsoredAdPrompt>());
            Play("click WatchVideoButton", "seconds 1");
            Assert.Null(Shown<SponsoredAdPrompt>());
            // Three more on top of five, beyond the top-up to three.
            Assert.Equal(8, Stock(EItem.REMOTE).Quantity);
            Assert.Equal(0, ScoreManager.Cash);

            BootToHome(true);
            // The eight remotes were not saved; the new boot has the single one asserted here.
            Assert.Equal(1, Stock(EItem.REMOTE).Quantity);
            Play("click ShopButton", "frames 5", "click SponsoredAdButton", "frames 5", "click WatchVideoButton", "seconds 1");
            Assert.Equal(250, ScoreManager.Cash);
            // The 250 from this ad is not saved.
            Assert.False(Preference.ActiveProfile.HasKey("SAVE_SCORE"));
        }

        [Fact]
        public void Currency_CashTokensAndTheBestScoreSurviveANewStart()
        {
            EngineHost.SaveFolder = saveFolder;
            Preference.Load("0");
            // Tokens are written into the save before the first boot.
            Preference.ActiveProfile.SetValue("SAVE_SCORE", new ScoreManager.CurrencySave { gachaToken = 7 });
            PlayFromHome(true);
            JumpTo("Start/Island");
            // Landing on Start/Island scores 10, the best score so far.
            Assert.Equal(10, ScoreManager.BestScore);

            BootToHome(true);
            Assert.Equal(7, ScoreManager.GachaToken);
            // Online, the ad pays 250 cash, which is saved.
            Play("click ShopButton", "frames 5", "click WatchAdButton", "seconds 1");

            BootToHome(false);
            Assert.Equal(250, ScoreManager.Cash);
            Assert.Equal(7, ScoreManager.GachaToken);
            Assert.Equal(10, ScoreManager.BestScore);
        }
    }
}
