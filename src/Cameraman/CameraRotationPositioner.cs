using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
		Name = "Rotation Positioner",
		Description = "Rotate around a target.")]
	[AddComponentMenu("")]
	public class CameraRotationPositioner : CameraPositioner
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		[Inspect]
		public Vector3 offset;
		[Inspect]
		public Vector3	axis;
		[Inspect]
		public float	speed;
		[Inspect]
		public Space space;
		[Inspect]
		public float startAngle;
		private float angle;

		public override void Init()
		{
			// Re-initialising restarts the orbit at startAngle.
			angle = startAngle;
		}

		public override CameraTransform Process(CameraTransform transform)
		{
			//get the target position
			if(target != null)
				transform.position = target.GetPosition();

			// Angle in degrees grows by speed per second without wrapping.
			angle += speed * Time.deltaTime;
			Quaternion rotation = Quaternion.AngleAxis(angle, axis.normalized);
			// World turns offset about a world axis; otherwise the rotation is applied inside the
			// target's own frame, or the pose's without a target. The orbit centres on the position
			// set above.
			if (space == Space.World)
				transform.position = transform.position + rotation * offset;
			else
				transform.position = transform.position + (target != null ? target.GetOrientation() : transform.rotation) * rotation * offset;

			return transform;
		}
	}
}
