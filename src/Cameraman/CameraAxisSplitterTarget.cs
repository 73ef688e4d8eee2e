/*
 * Builds a position and an orientation from chosen axes of up to three other targets. Both getters
 * start from zero and hand each non-null target, in the order A, B, C, to Assign. Assign copies
 * only the components whose flags are set in that target's axis mask.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// Take in input three targets which are respectively attached to one of three axis.
	/// Allow to create a new target by choosing to which axis a target is attached.
	///</summary>
	[Descriptor(
		Name = "Axis Splitter Target")]
	[AddComponentMenu("")]
	public class CameraAxisSplitterTarget : CameraTarget
	{
		[SerializeField]
		[CreateDerived]
		[Inspect]
		private CameraTarget targetA;

		[Inspect]
		[SerializeField]
		[Descriptor(Name = "Target A Axis")]
		[Enum(true)]
		private Axis targetAAxis;

		[CreateDerived]
		[Inspect]
		[SerializeField]
		private CameraTarget targetB;

		[SerializeField]
		[Descriptor(Name = "Target B Axis")]
		[Inspect]
		[Enum(true)]
		private Axis targetBAxis;

		[CreateDerived]
		[SerializeField]
		[Inspect]
		private CameraTarget targetC;

		[Enum(true)]
		[SerializeField]
		[Descriptor(Name = "Target C Axis")]
		[Inspect]
		private Axis targetCAxis;

		public override Vector3 GetPosition()
		{
			Vector3 position = Vector3.zero;
			// A later target overwrites any axis an earlier one set. For example, A on X|Y giving
			// (1,2,3) and C on Y giving (4,5,6) yields (1,5,0). Axes that no target claims stay 0.
			if (targetA != null)
				Assign(targetAAxis, ref position, targetA.GetPosition());
			if (targetB != null)
				Assign(targetBAxis, ref position, targetB.GetPosition());
			if (targetC != null)
				Assign(targetCAxis, ref position, targetC.GetPosition());
			return position;
		}

		/// <summary>
		/// Each flag is tested on its own, so a mask can select any combination of X, Y and Z.
		/// </summary>
		private void Assign(Axis axis, ref Vector3 output, Vector3 input)
		{
			if ((axis & Axis.X) == Axis.X)
				output.x = input.x;
			if ((axis & Axis.Y) == Axis.Y)
				output.y = input.y;
			if ((axis & Axis.Z) == Axis.Z)
				output.z = input.z;
		}

		public override Quaternion GetOrientation()
		{
			// This works on Euler angles in degrees: each selected axis copies one angle before
			// Quaternion.Euler rebuilds the rotation.
			Vector3 rotation = Vector3.zero;
			if (targetA != null)
				Assign(targetAAxis, ref rotation, targetA.GetOrientation().eulerAngles);
			if (targetB != null)
				Assign(targetBAxis, ref rotation, targetB.GetOrientation().eulerAngles);
			if (targetC != null)
				Assign(targetCAxis, ref rotation, targetC.GetOrientation().eulerAngles);
			return Quaternion.Euler(rotation);
		}
	}
}
