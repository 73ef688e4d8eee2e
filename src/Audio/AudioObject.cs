using UnityEngine;

namespace Audio
{
    /// <summary>
    /// One playing sound: the component on the instance of its category's audio object prefab,
    /// next to the AudioSource that plays it.
    /// </summary>
    public class AudioObject : MonoBehaviour
    {
        public AudioCategory Category
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool IsPlaying
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Applies the category's current volume to the playing sound.
        /// </summary>
        public void ApplyVolume()
        {
            throw new System.NotImplementedException();
        }

        public void Stop()
        {
            throw new System.NotImplementedException();
        }
    }
}
