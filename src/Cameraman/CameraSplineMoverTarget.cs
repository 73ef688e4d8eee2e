using UnityEngine;
using Pathing;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// This components uses a spline to give a position and orientation. It automatically increment the position value.
	///</summary>
	[Descriptor(
		Name = "Spline Mover Target")]
	[AddComponentMenu("")]
	public class CameraSplineMoverTarget : CameraTarget
	{
		[SerializeField]
		private Spline spline;
		[SerializeField]
		private float pathOffset = 0;
		[SerializeField]
		private Space space;
		/// <summary>
		/// Advances on every query, with no clamp or wrap here.
		/// </summary>
		private float position;
		[SerializeField]
		private float speed = 1.0f;
		[SerializeField]
		private Vector3 offset = Vector3.zero;

		private const float LOOKAT_OFFSET = 0.25f;

		public override Vector3 GetPosition()
		{
			if (spline == null)
				return Vector3.zero;
			// Each call moves it further, so position and orientation queries in one frame both
			// advance it.
			position += Time.deltaTime * speed;
			Quaternion refOffset = Quaternion.identity;
			if (space == Space.Self)
				refOffset = Quaternion.LookRotation(spline.GetTangeant(position + pathOffset), spline.transform.up);
			// pathOffset shifts the sampled point, its tangent and its orientation along the path.
			return spline.GetPosition(position + pathOffset) + (refOffset) * offset;
		}
	
		public override Quaternion GetOrientation()
		{
			if (spline == null)
				return Quaternion.identity;
			position += Time.deltaTime * speed;
			// offset also serves as Euler degrees on the spline orientation.
			return Quaternion.Euler(offset) * spline.GetOrientation(position + pathOffset);
		}
	}
}
