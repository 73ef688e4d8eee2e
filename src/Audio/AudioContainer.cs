/*
 * Holds an inspector-editable map from AudioTag to weak references to AudioItem assets, kept on a
 * component.
 */
using UnityEngine;

namespace Audio
{
    public class AudioContainer : MonoBehaviour
    {
        [System.Serializable]
        public class AudioDictionnary : Inspector.UDictionary<AudioTag, AudioItemReference> { }

        [SerializeField] public AudioDictionnary AllAudio = null;
    }

    /// <summary>
    /// Closes the generic weak reference over AudioItem so the inspector can serialize it.
    /// </summary>
    [System.Serializable]
    public class AudioItemReference : UWeakReference<AudioItem> { }
}
