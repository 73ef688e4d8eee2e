// Engine stand-in: the legacy Animation component and AnimationClip; playback comes with the animation issues.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public bool Play(string animation) { throw new NotImplementedException(); }

        public bool IsPlaying(string name) { throw new NotImplementedException(); }
    }
}
