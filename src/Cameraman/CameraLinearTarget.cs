using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// This target stick to a 3D line around a center.
	///</summary>
	[Descriptor(
		Name = "Linear Target",
		Description = "The camera stick to a line, projection from the target.")]
	[AddComponentMenu("")]
	public class CameraLinearTarget : CameraTarget
	{
		/// <summary>
		/// Target used to compute position
		/// </summary>
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		/// <summary>
		/// Target used as reference center and direction
		/// </summary>
		[Inspect]
		[CreateDerived]
		public CameraTarget lineReference;
		/// <summary>
		/// Local space or global space 3d offset
		/// </summary>
		[Inspect]
		public Space space;
		/// <summary>
		/// 3d offset from the reference center.
		/// </summary>
		[Inspect]
		public Vector3 offset = Vector3.zero;

		public override Vector3 GetPosition()
		{
			if (target == null || lineReference == null)
				return Vector3.zero;
			Vector3 direction = lineReference.GetOrientation() * Vector3.forward;
			Vector3 position = lineReference.GetPosition();
			// Projects the target onto the line through the reference position along its forward
			// axis, e.g. reference at origin facing +z and target (3,1,5) give (0,0,5).
			Vector3 pos = Vector3.Project(target.GetPosition() - position, direction) + position;
			if (space == Space.World)
				return pos + offset;
			else
				return GetOrientation() * offset + pos;
		}

		public override Quaternion GetOrientation()
		{
			// offset also serves as Euler degrees applied to the reference orientation.
			return Quaternion.Euler(offset) * lineReference.GetOrientation();
		}
	}
}
