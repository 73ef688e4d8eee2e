/*
 * Moves each child that has a ParallaxLayer whenever the ParallaxCamera reports a horizontal
 * shift, in edit mode as well as play mode. With no camera assigned, it takes the one on the main
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ParallaxBackground : MonoBehaviour
{
    public ParallaxCamera parallaxCamera;
    private List<ParallaxLayer> parallaxLayers = new List<ParallaxLayer>();

    /// <summary>
    /// Subscribes once and unsubscribes when destroyed; only children with a ParallaxLayer at
    /// start are moved.
    /// </summary>
    void Start()
    {
        if (parallaxCamera == null)
        {
            parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();
        }

        if (parallaxCamera != null)
        {
            parallaxCamera.onCameraTranslate += Move;
        }

        SetLayers();
    }

    void OnDestroy()
    {
        if (parallaxCamera != null)
        {
            parallaxCamera.onCameraTranslate -= Move;
        }
    }

    private void SetLayers() {
        parallaxLayers.Clear();

		for (int i = 0; i < transform.childCount; i++) {
			ParallaxLayer layer = transform.GetChild(i).GetComponent<ParallaxLayer>();
			
			if (layer != null) {
				// Named by child index, so the numbers skip any child without a layer.
				layer.name = "Layer-" + i;
				parallaxLayers.Add(layer);
			}
		}
	}
	
	/// <summary>
	/// Forwards the camera's delta unchanged; each layer applies its own factor.
	/// </summary>
	private void Move (float delta) {
		foreach (ParallaxLayer layer in parallaxLayers) {
			layer.Move(delta);	
		}
	}

}
