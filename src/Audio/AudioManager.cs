using UnityEngine;

namespace Audio
{
    /// <summary>
    /// Plays the game's sounds and music, groups the audio items into categories, and holds the
    /// music and sound settings and the locks that silence a group while a prompt is shown.
    /// </summary>
    public class AudioManager : Manager<AudioManager>
    {
        public AudioCategory[] audioCategories;

        /// <summary>
        /// Plays the audio item registered for the tag.
        /// </summary>
        public static AudioObject Play(AudioTag tag)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Callers pass true for music and the game-over sound, false for button clicks.
        /// </summary>
        public static AudioObject Play(AudioTag tag, bool persistent)
        {
            throw new System.NotImplementedException();
        }

        public static AudioObject Play(AudioItem item)
        {
            throw new System.NotImplementedException();
        }

        public static AudioObject Play(AudioItem item, Transform parent)
        {
            throw new System.NotImplementedException();
        }

        public static AudioObject Play(AudioItem item, Vector3 position)
        {
            throw new System.NotImplementedException();
        }

        public static AudioObject Play(AudioItem item, Vector3 position, Transform parent)
        {
            throw new System.NotImplementedException();
        }

        public static AudioCategory GetCategory(string name)
        {
            throw new System.NotImplementedException();
        }

        public static AudioObject[] GetPlayingAudioObjects()
        {
            throw new System.NotImplementedException();
        }

        public static void AddToCategory(AudioCategory category, AudioItem item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Reads the manager's serialized settings, so its categories can be used without a live
        /// manager.
        /// </summary>
        public void Deserialize()
        {
            throw new System.NotImplementedException();
        }

        public bool GetMusicState()
        {
            throw new System.NotImplementedException();
        }

        public bool GetSoundState()
        {
            throw new System.NotImplementedException();
        }

        public void ToggleMusic(bool on)
        {
            throw new System.NotImplementedException();
        }

        public void ToggleSound(bool on)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Silences the game sounds until every key that locked them has unlocked them.
        /// </summary>
        public void LockGameSounds(string key)
        {
            throw new System.NotImplementedException();
        }

        public void UnlockGameSounds(string key)
        {
            throw new System.NotImplementedException();
        }

        public void LockMusic(string key)
        {
            throw new System.NotImplementedException();
        }

        public void UnlockMusic(string key)
        {
            throw new System.NotImplementedException();
        }

        public void LockVoiceSounds(string key)
        {
            throw new System.NotImplementedException();
        }

        public void UnlockVoiceSounds(string key)
        {
            throw new System.NotImplementedException();
        }
    }
}
