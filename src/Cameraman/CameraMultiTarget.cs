using UnityEngine;
using System.Collections.Generic;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// Combine results of multiple targets together as a new one.
	///</summary>
	[Descriptor(
		Name = "Multi Target",
		Description = "Returns the average of all sub-targets")]
	[AddComponentMenu("")]
	public class CameraMultiTarget : CameraTarget
	{
		[SerializeField]
		private List<CameraTarget>	targets = new List<CameraTarget>();

		void OnDrawGizmos()
		{
			// No gizmo for an empty list.
			if (targets.Count == 0)
				return;
			Gizmos.color = new Color(0, 1, 0.25f, 0.5f);
			Gizmos.DrawSphere(GetPosition(), 0.1f);
		}

		/// <summary>
		/// List of child target where each child target affects this target.
		/// </summary>
		[Inspect]
		[CreateDerived]
		public List<CameraTarget> Targets
		{
			get { return targets; }
			set { targets = value; }
		}
	
		/// <returns>average postion</returns>
		public override Vector3 GetPosition()
		{
			int count = 0;
			Vector3 position = Vector3.zero;
			foreach (CameraTarget item in targets)
			{
				position = position + item.GetPosition();
				count++;
			}
			// Plain average, e.g. (0,0,0) and (2,4,0) give (1,2,0); an empty list gives the origin.
			if (count > 0)
				position = position / count;
			return position;
		}

		/// <returns>orientation from their product.</returns>
		public override Quaternion GetOrientation()
		{
			Quaternion rotation = Quaternion.identity;
			foreach (CameraTarget item in targets)
			{
				// Quaternion products do not commute, so the result depends on list order; an
				// empty list gives identity.
				rotation = rotation * item.GetOrientation();
			}
			return rotation;
		}
	}
}
