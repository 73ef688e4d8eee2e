/*
 * Destroys the owning SpawnActor's instance and resolves immediately; with any other actor it only
 * resolves.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
	[Descriptor(Name = "Unspawn Actor")]
	[AdvancedInspector]
	[AddComponentMenu("")]
	public class UnspawnAction : LogicAction
	{
		public override bool Play()
		{
			// Component cast
			SpawnActor actor = Actor as SpawnActor;
			
			// Safety cast test
			if(actor != null)
				actor.Unspawn();
			
			return true;
        }
    }
}
