/*
 * Tests the quality manager on the engine host, without a game run. QualityManagerWith builds a
 * manager and a selector on an inactive object, so their private setup fields are filled before
 * the components wake, and then activates it. The device selector tests fake the core count, clock
 * and memory in DeviceSettings and fill the selector's device-to-category map through Serialized.
 * After one engine step, the chosen category must be both the manager's category and the
 * QualitySettings level. The DynamicQuality tests steer the measured frame rate through
 * Time.timeScale, and the engine's log messages are caught in log for assertions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Category = QualityManager.Category;
using Device = QualityManager.Device;

namespace Game.Tests
{
    /// <summary>J55: the quality level, picked from the device by DeviceQualitySelector or shifted by DynamicQuality.</summary>
    public class QualityTests : EngineTest
    {
        /// <summary>
        /// Every message the engine logs during the test, checked for exact texts such as
        /// DecreaseLevel.
        /// </summary>
        readonly List<string> log = new List<string>();

        public QualityTests()
        {
            // xUnit creates a new instance for each test, so each test fills its own log.
            Application.logMessageReceived += Record;
        }

        void Record(string message, string stackTrace, LogType type) { log.Add(message); }

        /// <summary>The quality manager with its selector as its prefab holds them, woken once its fields are set.</summary>
        static QualityManager QualityManagerWith<TSelector>(Category defaultCategory, Action<TSelector> setUp) where TSelector : QualitySelector
        {
            GameObject go = new GameObject("QualityManager");
            // Components added to an inactive object do not wake until it is activated, so the
            // owner, the setUp edits, the default category and the selector reference are all in
            // place before either component's Awake runs.
            go.SetActive(false);
            QualityManager manager = go.AddComponent<QualityManager>();
            TSelector selector = go.AddComponent<TSelector>();
            selector.Owner = manager;
            setUp(selector);
            manager.defaultCategory = defaultCategory;
            manager.qualitySelector = selector;
            go.SetActive(true);
            return manager;
        }

        /// <summary>
        /// The setup adds each pair to the selector's private categoryForDevice dictionary. With no
        /// pairs the map stays empty, and a repeated device would make Dictionary.Add throw.
        /// </summary>
        static Action<DeviceQualitySelector> Mapping(params (Device device, Category category)[] entries)
        {
            return selector =>
            {
                var map = (Dictionary<Device, Category>)Serialized.Get(selector, "categoryForDevice");
                foreach (var entry in entries) map.Add(entry.device, entry.category);
            };
        }

        /// <summary>
        /// Fakes the hardware figures the selector reads; call it before the manager is built.
        /// </summary>
        static void OnDevice(int cores, int clock, int memory)
        {
            DeviceSettings.ProcessorCount = cores;
            DeviceSettings.ProcessorFrequency = clock;
            DeviceSettings.SystemMemorySize = memory;
        }

        [Fact]
        public void QualityManager_StartsAtItsDefaultThenTheDeviceSelectorPicksTheLevel()
        {
            OnDevice(4, 1900, 2000);
            QualityManager manager = QualityManagerWith(Category.Good, Mapping((Device.AndroidS3, Category.Fastest),
                (Device.AndroidS5, Category.Simple), (Device.AndroidUnknown, Category.Fantastic)));
            // Before any frame runs, the level is the default category.
            Assert.Equal((int)Category.Good, QualitySettings.GetQualityLevel());

            // One engine step lets the selector run. It sorts the device as AndroidS4, which has
            // no entry here, and takes AndroidS5's Simple rather than the default Good.
            EngineHost.Step();
            Assert.Equal(Device.AndroidS4, ((DeviceQualitySelector)manager.qualitySelector).CurrentDevice);
            Assert.Equal(Category.Simple, manager.CurrentCategory);
            Assert.Equal((int)Category.Simple, QualitySettings.GetQualityLevel());
        }

        /// <summary>
        /// Each row lands on one mapped device. Two cores give S3's Fastest despite a high clock
        /// and memory. With four cores and 2000 memory, a 1700 clock gives S3, 1800 gives S4 and
        /// 2000 gives S5; at a 2000 clock, 3000 memory gives S6, and 2200 with 4000 gives S7. 4001
        /// memory or eight cores give AndroidUnknown's Fantastic, even at a 1000 clock.
        /// </summary>
        [Theory]
        [InlineData(2, 3000, 8000, Category.Fastest)]
        [InlineData(4, 1700, 2000, Category.Fastest)]
        [InlineData(4, 1800, 2000, Category.Fast)]
        [InlineData(4, 2000, 2000, Category.Simple)]
        [InlineData(4, 2000, 3000, Category.Good)]
        [InlineData(4, 2200, 4000, Category.Beautiful)]
        [InlineData(4, 1000, 4001, Category.Fantastic)]
        [InlineData(8, 1000, 1000, Category.Fantastic)]
        public void DeviceSelector_SortsTheDeviceByCoresClockAndMemory(int cores, int clock, int memory, Category expected)
        {
            OnDevice(cores, clock, memory);
            QualityManager manager = QualityManagerWith(Category.Good, Mapping((Device.AndroidS3, Category.Fastest),
                (Device.AndroidS4, Category.Fast), (Device.AndroidS5, Category.Simple),
                (Device.AndroidS6, Category.Good), (Device.AndroidS7, Category.Beautiful),
                (Device.AndroidUnknown, Category.Fantastic)));
            EngineHost.Step();
            Assert.Equal(expected, manager.CurrentCategory);
        }

        [Fact]
        public void DeviceSelector_LeavesTheDefaultWhenNoMappedDeviceCoversTheDevice()
        {
            // Only S5 is mapped, and unlike the S4 case above, no entry is taken for this device,
            // so the default Beautiful stays.
            OnDevice(8, 2500, 6000);
            QualityManager manager = QualityManagerWith(Category.Beautiful, Mapping((Device.AndroidS5, Category.Fastest)));
            EngineHost.Step();
            Assert.Equal(Category.Beautiful, manager.CurrentCategory);
            Assert.Equal((int)Category.Beautiful, QualitySettings.GetQualityLevel());
        }

        /// <summary>
        /// Aims at 30 frames a second and waits one second before a shift; ShaderLodMax gives one
        /// shader LOD per quality level, in level order.
        /// </summary>
        static QualityManager Dynamic(Category start, int[] shaderLods)
        {
            return QualityManagerWith<DynamicQuality>(start, dynamic =>
            {
                dynamic.TargetFPS = 30f;
                dynamic.CorridorRange = 5f;
                dynamic.TimeBeforeShift = 1f;
                dynamic.SmootedFpsDamp = 0.1f;
                dynamic.ShaderLodMax = shaderLods;
            });
        }

        [Fact]
        public void DynamicQuality_ShiftsDownAfterSlowFramesAndUpAfterFastOnesOnceTheDelayIsOver()
        {
            // Six entries for six levels: Good, the starting level, gets 400, and Simple, one
            // level below, gets 300.
            QualityManager manager = Dynamic(Category.Good, new[] { 100, 200, 300, 400, 500, 600 });
            // Two seconds at normal speed cause no shift.
            EngineHost.Seconds(2f);
            Assert.Equal(Category.Good, manager.CurrentCategory);
            Assert.Equal(400, Shader.globalMaximumLOD);

            // A pause (time scale 0, as the checkpoint prompt sets) gives no frame to measure: the graph keeps finite rates.
            Time.timeScale = 0f;
            EngineHost.Frames(5);
            foreach (string samples in new[] { "History", "SmoothedHistory" })
                Assert.DoesNotContain((List<float>)Serialized.Get(manager.qualitySelector, samples), fps => !float.IsFinite(fps));

            // The game measures a frame on its own clock (Time.time): at double speed each frame lasts 1/15 s for it,
            // so fifteen frames make the second it waits before shifting.
            Time.timeScale = 2f;
            // 8 frames at 1/15 s each are 0.53 s of game time, under the one-second wait. 12 more
            // frames bring it to 20 frames, 1.33 s, and the level drops one step to Simple.
            EngineHost.Frames(8);
            Assert.Equal(Category.Good, manager.CurrentCategory);
            EngineHost.Frames(12);
            Assert.Equal(Category.Simple, manager.CurrentCategory);
            Assert.Contains("DecreaseLevel", log);
            // The shader LOD follows the new level.
            Assert.Equal(300, Shader.globalMaximumLOD);

            // At 60 frames a second it shifts up one level.
            Time.timeScale = 0.5f;
            // At half speed each frame lasts 1/60 s, so 75 frames are 1.25 s of game time at 60
            // fps; that is past the one-second wait, and the level goes back up to Good.
            EngineHost.Frames(75);
            Assert.Equal(Category.Good, manager.CurrentCategory);
            Assert.Contains("IncreaseLevel", log);
        }

        [Fact]
        public void DynamicQuality_StaysWithinTheLevelsAndReportsAShaderTableOfTheWrongSizeOnce()
        {
            // Two shader entries against six levels. The manager starts at the top level with fast
            // frames, and it must not go past Fantastic.
            QualityManager manager = Dynamic(Category.Fantastic, new[] { 100, 200 });
            Time.timeScale = 0.5f;
            EngineHost.Seconds(6f);
            Assert.Equal(Category.Fantastic, manager.CurrentCategory);
            Assert.Equal((int)Category.Fantastic, QualitySettings.GetQualityLevel());
            // Over six seconds of frames the mismatch is reported once, not every frame, and no
            // shader LOD is taken from the short table.
            Assert.Single(log, m => m == "DynamicQuality.ShaderLodMax.Lengh and QualitySettings.names.Length should be equal.");
            Assert.Equal(int.MaxValue, Shader.globalMaximumLOD);
        }

        [Fact]
        public void GameObjectQualityReference_GivesTheVariantOfTheLevelInUseOrTheDefault()
        {
            // defaultReference is the fallback; only the Fast level has its own variant.
            GameObjectQualityReference reference = new GameObjectQualityReference();
            GameObjectRef low = new GameObjectRef(), fallback = new GameObjectRef();
            Serialized.Set(reference, "defaultReference", fallback);
            ((Dictionary<Category, GameObjectRef>)Serialized.Get(reference, "serializedReferences")).Add(Category.Fast, low);

            // An empty map leaves the manager on its default Fast, whose variant is returned;
            // after a switch to Good, which has no entry, the fallback is returned.
            QualityManager manager = QualityManagerWith(Category.Fast, Mapping());
            Assert.Same(low, reference.Reference);
            manager.SetQualityLevel(Category.Good);
            Assert.Same(fallback, reference.Reference);
        }
    }
}
