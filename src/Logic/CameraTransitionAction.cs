/*
 * Starts the transition held in context on the main camera's CameraBehaviour; Play returns true on
 * every call, doing nothing when there is no main camera or it lacks that component.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Camera Transition")]
	public class CameraTransitionAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		[DisplayAsParent]
		CameraTransitionContext context;
		
		//
		// Events
		//
		public override bool Play ()
		{
			if (Camera.main == null) return true;
			
			var cameraBehaviour = Camera.main.GetComponent<CameraBehaviour>();
			
			if (cameraBehaviour == null) return true;
			
			context.Transition (cameraBehaviour);
			
			return true;
		}
		
		public override void Copy ()
		{
			context.Copy();
		}
	}
}
