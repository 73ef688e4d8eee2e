/*
 * After Push, the camera is pushed back along its view and pitched for time seconds. An on-screen
 * Fire button calls Push.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
	[Descriptor(
		Name = "Recoil Shaker",
		Description = "Push the camera back, in a firearm recoil fashion.")]
	[AddComponentMenu("")]
	public class CameraRecoilShaker : CameraShaker
	{
		[Inspect]
		public float positionStrength = 5.0f;
		[Inspect]
		public float rotationStrength = 25.0f;
		[Inspect]
		public float time = 5.0f;
		private bool running;
		private float timer;
		

		void OnGUI ()
		{
			if (GUI.Button(new Rect(100, 100, 100, 100), "Fire"))
			{
				Push();
			}
		}

		public void Push()
		{
			running = true;
			timer = time;
		}

		public override CameraTransform Process(CameraTransform transform)
		{
			if(!running)
				return transform;

			// The pulse rises over the first 30% of time and falls over the rest. With time 5, tt
			// goes from 0 to 1 as timer drops from 5 to 3.5, then from 1 back to 0 as timer
			// reaches 0.
			float t0 = time * 0.3f;
			float t1 = time * 0.7f;
			float tt;
			if (timer > t1)
			{
				tt = (t0 - (timer - t1)) / t0;
			}
			else
			{
				tt = (timer) / t1;
			}

			float value = -Mathf.Sin(tt * Mathf.PI * 0.5f) * Time.deltaTime; 			

			transform.position = transform.position + transform.rotation * new Vector3(0, 0, value * positionStrength);
			transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(value * rotationStrength, 0, 0));

			timer -= Time.deltaTime;
			// The effect stops once timer reaches 0. Calling Push again restarts the full pulse.
			if (timer <= 0)
				running = false;
			
			return transform;
		}
	}
}
