using System;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// One choice of an AudioItem: a clip, or another audio item, picked with the given weight.
    /// </summary>
    [Serializable]
    public class AudioSubItem
    {
        public AudioSubItemType subItemType;
        public AudioClip clip;
        public AudioItem audioItem;
        public float probability;

        /// <summary>
        /// The audio item that owns this choice; set when the item loads.
        /// </summary>
        [NonSerialized]
        internal AudioItem item;
    }
}
