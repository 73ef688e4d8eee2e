using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// Plays the game's sounds and music, groups the audio items into categories, and holds the
    /// music and sound settings and the locks that silence a group while a prompt is shown.
    /// </summary>
    public class AudioManager : Manager<AudioManager>
    {
        /// <summary>
        /// The PlayerPrefs keys of the music and sound settings, 1 for on and 0 for off.
        /// </summary>
        private const string MUSIC_STATE_KEY = "audio-music";
        private const string SOUND_STATE_KEY = "audio-sound";

        public AudioCategory[] audioCategories;

        /// <summary>
        /// The category names that each kind of lock silences: the music switch acts on the music
        /// categories, the sound switch on every other category.
        /// </summary>
        [SerializeField]
        private string[] musicCategories = new string[0];
        [SerializeField]
        private string[] gameSoundCategories = new string[0];
        [SerializeField]
        private string[] voiceCategories = new string[0];

        private bool musicOn = true;
        private bool soundOn = true;

        /// <summary>
        /// The keys holding each lock; a kind is silenced while any key holds it.
        /// </summary>
        private readonly HashSet<string> musicLocks = new HashSet<string>();
        private readonly HashSet<string> gameSoundLocks = new HashSet<string>();
        private readonly HashSet<string> voiceLocks = new HashSet<string>();

        /// <summary>
        /// Every audio object made, playing or waiting in the pool.
        /// </summary>
        private readonly List<AudioObject> audioObjects = new List<AudioObject>();

        /// <summary>
        /// The sound last played as persistent: the one background track, which the next
        /// persistent sound replaces.
        /// </summary>
        private AudioObject persistentObject;

        private void Awake()
        {
            Deserialize();
        }

        /// <summary>
        /// Plays the audio item registered for the tag.
        /// </summary>
        public static AudioObject Play(AudioTag tag)
        {
            return Play(tag, false);
        }

        /// <summary>
        /// Callers pass true for music and the game-over sound, false for button clicks. A
        /// persistent sound is kept across scene loads and replaces the previous persistent sound;
        /// played again while it still plays, it carries on.
        /// </summary>
        public static AudioObject Play(AudioTag tag, bool persistent)
        {
            var manager = Instance;
            if (manager == null || tag == AudioTag.NONE)
                return null;

            var item = manager.GetItem(tag);
            if (item == null)
            {
                Debug.LogWarning("AudioManager: no audio item for " + tag);
                return null;
            }
            return manager.PlayItem(item, null, null, persistent);
        }

        public static AudioObject Play(AudioItem item)
        {
            return Play(item, null, null);
        }

        public static AudioObject Play(AudioItem item, Transform parent)
        {
            return Play(item, null, parent);
        }

        public static AudioObject Play(AudioItem item, Vector3 position)
        {
            return Play(item, position, null);
        }

        public static AudioObject Play(AudioItem item, Vector3 position, Transform parent)
        {
            return Play(item, (Vector3?)position, parent);
        }

        private static AudioObject Play(AudioItem item, Vector3? position, Transform parent)
        {
            var manager = Instance;
            return manager == null ? null : manager.PlayItem(item, position, parent, false);
        }

        public static AudioCategory GetCategory(string name)
        {
            var manager = Instance;
            if (manager == null || manager.audioCategories == null || string.IsNullOrEmpty(name))
                return null;

            return manager.audioCategories.FirstOrDefault(category => category.name == name);
        }

        /// <summary>
        /// The audio objects playing now, in every category.
        /// </summary>
        public static AudioObject[] GetPlayingAudioObjects()
        {
            var manager = Instance;
            if (manager == null)
                return new AudioObject[0];

            return manager.audioObjects.Where(audioObject => audioObject != null && audioObject.IsPlaying).ToArray();
        }

        public static void AddToCategory(AudioCategory category, AudioItem item)
        {
            if (category == null || item == null)
                return;

            if (category.GetIndexOf(item) < 0)
                category.AudioItems.Add(item);
        }

        /// <summary>
        /// Reads the manager's serialized settings, so its categories can be used without a live
        /// manager, and the music and sound settings kept from earlier runs.
        /// </summary>
        public void Deserialize()
        {
            if (audioCategories == null)
                audioCategories = new AudioCategory[0];

            musicOn = PlayerPrefs.GetInt(MUSIC_STATE_KEY, 1) != 0;
            soundOn = PlayerPrefs.GetInt(SOUND_STATE_KEY, 1) != 0;
        }

        public bool GetMusicState()
        {
            return musicOn;
        }

        public bool GetSoundState()
        {
            return soundOn;
        }

        /// <summary>
        /// Switches the music on or off, for this run and the next ones.
        /// </summary>
        public void ToggleMusic(bool on)
        {
            musicOn = on;
            PlayerPrefs.SetInt(MUSIC_STATE_KEY, on ? 1 : 0);
            ApplyVolumes();
        }

        /// <summary>
        /// Switches every sound but the music on or off, for this run and the next ones.
        /// </summary>
        public void ToggleSound(bool on)
        {
            soundOn = on;
            PlayerPrefs.SetInt(SOUND_STATE_KEY, on ? 1 : 0);
            ApplyVolumes();
        }

        /// <summary>
        /// Silences the game sounds until every key that locked them has unlocked them.
        /// </summary>
        public void LockGameSounds(string key)
        {
            Lock(gameSoundLocks, key);
        }

        public void UnlockGameSounds(string key)
        {
            Unlock(gameSoundLocks, key);
        }

        public void LockMusic(string key)
        {
            Lock(musicLocks, key);
        }

        public void UnlockMusic(string key)
        {
            Unlock(musicLocks, key);
        }

        public void LockVoiceSounds(string key)
        {
            Lock(voiceLocks, key);
        }

        public void UnlockVoiceSounds(string key)
        {
            Unlock(voiceLocks, key);
        }

        /// <summary>
        /// Whether the category's sounds play at volume 0: switched off, or locked.
        /// </summary>
        internal static bool IsSilenced(AudioCategory category)
        {
            var manager = Instance;
            return manager != null && category != null && manager.Silences(category.name);
        }

        /// <summary>
        /// Drops a destroyed audio object (with its scene or its parent).
        /// </summary>
        internal static void Forget(AudioObject audioObject)
        {
            var manager = Instance;
            if (manager != null)
                manager.audioObjects.Remove(audioObject);
        }

        private bool Silences(string category)
        {
            if (musicCategories.Contains(category))
                return !musicOn || musicLocks.Count > 0;

            return !soundOn
                || gameSoundLocks.Count > 0 && gameSoundCategories.Contains(category)
                || voiceLocks.Count > 0 && voiceCategories.Contains(category);
        }

        private void Lock(HashSet<string> locks, string key)
        {
            if (locks.Add(key) && locks.Count == 1)
                ApplyVolumes();
        }

        private void Unlock(HashSet<string> locks, string key)
        {
            if (locks.Remove(key) && locks.Count == 0)
                ApplyVolumes();
        }

        private void ApplyVolumes()
        {
            foreach (var audioObject in GetPlayingAudioObjects())
                audioObject.ApplyVolume();
        }

        private AudioItem GetItem(AudioTag tag)
        {
            var container = GetComponent<AudioContainer>();
            AudioItemReference reference;
            if (container == null || container.AllAudio == null || !container.AllAudio.TryGetValue(tag, out reference))
                return null;

            return reference;
        }

        /// <summary>
        /// Plays the item unless its last play is more recent than its minimum time between plays
        /// or its cap of instances playing is reached; those plays are refused and give null.
        /// </summary>
        private AudioObject PlayItem(AudioItem item, Vector3? position, Transform parent, bool persistent)
        {
            if (item == null)
                return null;

            if (persistent && persistentObject != null && persistentObject.Item == item && persistentObject.IsPlaying)
                return persistentObject;

            var category = item.AudioCategory;
            if (category == null || category.audioObjectPrefab == null)
            {
                Debug.LogWarning("AudioManager: " + item.name + " has no category with an audio object prefab (" + item.Category + ")");
                return null;
            }

            float now = Time.unscaledTime;
            if (item.lastPlayedTime >= 0 && now - item.lastPlayedTime < item.minTimeBetweenPlay)
                return null;

            if (item.maxInstanceCount > 0 && CountPlaying(item) >= item.maxInstanceCount)
                return null;

            List<AudioSubItem> choices = AudioSubItem.Pick(item);
            if (choices.Count == 0)
            {
                Debug.LogWarning("AudioManager: " + item.name + " has nothing to play");
                return null;
            }

            if (persistent && persistentObject != null)
                persistentObject.Stop();

            item.lastPlayedTime = now;
            bool simultaneous = choices.Count > 1;
            AudioObject first = null;
            foreach (var choice in choices)
            {
                var audioObject = Spawn(category.audioObjectPrefab, item, position, parent, persistent);
                audioObject.Begin(item, category, choice, simultaneous, first);
                if (first == null)
                    first = audioObject;
            }

            if (persistent)
                persistentObject = first;
            return first;
        }

        /// <summary>
        /// The sounds of the item playing now, each simultaneous pick counted once.
        /// </summary>
        private int CountPlaying(AudioItem item)
        {
            return GetPlayingAudioObjects().Count(audioObject => audioObject.Item == item && audioObject.IsLeader);
        }

        /// <summary>
        /// A free audio object of the prefab, or a new one, placed under the parent, or under this
        /// manager when the sound is kept across scene loads, or else at the scene's root.
        /// </summary>
        private AudioObject Spawn(GameObject prefab, AudioItem item, Vector3? position, Transform parent, bool persistent)
        {
            var audioObject = audioObjects.FirstOrDefault(free => free != null && free.IsFree && free.prefab == prefab);
            if (audioObject == null)
            {
                audioObject = Instantiate(prefab, transform).GetComponent<AudioObject>();
                audioObject.prefab = prefab;
                audioObject.pool = transform;
                audioObjects.Add(audioObject);
            }

            if (parent == null && (persistent || !item.destroyOnLoad))
                parent = transform;
            audioObject.transform.SetParent(parent, false);
            if (position.HasValue)
                audioObject.transform.position = position.Value;
            else
                audioObject.transform.localPosition = Vector3.zero;

            audioObject.name = item.name;
            audioObject.gameObject.SetActive(true);
            return audioObject;
        }
    }
}
