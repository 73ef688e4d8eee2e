/*
 * Widens the field of view when the main character nears the screen edge and narrows it again when
 * the character returns towards the centre, tweening over one second; it also calls OutOfScreenHit
 * once the living character is well outside the view. The main and foreground cameras always get
 * the same field of view. ZoomOutToNextFov applies a zoom prepared by SetNextZoomOut and, when
 * that zoom is on, stops the edge-based zooming from changing it.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    private static CameraZoom instance;
    public static CameraZoom Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(CameraZoom)) as CameraZoom;
            }
            return instance;
        }
    }

    public float dieThreshold = 0.3f;
    public float zoomThreshold = 0.2f;
    public float outOfScreenFov = 71f;

    private float zoomFrom;
    private float zoomTo;
    private float defaultZoom;
    public float zoomTime;

    private bool forceDezoom;

    private bool zoomed = false;

    private bool nextZoomOut = false;
    private float nextZoomAmount = 0f;

    void Awake()
    {
        defaultZoom = CameraManager.Instance.mainCamera.fieldOfView;
        zoomFrom = defaultZoom;
        zoomTo = defaultZoom;
        OnZoomUpdate(defaultZoom);
    }

    void Update()
    {
        // Viewport coordinates run from 0 to 1 across the visible area.
        Vector3 pos = Camera.main.WorldToViewportPoint(MainCharacter.Instance.transform.position);

        // With zoomThreshold 0.2 this zooms out when x is below 0.2 or above 0.75, or y below 0.2
        // or above 0.85.
        if (pos.x < zoomThreshold || pos.x > (1f - zoomThreshold) - 0.05f || pos.y < zoomThreshold || pos.y > (1f - zoomThreshold) + 0.05f)
        {
            bool hitOutOfScreen = false;
            if (MainCharacter.Instance.Dead == false)
            {
                // With dieThreshold 0.3 the hit fires when x is below -0.3 or above 1.25, or y
                // below -0.3 or above 1.35.
                if (pos.x < -dieThreshold || pos.x > (1f + dieThreshold) - 0.05f || pos.y < -dieThreshold || pos.y > (1f + dieThreshold) + 0.05f)
                {
                    MainCharacter.Instance.OutOfScreenHit();
                    hitOutOfScreen = true;
                }
            }
            if (!hitOutOfScreen && zoomed == false && !forceDezoom)
            {
                zoomed = true;
                zoomTime = 0;
                zoomFrom = CameraManager.Instance.mainCamera.fieldOfView;
                zoomTo = outOfScreenFov;
            }
        }
        else if (pos.x >= zoomThreshold + 0.09f && pos.x < (1f - zoomThreshold) - 0.09f - 0.05f && pos.y >= zoomThreshold + 0.09f && pos.y < (1f - zoomThreshold) - 0.09f + 0.05f && zoomed)
        {
            // The zoom-in area is smaller than the zoom-out one (x from 0.29 to 0.66 with
            // threshold 0.2), so a character near the edge doesn't flip between the two.
            if (!forceDezoom)
            {
                zoomed = false;
                zoomTime = 0;
                zoomFrom = CameraManager.Instance.mainCamera.fieldOfView;
                zoomTo = defaultZoom;
            }
        }

        float zoom = TweenFunctions.easeInOutQuad(zoomFrom, zoomTo, zoomTime);
        // zoomTime grows by real seconds and stops at 1, so each zoom change takes one second.
        zoomTime = Mathf.Clamp(zoomTime + Time.deltaTime, 0f, 1f);

        OnZoomUpdate(zoom);
    }

    public void SetNextZoomOut(bool zoomedOut, float zoomAmount)
    {
        nextZoomOut = zoomedOut;
        nextZoomAmount = zoomAmount;
    }

    public void ZoomOutToNextFov()
    {
        zoomTime = 0;
        zoomFrom = CameraManager.Instance.mainCamera.fieldOfView;
        // A zoom-out adds nextZoomAmount to the default view; otherwise the view returns to the
        // default.
        zoomTo = nextZoomOut ? defaultZoom + nextZoomAmount : defaultZoom;
        forceDezoom = nextZoomOut;
    }

    private void OnZoomUpdate(float value)
    {
        CameraManager.Instance.mainCamera.fieldOfView = value;
        CameraManager.Instance.foregroundCamera.fieldOfView = value;
    }
}
