using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
		Name = "Frame Positioner",
		Description = "The camera moves out to frame all targets.")]
	[AddComponentMenu("")]
	public class CameraFramePositioner : CameraPositioner
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget[] frameTargets;
		[Inspect]
		[CreateDerived]
		public CameraTarget direction;
		[Inspect]
		public float offset = 5.0f;

		/// <summary>
		/// Returns the transform unchanged without frame targets or a direction; otherwise moves
		/// the camera back along the direction's forward axis until the projected targets fit.
		/// </summary>
		public override CameraTransform Process(CameraTransform transform)
		{
			//sanity check
			if (frameTargets == null || frameTargets.Length == 0 || direction == null)
				return transform;

			//Compute average position
			Vector3 center = Vector3.zero;
			for(int i = 0; i < frameTargets.Length; ++i)
				center += frameTargets[i].GetPosition();
			// The empty array is rejected above, so the divisor is at least one.
			center /= frameTargets.Length;

			//Set up the plane

			Quaternion orientationLocalToWorld = direction.GetOrientation();
			Quaternion orientationWorldToLocal = Quaternion.Inverse(orientationLocalToWorld);

			Vector3 n = orientationLocalToWorld * Vector3.forward;
			Vector3 a = Vector3.Cross(Vector3.up, n);
			// a and b are both perpendicular to n, so with center they fix the projection plane
			// facing along n.
			Vector3 b = Vector3.Cross(a, n);

			// Bounds start at opposite extremes so the first projected point sets all four.
			float xmin = float.MaxValue;
			float xmax = float.MinValue;
			float ymin = float.MaxValue;
			float ymax = float.MinValue;
			for(int i = 0; i < frameTargets.Length; ++i)
			{
				//Project
				Vector3 pos = orientationWorldToLocal * Math3D.PointPlaneProjection(center, (center + a), (center + b), frameTargets[i].GetPosition());
				if (xmin > pos.x)
					xmin = pos.x;
				if (xmax < pos.x)
					xmax = pos.x;
				if (ymin > pos.y)
					ymin = pos.y;
				if (ymax < pos.y)
					ymax = pos.y;
			}

			// Only the horizontal extent drives the distance; the larger side from the origin
			// wins, e.g. xmin -3 and xmax 2 give 3.
			float max;
			if (Mathf.Abs(xmin) > Mathf.Abs(xmax))
				max = Mathf.Abs(xmin);
			else
				max = Mathf.Abs(xmax);

			// The look-at point keeps the depth of the targets' plane along n.
			Vector3 lookAt = orientationLocalToWorld * new Vector3((xmin + xmax) * 0.5f, (ymin + ymax) * 0.5f, (orientationWorldToLocal * center).z);
			// The final distance is the framing distance, over the tangent of half the field of view,
			// plus offset along -n.
			transform.position = lookAt - n * (((max / Mathf.Tan(transform.fieldOfView * 0.5f * Mathf.Deg2Rad))) + offset);

			return transform;
		}

	}
}
