using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// This projects a target on a plane, defined by a reference.
	/// It casts 2 rays. In case the first ray fail (parallel plane), a raycast in the opposite direction will be performed. If again, it cannot find a plane to intercept with, the default position is ignored
	///</summary>
	[Descriptor(
		Name = "Planar Target",
		Description = "Projection of a target on a place defined by another target.")]
	[AddComponentMenu("")]
	public class CameraPlanarTarget : CameraTarget
	{
		/// <summary>
		/// Target used as won position and orientation.
		/// </summary>
		[Inspect]
		[CreateDerived]
		public CameraTarget		target;
		/// <summary>
		/// Target used as reference position and orientation, to apply the plane.
		/// </summary>
		[Inspect]
		[CreateDerived]
		public CameraTarget		planeReference;
		/// <summary>
		/// Local space or global space 3d offset.
		/// </summary>
		[Inspect]
		public Space space;
		/// <summary>
		/// 3d offset to move the projection.
		/// </summary>
		[Inspect]
		public Vector3 offset = Vector3.zero;

		public override Vector3 GetPosition()
		{
			if (target == null || planeReference == null)
				return Vector3.zero;
			//Uses plane to project the result
			Vector3 direction = planeReference.GetOrientation() * Vector3.forward; //Direction is a reference direction
			// Plane normal is the reference's forward axis, passing through the reference
			// position.
			Plane plane = new Plane(direction, planeReference.GetPosition()); //Create plane from reference position and direction
			// The ray runs along the plane normal, so the hit point is the target's perpendicular
			// projection onto the plane.
			Ray ray = new Ray(target.GetPosition(), direction);
			// Plane.Raycast reports no hit for an intersection behind the ray origin, so the
			// opposite ray covers a target on the other side of the plane.
			Ray rayOpposite = new Ray(ray.origin, -ray.direction); //Ray cast opposite direction
			Vector3 newPos = Vector3.zero;
			float distance;
			//Raycast both ray to be sure to get an intersection
			if (plane.Raycast(ray, out distance))
			{
				newPos = ray.origin + ray.direction * distance;
			}
			else if (plane.Raycast(rayOpposite, out distance))
			{
				newPos = rayOpposite.origin + rayOpposite.direction * distance;
			}
			else
			{
				//shouldn't happen
				newPos = Vector3.zero;
			}
			//apply result
			if (space == Space.World)
				return newPos + offset;
			else
				return GetOrientation() * offset + newPos;
		}
		
		/// <summary>
		/// offset also serves as Euler degrees on the plane reference orientation.
		/// </summary>
		public override Quaternion GetOrientation()
		{
			return Quaternion.Euler(offset) * planeReference.GetOrientation();
		}
	}
}
