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
			}

          	// Only layer 0 is checked; the action resolves once that layer's next state is no
          	// longer the requested one.
          	return resolveOnStart || !animator.GetNextAnimatorStateInfo(0).IsName(stateName);
        }
	}
}
