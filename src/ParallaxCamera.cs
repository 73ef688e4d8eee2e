/*
 * Reports each frame's change in x to subscribers as old minus new; for example, moving from 5 to
 * 7 sends -2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxCamera : MonoBehaviour
{
    public delegate void ParallaxCameraDelegate(float deltaMovement);

    public ParallaxCameraDelegate onCameraTranslate;
    private float oldPosition;

    void Start()
    {
        oldPosition = transform.position.x;
    }

    void Update()
    {
        if (transform.position.x != oldPosition)
        {
            if (onCameraTranslate != null)
            {
                float delta = oldPosition - transform.position.x;
                onCameraTranslate(delta);
            }

            // Updated even with no subscribers, so a later subscriber gets no backlog.
            oldPosition = transform.position.x;
        }

    }
}
