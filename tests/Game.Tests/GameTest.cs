using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Player;

namespace Game.Tests
{
    /// <summary>Boots the game through the player's own boot code, as a fresh process would.</summary>
    public abstract class GameTest : EngineTest
    {
        protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        protected Host host;

        protected static T Shown<T>() where T : UI.View { return UI.UIManager.GetInstance<T>(); }

        /// <summary>A save folder where the agreement was accepted and the story seen.</summary>
        protected void ReturningPlayer()
        {
            UnityEngine.EngineHost.SaveFolder = saveFolder;
            Preference.Load("0");
            Preference.ActiveProfile.SetValue(AgreementPrompt.AGREEMENT_KEY, true);
            Preference.ActiveProfile.SetValue(StoryScreen.STORY_SAVE, true);
        }

        /// <summary>A returning player starts the game and waits on home.</summary>
        protected void BootToHome(bool online, bool sponsor = false, string webServer = null)
        {
            ReturningPlayer();
            Boot(device => { device.Online = online; device.Sponsor = sponsor; device.WebServer = webServer; });
            Play("seconds 6");
            Xunit.Assert.NotNull(Shown<HomeScreen>());
        }

        protected Host Boot(Action<Options> device = null)
        {
            Options options = new Options { SaveFolder = saveFolder };
            device?.Invoke(options);
            GameStatics.Restore();
            return host = Host.Boot(options);
        }

        /// <summary>Runs commands as a player types them.</summary>
        protected void Play(params string[] commands)
        {
            foreach (string command in commands) host.Run(command);
        }

        protected bool Printed(string line) { return host.Lines.Contains(line); }

        /// <summary>Runs the start command itself, in its own process, and gives what it printed.</summary>
        protected static string[] StartCommand(string commands, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            foreach (string arg in args) start.ArgumentList.Add(arg);
            using (Process player = Process.Start(start))
            {
                player.StandardInput.Write(commands);
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                player.WaitForExit();
                return output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            }
        }
    }
}
