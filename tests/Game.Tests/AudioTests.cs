/*
 * Each test drives the audio manager through the game's own entry points. Boot adds a Universe and
 * reads the AudioManager singleton. Item builds a throwaway AudioItem whose clips are named after
 * the given strings. The small helpers read back an object's AudioSource, its clip name and the
 * sorted names of the items still playing. Time moves only through EngineHost.Step and Seconds, so
 * clip ends, delays and play spacing fall at known moments. Each test instance sets its own
 * temporary save folder in the constructor and removes it on dispose, so settings a test writes
 * are not read by the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Audio;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J53: the audio manager booted by Universe from its prefab, played as the screens play it.
    /// Each test keeps its saves in a fresh folder, so the music and sound settings start on.</summary>
    public class AudioTests : EngineTest, IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique for each test instance, and xUnit builds a new instance
        /// for every test.
        /// </summary>
        readonly string saveFolder = Path.Combine(Path.GetTempPath(), "audio-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor body replaces it, so dispose can put the earlier folder
        /// back.
        /// </summary>
        readonly string previousSaveFolder = EngineHost.SaveFolder;

        public AudioTests() { EngineHost.SaveFolder = saveFolder; }

        /// <summary>
        /// This is an explicit interface implementation, so the unqualified Dispose call below
        /// binds to an inherited Dispose and never to this method.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
            EngineHost.SaveFolder = previousSaveFolder;
            // The folder is deleted recursively and only if some test wrote to it.
            if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
        }

        static AudioManager Boot()
        {
            new GameObject("Universe").AddComponent<Universe>();
            // The singleton is read right after AddComponent, so adding the Universe is what
            // brings the manager up.
            return Manager<AudioManager>.Instance;
        }

        /// <summary>An item of blank one-second clips that may play again at once.</summary>
        static AudioItem Item(string category, AudioLoopMode loop, AudioPickSubItemMode pick, params string[] clips)
        {
            AudioItem item = ScriptableObject.CreateInstance<AudioItem>();
            item.name = category + "Item";
            item.Category = category;
            item.loopMode = loop;
            item.pickMode = pick;
            // Zero spacing lets the same item play many times in one frame; the refusal test
            // raises it to 0.5 to check the limit.
            item.minTimeBetweenPlay = 0f;
            // Every sub item gets weight 1, so random picks are even until a test zeroes one.
            item.subItems = clips.Select(c => new AudioSubItem { clip = new AudioClip { name = c }, probability = 1f }).ToArray();
            return item;
        }

        static AudioSource Source(AudioObject audio) { return audio.GetComponent<AudioSource>(); }

        static string Clip(AudioObject audio) { return Source(audio).clip.name; }

        /// <summary>
        /// These are item names, not clip names. Sorting them makes the assertions independent of
        /// the order sounds were started in.
        /// </summary>
        static string[] Playing() { return AudioManager.GetPlayingAudioObjects().Select(a => a.Item.name).OrderBy(n => n).ToArray(); }

        [Fact]
        public void PlayByTagAndByItem_TheLoopingMusicKeepsPlayingAndTheOneShotsEnd()
        {
            AudioManager manager = Boot();
            manager.GetComponent<AudioListener>().enabled = true;
            AudioObject music = AudioManager.Play(AudioTag.MUSIC_Menu, true);
            AudioObject pop = AudioManager.Play(AudioTag.SFX_ButtonAppear);
            // An item played with a position puts its object at that point.
            AudioObject buy = AudioManager.Play(Resources.Load<AudioItem>("Audio/Items/SFX_Buy"), new Vector3(1, 2, 0));

            Assert.Equal(new[] { "MUSIC_Menu", "SFX_ButtonAppear", "SFX_Buy" }, Playing());
            Assert.Equal("MUSIC_Menu", Clip(music));
            Assert.Equal(new Vector3(1, 2, 0), buy.transform.position);

            // After three seconds the one-shots have ended but the looping music has not. Both the
            // AudioObject and its source report that the pop has stopped.
            EngineHost.Seconds(3f);
            Assert.Equal(new[] { "MUSIC_Menu" }, Playing());
            Assert.True(Source(music).isPlaying);
            Assert.False(pop.IsPlaying);
            Assert.False(Source(pop).isPlaying);
        }

        [Fact]
        public void PersistentSound_ReplacesTheLastOneAndOutlivesASceneLoad()
        {
            Boot();
            AudioObject menu = AudioManager.Play(AudioTag.MUSIC_Menu, true);
            EngineHost.Step();
            // Replaying the persistent tag that is already playing returns the same object instead
            // of starting a second one.
            Assert.Same(menu, AudioManager.Play(AudioTag.MUSIC_Menu, true));
            AudioObject shop = AudioManager.Play(AudioTag.MUSIC_Shop, true);
            AudioObject click = AudioManager.Play(AudioTag.SFX_ButtonGeneric, false);
            // Starting another persistent sound stops the one before it, so only one persistent
            // sound plays at a time.
            Assert.False(menu.IsPlaying);

            EngineHost.AddScene("Next");
            EngineHost.LoadScene("Next");
            Assert.True(shop.IsPlaying);
            // Uses == rather than Assert.Null, because the engine's == also treats a destroyed
            // object as null. The non-persistent click is destroyed with the scene.
            Assert.True(click == null);
            Assert.Equal(new[] { "MUSIC_Shop" }, Playing());
        }

        [Fact]
        public void CategoryVolumeAndLocks_ReachTheSoundsAlreadyPlayingOfTheirKindOnly()
        {
            AudioManager manager = Boot();
            AudioObject music = AudioManager.Play(AudioTag.MUSIC_Game, true);
            AudioObject game = AudioManager.Play(AudioTag.SFX_PowerActivated);
            AudioObject ui = AudioManager.Play(AudioTag.SFX_GameOver);
            AudioObject voice = AudioManager.Play(Item("Voice", AudioLoopMode.LoopSubItem, AudioPickSubItemMode.Disabled, "VOICE_G_Yes"));
            // Volumes are always read in the order music, power-up, game over, voice.
            Func<float[]> volumes = () => new[] { music, game, ui, voice }.Select(a => Source(a).volume).ToArray();

            AudioManager.GetCategory("Music").Volume = 0.5f;
            Assert.Equal(new[] { 0.5f, 1f, 1f, 1f }, volumes());
            AudioManager.GetCategory("Music").Volume = 1f;

            // Two locks under different keys. Game sounds stay muted until both keys are released:
            // after one unlock they are still at 0, and after the second they are back at 1.
            // SFX_GameOver is not touched by these locks.
            manager.LockGameSounds("PauseMenuPrompt");
            manager.LockGameSounds("ResultPromptFail");
            Assert.Equal(new[] { 1f, 0f, 1f, 1f }, volumes());
            // A game sound started while the lock holds also starts muted.
            Assert.Equal(0f, Source(AudioManager.Play(AudioTag.SFX_Magnet)).volume);
            manager.UnlockGameSounds("PauseMenuPrompt");
            Assert.Equal(new[] { 1f, 0f, 1f, 1f }, volumes());
            manager.UnlockGameSounds("ResultPromptFail");
            Assert.Equal(new[] { 1f, 1f, 1f, 1f }, volumes());

            // Music and voice keep separate lock sets, even though both here use the same key
            // string.
            manager.LockMusic("SponsorBillboardPrompt");
            manager.LockVoiceSounds("SponsorBillboardPrompt");
            Assert.Equal(new[] { 0f, 1f, 1f, 0f }, volumes());
            manager.UnlockMusic("SponsorBillboardPrompt");
            manager.UnlockVoiceSounds("SponsorBillboardPrompt");
            Assert.Equal(new[] { 1f, 1f, 1f, 1f }, volumes());
        }

        [Fact]
        public void MusicAndSoundToggles_SurviveARestartWithTheSameSaveFolder()
        {
            Boot();
            GameObject prompts = new GameObject("Prompts");
            // The object is made inactive before the prompts are added. The prompts are never
            // enabled; only their toggle methods are called, and these write the settings.
            prompts.SetActive(false);
            prompts.AddComponent<SettingsPrompt>().ToggleMusic(false);
            prompts.AddComponent<PauseMenuPrompt>().ToggleSound(false);

            EngineHost.Reset();
            // Reset is followed by setting the folder again, so the second boot reads the settings
            // the first one saved.
            EngineHost.SaveFolder = saveFolder;
            AudioManager manager = Boot();
            Assert.False(manager.GetMusicState());
            Assert.False(manager.GetSoundState());
            AudioObject music = AudioManager.Play(AudioTag.MUSIC_Menu, true);
            AudioObject click = AudioManager.Play(AudioTag.SFX_ButtonGeneric);
            Assert.Equal(0f, Source(music).volume);
            Assert.Equal(0f, Source(click).volume);

            // Each toggle unmutes only its own kind: music comes back while the click stays at 0
            // until sound is switched on.
            manager.ToggleMusic(true);
            Assert.Equal(1f, Source(music).volume);
            Assert.Equal(0f, Source(click).volume);
            manager.ToggleSound(true);
            Assert.Equal(1f, Source(click).volume);
        }

        [Fact]
        public void PickModes_ChooseTheSubItemsByTheirRules()
        {
            Boot();
            // Plays the item count times and joins the clip names each play picked.
            Func<AudioItem, int, string> plays = (item, count) =>
                string.Join("", Enumerable.Range(0, count).Select(_ => Clip(AudioManager.Play(item))));

            Assert.Equal("AAAA", plays(Item("UI", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Disabled, "A", "B", "C"), 4));
            // Sequence picks in order and wraps after the last clip: A, B, C, then A again.
            Assert.Equal("ABCA", plays(Item("UI", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Sequence, "A", "B", "C"), 4));
            string notTwice = plays(Item("UI", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.RandomNotSameTwice, "A", "B"), 8);
            // With two clips, "not the same twice" forces the picks to alternate, so only the
            // first pick is random.
            Assert.True(notTwice == "ABABABAB" || notTwice == "BABABABA", notTwice);
            AudioItem weighted = Item("UI", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Random, "A", "B", "C");
            weighted.subItems[1].probability = 0f;
            string random = plays(weighted, 20);
            // A zero weight is never picked. With A and C weighted evenly, the chance that twenty
            // draws miss one of them is 2 × 0.5^20, about 2 in a million.
            Assert.DoesNotContain("B", random);
            Assert.Contains("A", random);
            Assert.Contains("C", random);

            AudioObject all = AudioManager.Play(Item("SFX", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.AllSimultaneously, "X", "Y", "Z"));
            // AllSimultaneously starts one playing object for each of the three sub items.
            // Stopping the returned object stops all three.
            Assert.Equal(3, AudioManager.GetPlayingAudioObjects().Count(a => a.Item == all.Item));
            all.Stop();
            Assert.Equal(0, AudioManager.GetPlayingAudioObjects().Count(a => a.Item == all.Item));
            AudioObject two = AudioManager.Play(Item("SFX", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.TwoSimultaneously, "X", "Y", "Z"));
            string[] pair = AudioManager.GetPlayingAudioObjects().Where(a => a.Item == two.Item).Select(Clip).Distinct().ToArray();
            // TwoSimultaneously starts two objects with different clips.
            Assert.Equal(2, pair.Length);
        }

        [Fact]
        public void LoopModesAndDelay_TheSequenceMovesOnWhenAClipEnds()
        {
            Boot();
            AudioItem delayed = Item("SFX", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Disabled, "A");
            delayed.delay = 0.5f;
            AudioObject once = AudioManager.Play(delayed);
            AudioItem chain = Item("SFX", AudioLoopMode.LoopSequenceGapless, AudioPickSubItemMode.Sequence, "A", "B");
            AudioObject gapless = AudioManager.Play(chain);
            AudioItem spaced = Item("SFX", AudioLoopMode.LoopSequence, AudioPickSubItemMode.Sequence, "A", "B");
            spaced.delay = 0.5f;
            AudioObject looped = AudioManager.Play(spaced);

            // During its 0.5 s delay the object already counts as playing, though its source has
            // not started yet.
            Assert.True(once.IsPlaying);
            Assert.False(Source(once).isPlaying);
            EngineHost.Seconds(1.2f);
            Assert.True(Source(once).isPlaying);
            // The delayed clip starts at 0.5 s, so at 1.2 s it is 0.7 s in. The gapless chain
            // finished A at 1.0 s and is 0.2 s into B. The spaced loop, also delayed, is still on
            // A.
            Assert.Equal(0.7f, Source(once).time, 3);
            Assert.Equal("B", Clip(gapless));
            Assert.Equal(0.2f, Source(gapless).time, 3);
            Assert.Equal("A", Clip(looped));

            EngineHost.Seconds(1f);
            // At 2.2 s the one-shot, playing from 0.5 s to 1.5 s, has ended. The gapless chain has
            // wrapped back to A, and the spaced loop has moved on to B.
            Assert.False(once.IsPlaying);
            Assert.Equal("A", Clip(gapless));
            Assert.Equal("B", Clip(looped));
            Assert.True(gapless.IsPlaying && looped.IsPlaying);
        }

        [Fact]
        public void PlayRefusals_TheInstanceCapAndTheTimeBetweenPlaysHold()
        {
            Boot();
            AudioItem capped = Item("SFX", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Disabled, "A");
            capped.maxInstanceCount = 2;
            Assert.NotNull(AudioManager.Play(capped));
            Assert.NotNull(AudioManager.Play(capped));
            // The cap is 2, so a third play is refused while both earlier copies still play. Once
            // they end, a slot is free again.
            Assert.Null(AudioManager.Play(capped));
            EngineHost.Seconds(1.1f);
            Assert.NotNull(AudioManager.Play(capped));

            AudioItem spaced = Item("SFX", AudioLoopMode.DoNotLoop, AudioPickSubItemMode.Disabled, "A");
            spaced.minTimeBetweenPlay = 0.5f;
            Assert.NotNull(AudioManager.Play(spaced));
            // Spacing of 0.5 s: plays are refused at 0 s and at 0.4 s, and allowed again at 0.6 s.
            Assert.Null(AudioManager.Play(spaced));
            EngineHost.Seconds(0.4f);
            Assert.Null(AudioManager.Play(spaced));
            EngineHost.Seconds(0.2f);
            Assert.NotNull(AudioManager.Play(spaced));
        }

        [Fact]
        public void TagBank_ABankOfOneTagGivesItEachTime()
        {
            // The tag list is written into the bank's audioTags field by name. With a single tag,
            // every random pick must return it.
            AudioTagBank bank = Serialized.Set(ScriptableObject.CreateInstance<AudioTagBank>(), "audioTags", new List<AudioTag> { AudioTag.SFX_Jump });
            Assert.Equal(AudioTag.SFX_Jump, bank.GetRandomSelection());
            Assert.Equal(AudioTag.SFX_Jump, bank.GetRandomSelection());
        }
    }
}
