// The player: boots the game's first scene and plays the engine's part, frame by frame, from commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>What the host sets for the device: the save folder, connectivity, the permission answers, the screen.</summary>
    public class Options
    {
        public string SaveFolder = Path.Combine(Path.GetTempPath(), "game-save");
        public bool Online;
        public bool Sponsor;
        public bool PermissionNeeded;
        public bool PermissionGranted = true;
        public int ScreenWidth = 1080, ScreenHeight = 1920;
        /// <summary>A device settings file (cores, clock, memory, quality levels); none means this machine.</summary>
        public string DeviceFile;
        /// <summary>"127.0.0.1:PORT": a web server on this machine that answers the requests to other hosts, when online.</summary>
        public string WebServer;
    }

    public class Host
    {
        /// <summary>The scenes: each name with the Resources paths of its root prefabs.</summary>
        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            { "00-Boot", new[] { "Scenes/Universe", "Scenes/MenuManager" } },
            { "01-Menu", new string[0] },
            { "02-Game", new[] { "Scenes/Character", "Scenes/GameCamera", "Scenes/LevelGenerator", "Scenes/JunkManager", "Scenes/Parallax" } },
        };

        /// <summary>Everything printed: the game's log, the views shown and closed, the screens.</summary>
        public readonly List<string> Lines = new List<string>();
        readonly TextWriter output;

        public bool QuitRequested { get; private set; }

        Host(TextWriter output) { this.output = output; }

        /// <summary>The game as on a device's first frame: the engine with the device's settings, and the first scene.
        /// The game keeps static state, so a process boots it once.</summary>
        public static Host Boot(Options options, TextWriter output = null)
        {
            EngineHost.Reset();
            Host host = new Host(output);
            EngineHost.SaveFolder = options.SaveFolder;
            EngineHost.Online = options.Online;
            EngineHost.WebServer = options.WebServer;
            EngineHost.SetScreen(options.ScreenWidth, options.ScreenHeight);
            if (options.DeviceFile != null) DeviceSettings.Load(options.DeviceFile);
            MiscWrapper.permissionNeeded = options.PermissionNeeded;
            MiscWrapper.permissionGranted = options.PermissionGranted;
            FreeWheel.sponsorCampaign = options.Sponsor;
            foreach (var scene in Scenes) EngineHost.AddScene(scene.Key, scene.Value);
            // The project's 2D physics settings: no gravity but the gravity zones'.
            Physics2D.gravity = Vector2.zero;
            Application.logMessageReceived += (text, stack, type) => host.Lines.Add(text);
            UIManager.OnShowedView += (view, info) => host.Print("view shown: " + view.GetType().Name);
            UIManager.OnClosedView += (view, info) => host.Print("view closed: " + view.GetType().Name);
            EngineHost.Quitting += () => host.QuitRequested = true;
            EngineHost.LoadScene("00-Boot");
            return host;
        }

        void Print(string line)
        {
            Lines.Add(line);
            output?.WriteLine(line);
        }

        /// <summary>Runs one command; one it does not understand is printed back with a "?".</summary>
        public void Run(string command)
        {
            string[] words = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
            switch (words[0])
            {
                case "frames" when numbers.Length == 1: EngineHost.Frames((int)numbers[0]); return;
                case "seconds" when numbers.Length == 1: EngineHost.Seconds(numbers[0]); return;
                case "click" when words.Length >= 2: Click(string.Join(" ", words.Skip(1))); return;
                case "press" when numbers.Length == 2: EngineHost.Press(numbers[0], numbers[1]); EngineHost.Step(); return;
                case "drag" when numbers.Length == 4: Drag(numbers); return;
                case "release": EngineHost.Release(); EngineHost.Step(); return;
                case "key" when words.Length == 2 && words[1].Split('+').All(k => Enum.TryParse(k, out KeyCode _)):
                    foreach (string key in words[1].Split('+')) EngineHost.TapKey(Enum.Parse<KeyCode>(key));
                    EngineHost.Step();
                    return;
                case "screen": Print(Screen()); return;
                default: Print("? " + command.Trim()); return;
            }
        }

        /// <summary>Presses at the first point and moves to the second over ten frames, still pressed.</summary>
        void Drag(float[] p)
        {
            EngineHost.Press(p[0], p[1]);
            EngineHost.Step();
            for (int i = 1; i <= 10; i++)
            {
                EngineHost.MovePointer(p[0] + (p[2] - p[0]) * i / 10f, p[1] + (p[3] - p[1]) * i / 10f);
                EngineHost.Step();
            }
        }

        /// <summary>Taps a UI button, found by the path or name of its GameObject, then runs the frame.</summary>
        void Click(string path)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>()
                .FirstOrDefault(b => b.name == path || PathOf(b.transform).EndsWith("/" + path) || PathOf(b.transform) == path);
            if (button == null) { Print("no button " + path); return; }
            var pointer = new UnityEngine.EventSystems.PointerEventData();
            try
            {
                button.OnPointerDown(pointer);
                button.OnPointerClick(pointer);
            }
            catch (Exception e)
            {
                // As the engine's event system does, the exception is logged and the frame goes on.
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            EngineHost.Step();
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>The views shown (a view whose canvas is off is hidden), front last, with their texts and buttons as the screen shows them.</summary>
        public string Screen()
        {
            var text = new StringBuilder("-- screen --");
            IEnumerable<View> views = UIManager.GetInstances<View>().Where(v => v.Visual != null && v.Visual.activeInHierarchy && v.Visual.GetComponent<Canvas>()?.enabled != false)
                .OrderBy(v => v.Visual.GetComponent<Canvas>()?.sortingOrder ?? 0);
            foreach (View view in views)
            {
                text.Append("\n" + view.GetType().Name + " [" + view.Visual.transform.parent.name + "]");
                Describe(view.Visual.transform, "  ", text);
            }
            string[] sounds = Audio.AudioManager.GetPlayingAudioObjects().Select(a => a.Item.name).ToArray();
            if (sounds.Length > 0) text.Append("\nsounds: " + string.Join(", ", sounds));
            if (MainCharacter.Instance != null) DescribeLevel(text);
            foreach (CheatContent row in UnityEngine.Object.FindObjectsOfType<CheatContent>())
                text.Append("\ncheat " + row.text.text + (row.inputField.gameObject.activeSelf ? " = " + row.inputField.Input.text : ""));
            return text.ToString();
        }

        /// <summary>In the game scene: the counters, the character and the islands on screen, at their screen positions.</summary>
        static void DescribeLevel(StringBuilder text)
        {
            MainCharacter character = MainCharacter.Instance;
            text.Append("\nscore " + ScoreManager.Score + ", cash " + ScoreManager.Cash + ", tokens " + ScoreManager.GachaToken + ", citizens " + ScoreManager.Citizen + "/" + ScoreManager.MaxCitizen);
            text.Append("\ncharacter " + OnScreen(character.transform.position) + (character.CurrentIsland != null ? " on " + IslandName(character.CurrentIsland) : " in the air"));
            foreach (Island island in UnityEngine.Object.FindObjectsOfType<Island>().OrderBy(IslandName))
            {
                Vector3 viewport = Camera.main.WorldToViewportPoint(island.landing.position);
                if (viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f)
                    text.Append("\nisland " + IslandName(island) + " " + OnScreen(island.landing.position));
            }
        }

        static string IslandName(Island island) { return island.GetComponentInParent<Module>().name.Replace("(Clone)", "") + "/" + island.transform.parent.name; }

        static string OnScreen(Vector3 world)
        {
            Vector3 point = Camera.main.WorldToScreenPoint(world);
            return "(" + Mathf.RoundToInt(point.x) + ", " + Mathf.RoundToInt(point.y) + ")";
        }

        static void Describe(Transform t, string indent, StringBuilder text)
        {
            foreach (Transform child in t)
            {
                if (!child.gameObject.activeSelf || child.GetComponent<CanvasGroup>()?.alpha == 0f) continue;
                Button button = child.GetComponent<Button>();
                TextMeshProUGUI label = child.GetComponent<TextMeshProUGUI>();
                if (button != null) text.Append("\n" + indent + "[" + child.name + "]" + (button.interactable ? "" : " (disabled)"));
                else if (label != null) text.Append("\n" + indent + "\"" + label.text + "\"");
                Describe(child, button != null ? indent + "  " : indent, text);
            }
        }
    }
}
