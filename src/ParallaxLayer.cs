/*
 * Shifts x by minus delta times parallaxFactor, so a factor of 1 keeps pace with the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxLayer : MonoBehaviour
{	
	public float parallaxFactor;

	public void Move(float delta) {
		Vector3 newPos = transform.localPosition;
		newPos.x -= delta * parallaxFactor;

		transform.localPosition = newPos;
	}
}
