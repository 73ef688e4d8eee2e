// Engine stand-in: the legacy Animation component and AnimationClip; a clip plays for its length in scaled time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Art is never shipped: a clip holds only its name and its length in seconds (1 s unless the designer says).</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>Plays one clip at a time: Play stops the clip that was playing.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        [NonSerialized] string playing;
        [NonSerialized] float playedAt;

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        /// <summary>False, and nothing plays, when no clip has that name.</summary>
        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation))
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            playing = animation;
            playedAt = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name && clips.TryGetValue(name, out AnimationClip clip) && clip != null && Time.time - playedAt < clip.length;
        }
    }
}
