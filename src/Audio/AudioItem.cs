#pragma warning disable 414
#pragma warning restore 414

namespace Audio
{
    using System.Collections;
    using System.Collections.Generic;
    using Inspector;
    using UnityEngine;

    /*
     * Audio Item is a object containing an Audio Clip, will be played through the AudioManager class.
     * Audio Item can be setup in 3D or 2D sounds, looping or not, fade volume, randomize pitch, delay, max instance count.
     * Optionnaly Audio are able to choose certain rules to select a different AudioClip to play in one of the two rules specified at possibility.
     */
    [AdvancedInspector]
    [CreateAssetMenu]
    public class AudioItem : ScriptableObject
    {
        /// <summary>
        /// Hides the Object name. The getter copies base.name whenever the cached value is empty,
        /// and the setter writes both so they stay equal.
        /// </summary>
        public string name
        {
            get
            {
                if (string.IsNullOrEmpty(internalName))
                    internalName = base.name;

                return internalName;
            }

            set
            {
                base.name = value;
                internalName = value;
            }
        }
        private string internalName = string.Empty;

        // ----- PUBLIC VAR BEGIN -----
        /*
        * Category of this Audio Item.
        */
        [Restrict("Categories")]
        [Inspect]
        public string Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
            }
        }

        [SerializeField]
        private string category = string.Empty;

        public AudioCategory AudioCategory
        {
            get
            {
                // Looked up by name on every access and never cached.
                return AudioManager.GetCategory(category);
            }
        }

        /// <summary>
        /// The Restrict attribute on Category names this method. With no manager running, it loads
        /// the manager prefab from Resources using a path built from the type name.
        /// </summary>
        public IList Categories()
        {
            if (Manager<AudioManager>.Instance == null)
            {
                var prefab = Resources.Load("Universe/" + typeof(AudioManager).Name) as GameObject;
                prefab.GetComponent<AudioManager>().Deserialize();
            }

            var categories = new List<string>();

            foreach (var audioCategory in Manager<AudioManager>.Instance.audioCategories)
                categories.Add(audioCategory.name);

            // Side effect: an item with no category takes the first one listed.
            if (string.IsNullOrEmpty(category) && categories.Count > 0)
                category = categories[0];

            return categories;
        }

        [Inspect]
        public AudioLoopMode loopMode;
        [Inspect]
        [RangeValue(0f, 1f)]
        public float volume = 1.0f;
        [Inspect]
        public AudioPickSubItemMode pickMode = AudioPickSubItemMode.RandomNotSameTwice;
        [Inspect]
        public int maxInstanceCount;
        [Inspect]
        public float minTimeBetweenPlay = 0.1f;
        [Inspect]
        public float delay = 0;
        [Inspect]
        public bool use3DForGaplessLoop = true;
        [Inspect]
        public bool destroyOnLoad = true;

        [Inspect]
        public bool overrideSourceSettings;

        [Inspect]
        public float sourceMinDistance = 1f;
        [Inspect]
        public float sourceMaxDistance = 500f;

        [ReadOnly]
        [Inspect]
        internal bool persistent;

        /// <summary>
        /// An empty array by default, so the loops in OnLoad and TotalProbability never meet null
        /// on a new asset.
        /// </summary>
        [Inspect]
        [CreateDerived]
        public AudioSubItem[] subItems = new AudioSubItem[0];
        // ----- PUBLIC VAR END -----

        // ----- INTERNAL VAR BEGIN -----

        internal int lastChosen = -1;

        /// <summary>
        /// Here and in lastChosen, -1 means nothing has been played or picked since the last
        /// OnLoad.
        /// </summary>
        internal double lastPlayedTime = -1;
        // ----- INTERNAL VAR END -----

        // ----- INTERNAL FUNCTION BEGIN -----
        internal void OnLoad()
        {
            // OnEnable calls this, so pick and timing state restart each time the asset is
            // enabled.
            lastChosen = -1;
            lastPlayedTime = -1;

            foreach(var s in subItems)
                s.item = this;

            // If the manager isn't up yet, registration waits in a coroutine on Universe. With no
            // Universe either, the item is never registered.
            if (Manager<AudioManager>.Instance != null)
            {
                AddToCategory();
            }
            else
            {
                var universe = Universe.Instance;
                if (universe != null)
                {
                    universe.StartCoroutine(AddToCategoryAsync());
                }
            }
        }
        // ----- INTERNAL FUNCTION END -----

        // ----- PRIVATE FUNCTION BEGIN -----
        private IEnumerator AddToCategoryAsync()
        {
            // Checks once per frame and never finishes if no manager appears.
            while(Manager<AudioManager>.Instance == null)
            {
                yield return null;
            }
            AddToCategory();
        }
        private void AddToCategory()
        {
            AudioManager.AddToCategory(AudioCategory, this);
        }
        private static bool IsValidSubItem(AudioSubItem item)
        {
            // Valid only when the field matching the type is set. Any other type is invalid.
            switch (item.subItemType)
            {
                case AudioSubItemType.Clip:
                    return item.clip != null;
                case AudioSubItemType.Item:
                    return item.audioItem != null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Calculate the total probability of the items being chose.
        /// </summary>
        /// <value>The total probability.</value>
        public float TotalProbability
        {
            get
            {
                float total = 0;

                foreach (var item in subItems)
                {
                    // Zero and negative weights are skipped, so 0.5, 0, -1 and 2 total 2.5. With
                    // no sub-items the total is 0.
                    if (item.probability > 0)
                        total += item.probability;
                }

                return total;
            }
        }

        /// <summary>
        /// Raises the enable event.
        /// </summary>
        private void OnEnable()
        {
            OnLoad();
        }
        // ----- PRIVATE FUNCTION END -----
    }
}
