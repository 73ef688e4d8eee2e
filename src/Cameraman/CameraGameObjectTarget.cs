using UnityEngine;
using Inspector;
using Logic;

namespace Cameraman
{
	///<summary>
	/// Uses a game object position and orientation as a target.
	///</summary>
	[Descriptor(
		Name = "GameObject Target")]
	[AddComponentMenu("")]
	public class CameraGameObjectTarget : CameraTarget
	{
		/// <summary>
		/// Position using global or local space.
		/// </summary>
		[Inspect]
		public Space space;
		/// <summary>
		/// The game object targetted.
		/// </summary>
		[Inspect]
		public GameObjectReference target = new GameObjectReference();
		/// <summary>
		/// Local space offset
		/// </summary>
		[Inspect]
		public Vector3 offset = Vector3.zero;

		void OnDrawGizmos()
		{
			if (target == null)
				return;
			Gizmos.color = new Color(0, 1, 0, 0.5f);
			Gizmos.DrawSphere(GetPosition(), 0.1f);
		}

		/// <summary>
		/// Gets the position of the targetted game object + offset.
		/// </summary>
		/// <returns>The position sum</returns>
		public override Vector3 GetPosition()
		{
			GameObject gO = (GameObject)target;
			// If the reference yields no object, the origin is reported.
			if (gO == null)
				return Vector3.zero;
			// World adds offset as-is; Self rotates it by GetOrientation, which already includes
			// Euler(offset), so offset serves as both a position and a rotation.
			if (space == Space.World)
				return gO.transform.position + offset;
			else
				return GetOrientation() * offset + gO.transform.position;
		}

		/// <summary>
		/// Gets the orientation of the targetted game object + offset
		/// </summary>
		/// <returns>The orientation sum</returns>
		public override Quaternion GetOrientation()
		{
			GameObject gO = (GameObject)target;
			if (gO == null)
				return Quaternion.identity;
			// offset read as Euler degrees, applied on the left of the object's rotation, so in
			// world axes.
			return Quaternion.Euler(offset) * gO.transform.rotation;
		}
	}
}
