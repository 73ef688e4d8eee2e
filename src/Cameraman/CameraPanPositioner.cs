/*
 * Slides the camera across a plane while the mouse is near a screen edge. The accumulated offset
 * is rotated by planarDirection's orientation and added to planarPosition's position.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
		Name = "Pan Positioner",
		Description = "A camera controlled by mouse near edges of screen.")]
	[AddComponentMenu("")]
	public class CameraPanPositioner : CameraPositioner
	{
		[Inspect]
		[CreateDerived]
		public CameraTarget planarPosition;
		[Inspect]
		[CreateDerived]
		public CameraTarget planarDirection;
		[Inspect]
		public float edgeSize = 50;
		[Inspect]
		public float speed = 1.0f;
		private Vector3 offset;

		public override CameraTransform Process(CameraTransform transform)
		{
			//sanity check
			if (planarPosition == null || planarDirection == null)
				return transform;
			
			Vector3 mouse = Input.mousePosition;
			// The push grows with depth into the edge band. With edgeSize 50, a mouse at x = 10
			// moves (50 - 10) / 50 = 0.8 of speed per second.
			if (mouse.x < edgeSize) {
				offset.x -= (edgeSize - mouse.x) / edgeSize * speed * Time.deltaTime;
			}
			if (mouse.y < edgeSize) {
				offset.y -= (edgeSize - mouse.y) / edgeSize * speed * Time.deltaTime;
			}
			float maxX = Screen.width - edgeSize;
			if (mouse.x > maxX) {
				offset.x += (mouse.x - maxX) / edgeSize * speed * Time.deltaTime;
			}
			float maxY = Screen.height - edgeSize;
			if (mouse.y > Screen.height - edgeSize) {
				offset.y += (mouse.y - maxY) / edgeSize * speed * Time.deltaTime;
			}

			transform.position = (planarDirection.GetOrientation() * offset) + planarPosition.GetPosition();
			return transform;
		}
	}
}
