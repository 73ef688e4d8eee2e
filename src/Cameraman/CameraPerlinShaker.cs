/*
 * Adds smoothly varying noise to the camera position, expressed in the camera's own frame.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
		Name = "Perlin Shaker")]
	[AddComponentMenu("")]
	public class CameraPerlinShaker : CameraShaker
	{
		[Inspect]
		[RangeValue(0f, 100f)]
		public float frequency = 0.5f;
		[Inspect]
		[RangeValue(0f, 100f)]
		public float intensity = 0.5f;
		[Inspect]
		public Vector3 axes = Vector3.one;		

		public override CameraTransform Process(CameraTransform transform)
		{
			//Create Noise
			float time = Time.time * frequency;
			// Each axis samples Perlin noise along a different line, so the components differ.
			// Subtracting 0.5 centres them near zero before axes and intensity scale them.
			Vector3 n = new Vector3(
				(Mathf.PerlinNoise(0.0f, time) - 0.5f) * axes.x, 
				(Mathf.PerlinNoise(time, 0.0f) - 0.5f) * axes.y, 
				(Mathf.PerlinNoise(time, time) - 0.5f) * axes.z
				) * intensity;

			//Apply noise
			transform.position = transform.position + transform.rotation * n;		

			return transform;
		}
	}
}
