/*
 * Moves and rotates a target over motionTime seconds, adding each frame the share of translation
 * and rotation that the frame's deltaTime covers. Play returns false while moving and true on the
 * frame the time runs out or when there is no target; Enable restarts the timer.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "Mover")]
	[AdvancedInspector]
	public class MoverAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		LogicReference target;
		
		[Inspect]
		[SerializeField]
		Vector3 translation;
		
		[SerializeField]
		[Inspect]
		Vector3 rotation;
		
		[SerializeField]
		[Inspect]
		float motionTime;
		
		float timer;
		
		public override void Enable ()
		{
			timer = 0;
		}
		
		public override bool Play ()
		{
			GameObject gameObject = target;

			if (gameObject == null) return true;
		
			timer += Time.deltaTime;
			
			// With motionTime 1 and frames of 0.4 s the shares are 0.4, 0.4, then 0.2 on the third
			// frame, adding up to the full translation.
			if (timer >= motionTime) {

				// The last frame moves only by the time that was left of motionTime; a motionTime of
				// zero moves the whole way at once.
				float left = motionTime > 0 ? (motionTime - timer + Time.deltaTime) / motionTime : 1;

				if (translation != Vector3.zero) {
					gameObject.transform.position += 
						translation * left;
				}
	
				if (rotation != Vector3.zero) {
					gameObject.transform.eulerAngles += 
						rotation * left;
				}

				return true;
			}
			else {
				
				if (translation != Vector3.zero) {
					gameObject.transform.position += 
						translation / motionTime * Time.deltaTime;
				}

				if (rotation != Vector3.zero) {
					gameObject.transform.eulerAngles += 
						rotation / motionTime * Time.deltaTime;
				}
			}

			return false;
		}
		
	}
}
