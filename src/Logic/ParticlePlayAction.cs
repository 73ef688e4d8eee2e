/*
 * Plays or stops a ParticleSystem together with its child systems, by the play flag, and returns
 * true at once, doing nothing when no system is set.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Particle Play")]
	public class ParticlePlayAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		ParticleSystem system;

		[SerializeField]
		[Inspect]
		bool play = false;
		
		//
		// Events
		//
		public override bool Play ()
		{
			if (system != null) {
				if (play == true) system.Play(true);
				else system.Stop(true);
			}
			
			return true;
		}
	}
}
