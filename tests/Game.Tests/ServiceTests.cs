using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Social;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J36, J37, J40, J45, J47, J57, J59 and J63: the web, social, bundle, ad, analytics and debug services.</summary>
    public class ServiceTests : GameTest
    {
        /// <summary>
        /// One page holds both texts. The privacy prompt shows its privacy section, and the terms
        /// prompt shows its terms of use section.
        /// </summary>
        const string LegalPage = "<html><body><h1>Privacy policy and terms of use</h1>\n\n<p>Served copy</p>\n\n<h2>Privacy policy</h2>\n\n"
            + "<p>The served privacy policy.</p>\n\n<h2>What's new in these updated  Terms of Use?</h2>\n\n<p>The served terms of use.</p>\n</body></html>";

        /// <summary>
        /// Its Description identifier is "Score", so it takes the place of the built-in Score
        /// achievement instead of adding one.
        /// </summary>
        const string AchievementBundle = "{ \"ScoreFromServer\": { \"type\": \"AchievementBase\", \"Description\": { \"identifier\": \"Score\" }, \"goal\": \"@Achievements/Definitions/LandIslands\" } }";

        /// <summary>
        /// Counts exact matches only.
        /// </summary>
        int Count(string line) { return host.Lines.Count(l => l == line); }

        /// <summary>
        /// The body paragraphs of a prompt; each prompt here has exactly one.
        /// </summary>
        static string[] Blocks(View view) { return view.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Where(t => t.name.StartsWith("TextBlock")).Select(t => t.text).ToArray(); }

        [Fact]
        public void TermsAndPrivacy_ShowTheOfflineTextWithoutAServer_AndTheServedPageWhenOneAnswers()
        {
            BootToHome(false);
            UIManager.ShowView<TermsOfUsePrompt>(ViewLayers.Prompt);
            Play("frames 3");
            // Without a server the built-in copy is shown and the fallback is logged.
            Assert.True(Printed("No internet connection, load offline terms of use"));
            string terms = Assert.Single(Blocks(Shown<TermsOfUsePrompt>()));
            Assert.StartsWith(TermsOfUsePrompt.TermsOfUseSectionStart, terms);
            Assert.Contains("You may play the game", terms);
            Assert.Contains("[CloseButton]", host.Screen());
            Play("click CloseButton", "frames 5");
            UIManager.ShowView<PrivacyPolicyPrompt>(ViewLayers.Prompt);
            Play("frames 3");
            string privacy = Assert.Single(Blocks(Shown<PrivacyPolicyPrompt>()));
            Assert.StartsWith("Privacy policy", privacy);
            Assert.DoesNotContain("Terms of Use", privacy);

            using (LocalServer server = new LocalServer(("/legal/priv_tou.html", LegalPage)))
            {
                BootToHome(true, webServer: server.Address);
                UIManager.ShowView<TermsOfUsePrompt>(ViewLayers.Prompt);
                Play("frames 3");
                Assert.Contains("The served terms of use.", Assert.Single(Blocks(Shown<TermsOfUsePrompt>())));
                Play("click CloseButton", "frames 5");
                UIManager.ShowView<PrivacyPolicyPrompt>(ViewLayers.Prompt);
                Play("frames 3");
                Assert.Contains("The served privacy policy.", Assert.Single(Blocks(Shown<PrivacyPolicyPrompt>())));
                // The served page is used, so the fallback is not logged in this boot.
                Assert.False(Printed("No internet connection, load offline terms of use"));
            }
        }

        [Fact]
        public void WebService_ARelativeUrlGoesToItsServer_TheCallbackGetsTheAnswerOrTheError_AfterTheRequestEnds()
        {
            using (LocalServer server = new LocalServer(("/api/hello", "{\"hello\":\"world\"}")))
            {
                BootToHome(true, webServer: server.Address);
                var answers = new List<string>();
                WebService.Call("/api/hello", call => answers.Add(call.CheckCall() + " " + call.WWW.text));
                // An absolute URL bypasses the server setting, and the byte body makes it a POST.
                WebService.Call("http://" + server.Address + "/api/hello", Encoding.UTF8.GetBytes("{\"q\":1}"), call => answers.Add("posted " + call.CheckCall()));
                WebService.Call("/api/missing", call => answers.Add(call.CheckCall() + " " + call.WWW.error));
                // No callback runs before a frame passes.
                Assert.Empty(answers);
                Play("frames 1");
                // All three answer within the one frame. A 404 reaches its callback as a failed
                // call carrying the status line.
                Assert.Equal(new[] { "False 404 Not Found", "posted True", "True {\"hello\":\"world\"}" }, answers);
                // Each request asks for JSON; a GET has an empty body.
                Assert.Contains("GET /api/hello application/json ", server.Requests);
                Assert.Contains("POST /api/hello application/json {\"q\":1}", server.Requests);
                // An empty form still goes out as a POST.
                WebService.Call("/api/hello", null, new WWWForm(), null);
                Play("frames 1");
                Assert.Contains("POST /api/hello application/json ", server.Requests);
            }

            BootToHome(false);
            string offline = null;
            WebService.Call("/api/hello", call => offline = call.WWW.error);
            Play("frames 1");
            // Offline, the callback still runs and gets this error.
            Assert.Equal("Cannot resolve destination host", offline);
        }

        [Fact]
        public void Catalogue_ABundleServedHereReplacesTheBuiltInAchievementOfItsId_AndStaysInTheCache()
        {
            using (LocalServer server = new LocalServer(("/bundles/achievements", AchievementBundle)))
            {
                BootToHome(true, webServer: server.Address);
                Assert.True(Printed("AssetBundleDatabase: Achievement bundle /bundles/achievements loaded"));
                // Still nine achievements: the served one replaced the built-in one rather than
                // being added.
                Assert.Equal(9, SocialManager.Achievements.Length);
                Assert.Equal("ScoreFromServer(Clone)", SocialManager.GetAchievement("Score").name);
            }

            // Offline with the same save folder, the cached bundle is used.
            BootToHome(false);
            Assert.Equal("ScoreFromServer(Clone)", SocialManager.GetAchievement("Score").name);

            // A fresh save folder has no cached bundle, so offline the built-in achievement is
            // back.
            Boot(device => device.SaveFolder = saveFolder + "-new");
            Play("seconds 1");
            Assert.True(Printed("AssetBundleDatabase: Achievement bundle /bundles/achievements not loaded (Cannot resolve destination host)"));
            Assert.Equal("Score(Clone)", SocialManager.GetAchievement("Score").name);
        }

        [Fact]
        public void Start_LoadsTheProfile_SignInFails_ThePlatformAchievementsLoadAndArePolled()
        {
            ReturningPlayer();
            // Ten islands landed in the save, enough for LandIslands to complete on start.
            Preference.ActiveProfile.SetValue("SAVED_ACHIEVEMENTS", new AchievementStats { islandLandedCount = 10 });
            Boot();
            Play("seconds 6");
            Assert.True(Printed("Authentication failed"));
            Assert.Equal(9, SocialManager.Achievements.Length);
            Assert.True(Printed("Social: achievement LandIslands completed"));

            AchievementManager.AllAchievements.Single(a => a.name == "UseMagicBall").Completed = true;
            Play("frames 1");
            // A completion is not reported the next frame; the polling loop picks it up within
            // five seconds.
            Assert.False(SocialManager.GetAchievement("UseMagicBall").Completed);
            Play("seconds 5");
            Assert.True(SocialManager.GetAchievement("UseMagicBall").Completed);

            Boot();
            Play("seconds 1");
            // It is already completed on the platform, so it is not reported again.
            Assert.True(SocialManager.GetAchievement("LandIslands").Completed);
            Assert.False(Printed("Social: achievement LandIslands completed"));
            // Both start-up profiles ("0000", then the user's) load the achievements; one loop polls them.
            Assert.Single((System.Collections.IList)Serialized.Get(Manager<SocialManager>.Instance, "coroutines"));
        }

        [Fact]
        public void Profile_ASecondProfileWithoutSavesStartsFresh_NoStatsCashOrItemsCarryOver()
        {
            ReturningPlayer();
            Preference.ActiveProfile.SetValue("SAVED_ACHIEVEMENTS", new AchievementStats { islandLandedCount = 10 });
            Preference.ActiveProfile.SetValue("SAVE_SCORE", new ScoreManager.CurrencySave { cash = 300, gachaToken = 2 });
            Boot();
            Play("seconds 6");
            Item remote = Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE);
            // Without this the remote would count as unlocked in any profile, which would hide
            // whether the unlock carries over.
            Serialized.Set(remote, "unlockedByDefault", false);
            remote.Quantity = 4;
            Assert.Contains(AchievementManager.AllAchievements, a => a.Completed);

            // A profile with no saves.
            Preference.Load("1");
            Assert.DoesNotContain(AchievementManager.AllAchievements, a => a.Completed);
            Assert.Equal(0, Preference.ActiveProfile.GetValue<AchievementStats>("SAVED_ACHIEVEMENTS").islandLandedCount);
            Assert.Equal(0, ScoreManager.Cash + ScoreManager.GachaToken);
            Assert.False(remote.Unlocked);
            Assert.Equal(0, remote.Quantity);
        }

        [Theory]
        [InlineData(true, false, false)]
        [InlineData(false, false, false)]
        [InlineData(false, true, true)]
        public void SocialManager_EachSignInPathEndsWithTheAchievementsLoaded(bool useLogging, bool useExternalSocial, bool online)
        {
            // Only these two services run, with no boot, so each sign-in path is seen alone.
            EngineHost.SaveFolder = saveFolder;
            EngineHost.Online = online;
            Add<WebService>();
            SocialManager social = Add<SocialManager>();
            Serialized.Set(social, "useLogging", useLogging);
            Serialized.Set(social, "useExternalSocial", useExternalSocial);
            // On each path, three frames are enough for the achievements to load.
            EngineHost.Frames(3);
            Assert.Equal(9, SocialManager.Achievements.Length);
        }

        [Fact]
        public void CheatPanel_ListsEveryCheat_APropertyCheatShowsItsValue_ItsKeysRunTheMethod()
        {
            BootToHome(false);
            CheatContent[] rows = UnityEngine.Object.FindObjectOfType<CheatPanel>().cheatContent.GetComponentsInChildren<CheatContent>(true);
            Assert.Equal(new[] { "Toggle Cheat Panel(LeftAlt+C)", "Unlock All Items" }, rows.Select(r => r.text.text));
            // The first row is a method cheat, so it has no value field.
            Assert.False(rows[0].inputField.gameObject.activeSelf);
            Assert.Equal("False", rows[1].inputField.Input.text);
            rows[1].inputField.Input.text = "True";
            rows[1].ActivateCheat();
            Assert.True(Manager<DebugManager>.Instance.UnlockAllItems);

            // C alone runs nothing.
            Play("key C");
            Assert.False(Printed("Cheat: Toggle Cheat Panel(LeftAlt+C)"));
            // Both keys are tapped before one step, so they are down together.
            EngineHost.TapKey(KeyCode.LeftAlt);
            EngineHost.TapKey(KeyCode.C);
            EngineHost.Step();
            Assert.True(Printed("Cheat: Toggle Cheat Panel(LeftAlt+C)"));
        }

        [Fact]
        public void Ads_OnlineEachRequestPlaysABlankAdAndReportsItsEnd_OfflineItFails()
        {
            foreach (bool online in new[] { true, false })
            {
                BootToHome(online);
                FreeWheelController ads = FreeWheelController.instance;
                // Lines from earlier, including a previous round, are not counted: only what these
                // requests add is compared.
                int ended = 0, shown = Count("FW: callback: SHOW_ENDED"), failed = Count("FW: callback: REQUEST_FAILED");
                ads.OnVideoEnded += () => ended++;
                foreach (Action request in new Action[] { ads.RequestPrerollAd, ads.RequestLoadingAd, ads.RequestIncentivizedAd })
                {
                    request();
                    Play("frames 6");
                }
                // The end is reported offline too, when the request fails.
                Assert.Equal(3, ended);
                Assert.Equal(online ? 3 : 0, Count("FW: callback: SHOW_ENDED") - shown);
                Assert.Equal(online ? 0 : 3, Count("FW: callback: REQUEST_FAILED") - failed);
            }
        }

        [Fact]
        public void Analytics_EachMilestoneIsLogged()
        {
            Boot();
            Play("seconds 5", "click AcceptButton", "seconds 1", "click NextButton", "click NextButton", "click NextButton", "seconds 1");
            Play("click MenuButton", "frames 5", "key Escape", "frames 5", "click MoreGamesButton", "frames 5", "click CloseButton", "frames 5");
            Shown<HomeScreen>().OnShopClick();
            GameObject leaderboard = new GameObject("LeaderboardScreen");
            // Kept inactive so none of the screen's start-up code runs; only its click handler is
            // called.
            leaderboard.SetActive(false);
            leaderboard.AddComponent<LeaderboardScreen>().OnGameCenterClicked();
            Play("click PlayButton");
            foreach (string scope in new[] { "game_launch", "game_privacy", "game_menu", "game_moregames", "game_shop", "game_gamecenter", "game_play" })
            {
                Assert.True(Printed("Upsight: milestone " + scope), scope);
                Assert.True(Printed("Upsight: billboard " + scope), scope);
            }
        }

        [Fact]
        public void UnlockAllItems_SetInItsPrefab_ShowsEveryItemUnlocked()
        {
            foreach (bool unlockAll in new[] { false, true })
            {
                ReturningPlayer();
                Preference.ActiveProfile.SetValue("SAVED_ITEMS", new[] { "HOOK", "MAGNET", "JETPACK", "REMOTE" }.ToDictionary(
                    type => type, type => new Dictionary<string, object> { { "quantity", 1 }, { "unlocked", type == "HOOK" } }));
                // A regular level: the tutorial hides the inventory.
                Preference.ActiveProfile.SetValue(HUD.SAVED_TUTORIAL_KEY, true);
                Boot();
                // Set after boot and before play, so the level's HUD sees it.
                Serialized.Set(Manager<DebugManager>.Instance, "unlockAllItems", unlockAll);
                Play("seconds 6", "click PlayButton", "seconds 3");
                // Only HOOK is unlocked in the save.
                Assert.Equal(unlockAll ? 4 : 1, InventoryManager.AllItems.Count(item => item.Unlocked));
                string screen = host.Screen();
                Assert.Contains("[HOOK]", screen);
                Assert.Equal(unlockAll, screen.Contains("[MAGNET]") && screen.Contains("[JETPACK]") && screen.Contains("[REMOTE]"));
            }
        }

        /// <summary>A web server on this machine: it answers its pages (404 otherwise) and notes each request as "METHOD PATH ACCEPT BODY".</summary>
        sealed class LocalServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            readonly Dictionary<string, string> pages;
            public readonly List<string> Requests = new List<string>();
            public readonly string Address;

            public LocalServer(params (string path, string body)[] pages)
            {
                this.pages = pages.ToDictionary(p => p.path, p => p.body);
                // Port 0 lets the system pick a free port. It is released at once for the
                // HttpListener to take.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                // The prefix uses this exact host and port, the same address the game is given.
                Address = "127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                listener.Prefixes.Add("http://" + Address + "/");
                listener.Start();
                // Serves on the thread pool until the listener is closed.
                Task.Run(Serve);
            }

            async Task Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    // Closing the listener makes this throw, which ends the loop.
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    // Read to the end even for a GET, where it is empty, so every entry has the
                    // same four parts.
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // Locked because this runs on a pool thread while the test reads the list.
                    lock (Requests) Requests.Add(context.Request.HttpMethod + " " + path + " " + context.Request.Headers["Accept"] + " " + body);
                    if (pages.TryGetValue(path, out string page))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(page);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else context.Response.StatusCode = 404;
                    // Close sends the response.
                    context.Response.Close();
                }
            }

            public void Dispose() { listener.Close(); }
        }
    }
}
