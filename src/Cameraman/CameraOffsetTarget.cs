using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// Take a target and apply a given 3d offset to its position and rotation.
	///</summary>
	[Descriptor(
		Name = "Offset Target")]
	[AddComponentMenu("")]
	public class CameraOffsetTarget : CameraTarget
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		[Inspect]
		public Space space;
		[Inspect]
		public Vector3 offset = Vector3.zero;
		
		public override Vector3 GetPosition()
		{
			if (target == null)
				return Vector3.zero;
			Quaternion reference = Quaternion.identity;
			// Self rotates offset by the target orientation; World adds it unrotated.
			if (space == Space.Self)
				reference = target.GetOrientation();
			return target.GetPosition() + reference * offset;
		}
		
		public override Quaternion GetOrientation()
		{
			// offset is reused as Euler degrees, applied in world axes before the target's
			// rotation.
			return Quaternion.Euler(offset) * target.GetOrientation();
		}
	}
}
