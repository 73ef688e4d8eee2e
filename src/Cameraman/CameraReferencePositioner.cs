using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// This positioner takes a position target (needed for animation sake) and a directional target.
	/// The position target will be changed to reflect the directional of the directional target.
	///</summary>
	[Descriptor(
		Name = "Reference Positioner",
		Description = "Take a target and apply it to the local space of another.")]
	[AddComponentMenu("")]
	public class CameraReferencePositioner : CameraPositioner
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		[Inspect]
		[CreateDerived]
		public CameraTarget reference;

		/// <summary>
		/// Order matters: the position is taken first, then rotated about the world origin by the
		/// reference orientation. Without a target, the incoming position is the one rotated.
		/// </summary>
		public override CameraTransform Process(CameraTransform transform)
		{
			//get the target position
			if(target != null)
				transform.position = target.GetPosition();

			//get the reference orientation
			if(reference != null)
				transform.position = reference.GetOrientation() * transform.position;			

			return transform;
		}
	}
}
