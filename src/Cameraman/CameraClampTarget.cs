using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// Allow to keep a target axis inside a given range.
	///</summary>
	[Descriptor(
		Name = "Clamp Target")]
	[AddComponentMenu("")]
	public class CameraClampTarget : CameraTarget
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		[Inspect]
		[Enum(true)]
		public Axis axis;
		[Inspect("HasX")]
		public float minX;
		[Inspect("HasX")]
		public float maxX;
		[Inspect("HasY")]
		public float minY;
		[Inspect("HasY")]
		public float maxY;
		[Inspect("HasZ")]
		public float minZ;
		[Inspect("HasZ")]
		public float maxZ;

		/// <returns>true if has x axis</returns>
		public bool HasX()
		{
			return (axis & Axis.X) == Axis.X;
		}

		/// <returns>true if has y axis</returns>
		public bool HasY()
		{
			return (axis & Axis.Y) == Axis.Y;
		}

		/// <returns>true if has z axis</returns>
		public bool HasZ()
		{
			return (axis & Axis.Z) == Axis.Z;
		}

		/// <returns>clamped posiiton</returns>
		public override Vector3 GetPosition()
		{
			// With no target, the origin is reported.
			if (target == null)
				return Vector3.zero;
			Vector3 position = target.GetPosition();
			// Only axes in the flag are clamped; the others pass through unchanged.
			if (HasX())
				position.x = Mathf.Clamp(position.x, minX, maxX);
			if (HasY())
				position.y = Mathf.Clamp(position.y, minY, maxY);
			if (HasZ())
				position.z = Mathf.Clamp(position.z, minZ, maxZ);
			return position;
		}

		/// <returns>clamped orientation</returns>
		public override Quaternion GetOrientation()
		{
			if (target == null)
				return Quaternion.identity;
			// The same min/max fields clamp Euler degrees. eulerAngles reports 0..360, so each angle
			// is read in -180..180 first: with range -30..30 a tilt of -10 stays -10.
			Vector3 rotation = target.GetOrientation().eulerAngles;
			if (HasX())
				rotation.x = Mathf.Clamp(Mathf.DeltaAngle(0f, rotation.x), minX, maxX);
			if (HasY())
				rotation.y = Mathf.Clamp(Mathf.DeltaAngle(0f, rotation.y), minY, maxY);
			if (HasZ())
				rotation.z = Mathf.Clamp(Mathf.DeltaAngle(0f, rotation.z), minZ, maxZ);
			return Quaternion.Euler(rotation);
		}
	}
}
