/*
 * Offsets the camera by a random point inside a sphere of radius intensity. The offset is held
 * between draws.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	[AddComponentMenu("")]
	[Descriptor(
		Name = "Random Shaker")]
	public class CameraRandomShaker : CameraShaker
	{
		[Inspect]
		[RangeValue(0f, 100f)]
		public float frequency = 0.5f;
		[Inspect]
		[RangeValue(0f, 100f)]
		public float intensity = 0.5f;
		
		private float delay;
		private Vector3 offset;
		
		public override CameraTransform Process (CameraTransform transform)
		{
			//Create Noise
			delay += Time.deltaTime;
			// A new offset is drawn once more than frequency seconds have built up, so frequency
			// acts as a period in seconds.
			if (delay > frequency)
			{
				delay = 0;
				offset = Random.insideUnitSphere * intensity;
			}

			//Apply noise
			transform.position = transform.position + offset;
			
			return transform;
		}
	}
}
