/*
 * Instantiates template at the target's transform point of offset with the target's rotation,
 * optionally parents it to the target, and adds a SelfDestructFX when selfDestroy is set and the
 * copy has none. Play returns true every time, spawning nothing without a template or a target.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Particle Spawn")]
	public class ParticleSpawnAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		GameObject template;
		
		[SerializeField]
		[Inspect]
		LogicReference target;
		
		[SerializeField]
		[Inspect]
		Vector3 offset;
		
		[SerializeField]
		[Inspect]
		bool selfDestroy = true;
		
		[SerializeField]
		[Inspect]
		bool parentToTarget = true;
		
		//
		// Events
		//
		public override bool Play ()
		{
			if (template == null) return true;
			
			GameObject gameObject = target;

			if (gameObject == null) return true;

			GameObject particle = GameObject.Instantiate(template, 
				                                         gameObject.transform.TransformPoint(offset), 
				                                         gameObject.transform.rotation);

			// Parenting after instantiation keeps the world position already given.
			if (parentToTarget == true) particle.transform.parent = gameObject.transform;
			
			var destructor = particle.GetComponent<SelfDestructFX>();
			
			if (destructor == null && selfDestroy == true) particle.AddComponent<SelfDestructFX>();
			
			return true;
		}
	}
}
