using System.Collections.Generic;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// One playing sound: the component on the instance of its category's audio object prefab,
    /// next to the AudioSource that plays it. When the sound ends it goes back to the manager,
    /// inactive, and a later sound of the same prefab reuses it, so a caller's reference stays
    /// valid and reads not playing.
    /// </summary>
    public class AudioObject : MonoBehaviour
    {
        private AudioItem item;
        private AudioCategory category;
        private AudioSource source;

        /// <summary>
        /// The choice playing now; a simultaneous pick keeps it when its sequence loops.
        /// </summary>
        private AudioSubItem choice;
        private bool keepChoice;
        private float choiceVolume = 1f;

        /// <summary>
        /// Unscaled times: when the current clip starts (after the delay) and when it ends.
        /// </summary>
        private float startAt;
        private float endAt;
        private bool started;
        private bool finished = true;
        private int finishedFrame;

        /// <summary>
        /// The sounds a simultaneous pick started with this one; they stop with it.
        /// </summary>
        private readonly List<AudioObject> companions = new List<AudioObject>();
        private AudioObject leader;

        /// <summary>
        /// The prefab this object was made from, and where it waits when it is free.
        /// </summary>
        internal GameObject prefab;
        internal Transform pool;

        /// <summary>
        /// The audio item this object plays, which names what plays.
        /// </summary>
        public AudioItem Item
        {
            get { return item; }
        }

        public AudioCategory Category
        {
            get { return category; }
        }

        /// <summary>
        /// True from Play, through the delay, until the sound ends or is stopped; a looping item
        /// plays until it is stopped, and a simultaneous pick until all its sounds end.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                if (finished)
                    return false;
                if (item.loopMode != AudioLoopMode.DoNotLoop || !started || source.isPlaying)
                    return true;

                foreach (var companion in companions)
                {
                    if (companion.leader == this && companion.IsPlaying)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Not one of the other sounds of a simultaneous pick.
        /// </summary>
        internal bool IsLeader
        {
            get { return leader == null; }
        }

        /// <summary>
        /// Free for another sound: ended and back in the pool before this frame, so a caller that
        /// checks its sound once a frame sees it end before the object plays something else.
        /// </summary>
        internal bool IsFree
        {
            get { return finished && !gameObject.activeSelf && finishedFrame < Time.frameCount; }
        }

        /// <summary>
        /// Applies the category's current volume to the playing sound; a sound whose kind is locked
        /// or switched off plays at volume 0.
        /// </summary>
        public void ApplyVolume()
        {
            if (item == null || source == null)
                return;

            source.volume = AudioManager.IsSilenced(category) ? 0f : item.volume * choiceVolume * category.Volume;
        }

        public void Stop()
        {
            if (finished)
                return;

            foreach (var companion in companions)
            {
                if (companion.leader == this)
                    companion.Stop();
            }
            Finish();
        }

        /// <summary>
        /// Starts the item's sound with the given choice, after the item's delay.
        /// </summary>
        internal void Begin(AudioItem item, AudioCategory category, AudioSubItem choice, bool keepChoice, AudioObject leader)
        {
            this.item = item;
            this.category = category;
            this.keepChoice = keepChoice;
            this.leader = leader;
            companions.Clear();
            if (leader != null)
                leader.companions.Add(this);
            finished = false;
            started = false;

            source = GetComponent<AudioSource>();
            source.loop = item.loopMode == AudioLoopMode.LoopSubItem;
            if (item.overrideSourceSettings)
            {
                source.minDistance = item.sourceMinDistance;
                source.maxDistance = item.sourceMaxDistance;
            }

            Choose(choice);
            startAt = Time.unscaledTime + Mathf.Max(0f, item.delay);
            if (item.delay <= 0f)
                StartClip();
        }

        private void Choose(AudioSubItem next)
        {
            choice = next;
            float volume = 1f;
            float pitch = 1f;
            source.clip = next.Resolve(ref volume, ref pitch);
            source.pitch = pitch;
            choiceVolume = volume;
            ApplyVolume();
        }

        /// <summary>
        /// Plays the chosen clip from where it would be had it started on time.
        /// </summary>
        private void StartClip()
        {
            started = true;
            source.Play();
            source.time = (Time.unscaledTime - startAt) * source.pitch;
            float length = source.clip != null ? source.clip.length : 0f;
            endAt = startAt + (source.pitch > 0f ? length / source.pitch : 0f);
        }

        private void Update()
        {
            if (finished)
                return;

            if (!started)
            {
                if (Time.unscaledTime < startAt)
                    return;
                StartClip();
            }

            if (source.isPlaying)
                return;

            switch (item.loopMode)
            {
                case AudioLoopMode.LoopSequence:
                    // The next choice plays after the item's delay.
                    ChooseNext();
                    started = false;
                    startAt = Time.unscaledTime + Mathf.Max(0f, item.delay);
                    if (item.delay <= 0f)
                        StartClip();
                    break;
                case AudioLoopMode.LoopSequenceGapless:
                    // The next choice starts exactly where the last one ended.
                    ChooseNext();
                    startAt = endAt;
                    StartClip();
                    break;
                default:
                    if (!IsPlaying)
                        Finish();
                    break;
            }
        }

        private void ChooseNext()
        {
            if (keepChoice)
            {
                Choose(choice);
                return;
            }

            List<AudioSubItem> next = AudioSubItem.Pick(item);
            Choose(next.Count > 0 ? next[0] : choice);
        }

        /// <summary>
        /// Ends the sound and puts the object back in the pool.
        /// </summary>
        private void Finish()
        {
            finished = true;
            finishedFrame = Time.frameCount;
            source.Stop();
            if (pool != null)
                transform.SetParent(pool, false);
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            AudioManager.Forget(this);
        }
    }
}
