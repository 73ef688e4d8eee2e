using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

namespace Audio
{
    /// <summary>
    /// One choice of an AudioItem: a clip, or another audio item, picked with the given weight.
    /// Each time it plays, its volume and pitch are drawn from its ranges.
    /// </summary>
    [Serializable]
    public class AudioSubItem
    {
        /// <summary>
        /// A nested item deeper than this is taken for a loop of items and plays nothing.
        /// </summary>
        private const int MAX_DEPTH = 8;

        public AudioSubItemType subItemType;
        public AudioClip clip;
        public AudioItem audioItem;
        public float probability;

        public float minVolume = 1f;
        public float maxVolume = 1f;
        public float minPitch = 1f;
        public float maxPitch = 1f;

        /// <summary>
        /// The audio item that owns this choice; set when the item loads.
        /// </summary>
        [NonSerialized]
        internal AudioItem item;

        /// <summary>
        /// Whether the field that the type names is set.
        /// </summary>
        internal bool IsPlayable
        {
            get
            {
                switch (subItemType)
                {
                    case AudioSubItemType.Clip:
                        return clip != null;
                    case AudioSubItemType.Item:
                        return audioItem != null;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The clip this choice plays, with its volume and pitch multiplied into the given ones. A
        /// nested item plays one of its own choices, picked by its own mode, at its own volume.
        /// </summary>
        internal AudioClip Resolve(ref float volume, ref float pitch)
        {
            return Resolve(ref volume, ref pitch, 0);
        }

        private AudioClip Resolve(ref float volume, ref float pitch, int depth)
        {
            volume *= Random.Range(minVolume, maxVolume);
            pitch *= Random.Range(minPitch, maxPitch);

            if (subItemType == AudioSubItemType.Clip)
                return clip;
            if (depth >= MAX_DEPTH)
                return null;

            volume *= audioItem.volume;
            List<AudioSubItem> inner = Pick(audioItem);
            return inner.Count == 0 ? null : inner[0].Resolve(ref volume, ref pitch, depth + 1);
        }

        /// <summary>
        /// The choices the item plays next, by its pick mode: one, or all or two at once for the
        /// simultaneous modes; none when no choice is playable. The last one picked is kept in the
        /// item's lastChosen.
        /// </summary>
        internal static List<AudioSubItem> Pick(AudioItem item)
        {
            var playable = new List<int>();
            for (int i = 0; i < item.subItems.Length; i++)
            {
                if (item.subItems[i] != null && item.subItems[i].IsPlayable)
                    playable.Add(i);
            }

            var picked = new List<int>();
            if (playable.Count > 0)
            {
                switch (item.pickMode)
                {
                    case AudioPickSubItemMode.Random:
                        picked.Add(PickWeighted(item, playable));
                        break;
                    case AudioPickSubItemMode.RandomNotSameTwice:
                        var others = playable.Where(i => i != item.lastChosen).ToList();
                        picked.Add(PickWeighted(item, others.Count > 0 ? others : playable));
                        break;
                    case AudioPickSubItemMode.Sequence:
                        picked.Add(Next(playable, item.lastChosen));
                        break;
                    case AudioPickSubItemMode.SequenceWithRandomStart:
                        picked.Add(item.lastChosen < 0 ? playable[Random.Range(0, playable.Count)] : Next(playable, item.lastChosen));
                        break;
                    case AudioPickSubItemMode.AllSimultaneously:
                        picked.AddRange(playable);
                        break;
                    case AudioPickSubItemMode.TwoSimultaneously:
                        int first = PickWeighted(item, playable);
                        picked.Add(first);
                        if (playable.Count > 1)
                            picked.Add(PickWeighted(item, playable.Where(i => i != first).ToList()));
                        break;
                    default:
                        // Disabled: no picking, the first playable choice always plays.
                        picked.Add(playable[0]);
                        break;
                }
                item.lastChosen = picked[picked.Count - 1];
            }

            return picked.Select(i => item.subItems[i]).ToList();
        }

        /// <summary>
        /// The first candidate after the last one chosen, wrapping to the first.
        /// </summary>
        private static int Next(List<int> candidates, int last)
        {
            foreach (int i in candidates)
            {
                if (i > last)
                    return i;
            }
            return candidates[0];
        }

        /// <summary>
        /// A candidate drawn by weight; weights of zero or less are never drawn, unless no
        /// candidate has a positive weight, in which case all are equally likely.
        /// </summary>
        private static int PickWeighted(AudioItem item, List<int> candidates)
        {
            float total = candidates.Sum(i => Mathf.Max(0f, item.subItems[i].probability));
            if (total <= 0f)
                return candidates[Random.Range(0, candidates.Count)];

            float draw = Random.Range(0f, total);
            int chosen = candidates[0];
            foreach (int i in candidates)
            {
                float weight = item.subItems[i].probability;
                if (weight <= 0f)
                    continue;
                chosen = i;
                if (draw < weight)
                    break;
                draw -= weight;
            }
            return chosen;
        }
    }
}
