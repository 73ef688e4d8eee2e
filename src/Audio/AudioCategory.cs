#pragma warning disable 414
#pragma warning restore 414

namespace Audio
{
    using System;
    using System.Collections.Generic;
    using Inspector;
    using UnityEngine;

    /*
    * Audio Category is a group of Audio Items. This group can be modified together.
    */
    [Serializable]
    [AdvancedInspector]
    public class AudioCategory
    {
        // ----- PUBLIC VAR BEGIN -----
        /*
        * The category name
        */
        [Inspect]
        public string name;

        /*
        * Changing this when the audio is playing will set the audio volume to this instantaneously
        * Changing acategory volume will change the volume of all the audio items in this category
        * Set to 0 to mute all the audio in this category
        */
        [RangeValue(0f, 1f)]
        [Inspect]
        public float Volume
        {
            get { return volume; }
            // Every assignment, even of the same value, pushes the volume to all playing audio
            // objects in this category. Nothing clamps the value here.
            set
            {
                volume = value;
                ApplyVolumeChange();
            }
        }
        [SerializeField]
        private float volume = 1;

        /*
        * Gets or sets the initial volume of the category.
        */
        public float InitialVolume
        {
            // Setting this leaves Volume and playing audio untouched.
            get {   return initialVolume;  }
            set { initialVolume = value; }
        }
        [SerializeField]
        private float initialVolume;

        /*
        * Total volume of the category.
        */
        [Inspect]
        public float VolumeTotal
        {
            // Reads the same field as Volume, and no other factor scales it.
            get { return volume; }
        }

        /*
        * Prefab used for the audio objects; it needs an AudioObject and an AudioSource.
        */
        [Inspect]
        [Help("AudioPrefabValid")]
        public GameObject audioObjectPrefab;

        /// <summary>
        /// The Help attribute on the prefab field names this method as a string, so renaming it
        /// breaks that link. Null means no message, which includes the case where no prefab is set.
        /// </summary>
        private HelpAttribute AudioPrefabValid()
        {
            if (audioObjectPrefab == null)
                return null;

            //Check if prefab has an AudioObject component
            var audioObject = audioObjectPrefab.GetComponent<AudioObject>();

            if (audioObject == null)
                return new HelpAttribute(HelpType.Error, "The prefab needs an AudioObject.");


            var audioSource = audioObjectPrefab.GetComponent<AudioSource>();

            if (audioSource == null)
                return new HelpAttribute(HelpType.Error, "The prefab needs an AudioSource.");

            return null;
        }

        /*
        * A list of all Audio Items in this category.
        */
        public List<AudioItem> AudioItems
        {
            get { return audioItems; }
        }
        /// <summary>
        /// Not serialized, so the list starts empty on each load and is filled at runtime.
        /// </summary>
        private List<AudioItem> audioItems = new List<AudioItem>();
        // ----- PUBLIC VAR END -----

        // ----- INTERNAL FUNCTION BEGIN -----
        internal void AnalyseAudioItems()
        {
            if (audioItems == null)
                return;
        }

        /// <summary>
        /// Returns the index of the first matching entry, or -1 when the item is absent or the list
        /// is null.
        /// </summary>
        internal int GetIndexOf(AudioItem audioItem)
        {
            if (audioItems == null)
                return -1;

            for (int i = 0; i < audioItems.Count; i++)
            {
                if (audioItem == audioItems[i])
                    return i;
            }
            return -1;
        }
        // ----- INTERNAL FUNCTION END -----

        // ----- PRIVATE FUNCTION BEGIN -----
        private void ApplyVolumeChange()
        {
            AudioObject[] audioObjects = AudioManager.GetPlayingAudioObjects();

            for (int i = 0; i < audioObjects.Length; i++)
            {
                // Compares by reference, so only objects bound to this exact instance are updated.
                if (audioObjects[i].Category == this)
                    audioObjects[i].ApplyVolume();
            }
        }
        // ----- PRIVATE FUNCTION END -----
    }
}
