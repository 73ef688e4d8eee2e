/*
 * Plays a clip on the target's legacy Animation component, adding that component during Enable
 * when it is absent.
 */
using UnityEngine;

using Inspector;

namespace Logic
{
    [Descriptor(Name = "Play Animation")]
    [AdvancedInspector]
    [AddComponentMenu("")]
	public class PlayAnimationClip : LogicAction
    {
        [Inspect, SerializeField]
        private LogicReference target;
        [Inspect, SerializeField]
        private AnimationClip clip;
        [Inspect, SerializeField]
        private bool resolveOnStart;

        private bool playing;
        private Animation component;

        public override void Enable()
        {
            playing = false;
            GameObject o = target;
            if (!o)
                return;

            // The target is resolved once here; later changes to it are not seen by Play.
            component = o.GetComponent<Animation>();

            if (!component)
                component = o.AddComponent<Animation>();
        }

        public override bool Play()
        {
            if (!clip || !component)
                return true;

            // The clip is added and started only on the first Play after Enable.
            if (!playing)
            {
                component.AddClip(clip, clip.name);
                component.Play(clip.name);
                playing = true;
            }

            // With resolveOnStart the action ends on the first call; otherwise it ends once the
            // clip stops playing.
            return resolveOnStart || (!component.IsPlaying(clip.name));
        }
    }
}
