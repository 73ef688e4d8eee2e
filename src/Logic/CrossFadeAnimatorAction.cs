/*
 * Cross-fades the target's Animator into stateName once per Enable, then returns true at once with
 * resolveOnStart or when layer 0 no longer reports stateName as its next state.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Cross Fade Animator")]
	public class CrossFadeAnimatorAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		LogicReference target;

		[SerializeField]
		[Inspect]
		string stateName;

		[SerializeField]
		[Inspect]
		float crossTime = 0.5f;
		
		[SerializeField]
		[Inspect]
		bool resolveOnStart = false;
		
		bool playing;
		
		Animator animator;
		
		public override void Enable ()
		{
			playing = false;
			
			GameObject logicTarget = target;

			if (logicTarget == null) return;
			
			// Cached here; Play returns true without acting while this is null.
			animator = logicTarget.GetComponent<Animator>();
		}
	
		public override bool Play ()
		{
			if (animator == null || string.IsNullOrEmpty(stateName)) return true;

			if (playing == false) {
				animator.CrossFade(stateName, crossTime);
				playing = true;
			}

			if (resolveOnStart == true) return true;
			
			return animator.GetNextAnimatorStateInfo(0).IsName(stateName) == false;
		}
	}
}
