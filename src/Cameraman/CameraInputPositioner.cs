/*
 * Orbits the camera around a target at a set distance, turned by mouse movement. Init seeds the
 * stored orientation from defaultOrientation. Each Process call then adds the mouse deltas, limits
 * the pitch, and places the camera along the target's rotation combined with the stored one.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
	Name = "Input Positioner",
	Description = "A camera controlled by inputs.")]
	[AddComponentMenu("")]
	public class CameraInputPositioner : CameraPositioner
	{
		[SerializeField]
		private float xAxisSpeed = 5.0f;
		[SerializeField]
		private float yAxisSpeed = 5.0f;
		[SerializeField]
		private float minimumAngle = -75;
		[SerializeField]
		private float maximumAngle = 75;
		[SerializeField]
		private float distance = 4;

		[Inspect]
		[CreateDerived]
		public CameraTarget target;

		[Inspect]
		public float XAxisSpeed
		{
			get { return xAxisSpeed; }
			set { xAxisSpeed = Mathf.Clamp(value, 0, float.MaxValue); }
		}

		[Inspect]
		public float YAxisSpeed
		{
			get { return yAxisSpeed; }
			set { yAxisSpeed = Mathf.Clamp(value, 0, float.MaxValue); }
		}

		[Inspect]
		public float MinimumAngle
		{
			get { return minimumAngle; }
			// The minimum cannot go below -90 or above the current maximum. The maximum cannot go
			// above 90 or below the current minimum.
			set { minimumAngle = Mathf.Clamp(value, -90, maximumAngle); }
		}

		[Inspect]
		public float MaximumAngle
		{
			get { return maximumAngle; }
			set { maximumAngle = Mathf.Clamp(value, minimumAngle, 90); }
		}

		[Inspect]
		public float Distance
		{
			get { return distance; }
			set { distance = Mathf.Clamp(value, 0, float.MaxValue); }
		}

		[Inspect]
		public Vector3 defaultOrientation = new Vector3(180, 60, 0);
				
		private Quaternion orientation = Quaternion.identity;

		public override void Init()
		{
			orientation = Quaternion.Euler(defaultOrientation);
		}

		public override CameraTransform Process(CameraTransform transform)
		{
			// Mouse Y pitches about the local X axis and Mouse X yaws about the local Y axis.
			// Multiplying on the right applies both in the orbit's own frame.
			orientation = orientation * Quaternion.Euler(Input.GetAxis("Mouse Y") * yAxisSpeed, Input.GetAxis ("Mouse X") * xAxisSpeed, 0);	
			// The pitch, read in -90..90, is kept between minimumAngle and maximumAngle.
			Vector3 euler = orientation.eulerAngles;
			euler.x = Mathf.Clamp(Mathf.DeltaAngle(0f, euler.x), minimumAngle, maximumAngle);
			orientation = Quaternion.Euler(euler);
			// With identity rotations and a distance of 4, the camera sits 4 units along +Z from
			// the target's position.
			transform.position = (target.GetOrientation() * orientation) * (Vector3.forward * distance) + target.GetPosition();
			return transform;
		}
	}
}
