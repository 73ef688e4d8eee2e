/*
 * Gives a point and orientation on a spline at a distance moved by the W and S keys. Both getters
 * advance the shared position by speed times deltaTime while a key is held, so each call moves it.
 * The position is then kept between 0 and the spline's total length.
 */
using UnityEngine;
using Pathing;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// <para>DEBUG VERSION, target map W and S inputs, to debug spline.
	/// If you use it in a game, add input support manually and remove keyboard check.</para>
	///</summary>
	[Descriptor(
		Name = "Spline Input Target")]
	[AddComponentMenu("")]
	public class CameraSplineInputTarget : CameraTarget
	{
		[SerializeField]
		private Spline spline;
		[SerializeField]
		private Space space;
		private float position;
		[SerializeField]
		private float speed = 1.0f;
		[SerializeField]
		private Vector3 offset = Vector3.zero;

		public override Vector3 GetPosition()
		{
			if (spline == null)
				return Vector3.zero;
			if (Input.GetKey(KeyCode.W))
			{
				position += speed*Time.deltaTime;
			}
			else if (Input.GetKey(KeyCode.S))
			{
				position -= speed * Time.deltaTime;
			}
			float lenght = spline.TotalLength;
			if (position > lenght)
				position = lenght;
			else if (position < 0)
				position = 0;
			Quaternion refOffset = Quaternion.identity;
			// In Self space, the offset is turned by a frame facing along the tangent with the
			// spline's up, so it follows the curve. In World space it is added unchanged.
			if (space == Space.Self)
				refOffset = Quaternion.LookRotation(spline.GetTangeant(position), spline.transform.up);
			return spline.GetPosition(position) + (refOffset) * offset;
		}

		public override Quaternion GetOrientation()
		{
			if (spline == null)
				return Quaternion.identity;
			if (Input.GetKey(KeyCode.W))
			{
				position += speed * Time.deltaTime;
			}
			else if (Input.GetKey(KeyCode.S))
			{
				position -= speed * Time.deltaTime;
			}
			float lenght = spline.TotalLength;
			if (position > lenght)
				position = lenght;
			else if (position < 0)
				position = 0;
			// Here offset serves as Euler angles in degrees, multiplied onto the tangent-facing
			// rotation.
			return Quaternion.Euler(offset) * Quaternion.LookRotation(spline.GetTangeant(position), spline.transform.up);
		}
	}
}
