using UnityEngine;
using Inspector;

namespace Logic
{
    [AdvancedInspector]
	[AddComponentMenu("")]
    [Descriptor(Name = "Play Animator")]
	public class PlayAnimatorAction : LogicAction
	{
        [SerializeField, Inspect]
        private LogicReference target;
		[Inspect, SerializeField]
        private string stateName;
		[Inspect, SerializeField]
		private bool resolveOnStart;

		private bool playing;
        private Animator animator;

        /// <summary>
        /// The animator is looked up once here, so a target that changes later is not seen by Play.
        /// </summary>
        public override void Enable()
        {
            playing = false;
            GameObject o = target;

            if (o != null)
                animator = o.GetComponent<Animator>();
        }

        public override bool Play()
        {
			if (animator == null || string.IsNullOrEmpty(stateName))
                return true;

            if(!playing)
			{
				animator.Play(stateName);
				playing = true;
				// The animator enters the state at its next update, so it is looked at from the next call.
				return resolveOnStart;
			}

          	// Only layer 0 is checked; the action resolves once that layer has played the requested
          	// state through, or has left it.
          	AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
          	return resolveOnStart || !info.IsName(stateName) || info.normalizedTime >= 1;
        }
	}
}
