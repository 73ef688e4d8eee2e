/*
 * Each frame, keeps this RectTransform over a target. By default the target is the main character,
 * projected through the main camera into canvas coordinates. After SetFocusPoint2D, it follows
 * another RectTransform's anchored position instead. The serialized offset is added in both modes.
 */
using UnityEngine;

using UI;

using Social;

public class StayOnObject : MonoBehaviour
{
   Transform focusPoint;
   RectTransform focusPoint2D;
   Camera cameraUI;
   [SerializeField]
   Vector2 offset = Vector2.zero;
   RectTransform canvasRect;
   RectTransform tutoRect;
   bool is3D = true;
   // Use this for initialization
   void Start()
   {
      canvasRect = UIManager.Canvas.transform as RectTransform;
      tutoRect = GetComponent<RectTransform>();

      if (MainCharacter.Instance != null)
      {
         focusPoint = MainCharacter.Instance.transform;
      }

      if (CameraManager.Instance)
      {
         cameraUI = CameraManager.Instance.mainCamera;
      }
   }

   // Update is called once per frame
   void Update()
   {
      if (transform == null)
         return;
      // Runs every frame while no 3D target is set, including in 2D mode, fetching the character
      // and camera again.
      if (focusPoint == null)
         Start();
      if (is3D&&focusPoint != null)
      {
         Vector2 ViewportPosition = CameraManager.Instance.mainCamera.WorldToViewportPoint(focusPoint.position);
         // Maps the 0..1 viewport position to coordinates centred on the canvas. On an 800x600
         // canvas, viewport (0.75, 0.5) gives (200, 0).
         Vector2 NewPosition = new Vector2(((ViewportPosition.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f)), (((ViewportPosition.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f))));

         if (tutoRect != null)
            tutoRect.anchoredPosition = NewPosition + offset;
      }
      else if(tutoRect != null && focusPoint2D != null)
      {
         // Follows the target rect at the offset.
         tutoRect.anchoredPosition = focusPoint2D.anchoredPosition+offset;
      }
   }

   public void SetFocusPoint(Transform focus)
   {
      is3D = true;
      focusPoint = focus;
   }

   public void SetFocusPoint2D(RectTransform focus)
   {
      is3D = false;
      focusPoint2D = focus;
   }

   public void SetOffset(Vector2 offset)
   {
      this.offset = offset;
   }

   /// <summary>
   /// x and y set anchorMin, and z and w set anchorMax. tutoRect is only assigned in Start, so that
   /// must have run first.
   /// </summary>
   public void SetAnchors(Vector4 anchors)
   {
      tutoRect.anchorMin = new Vector2(anchors.x, anchors.y);
      tutoRect.anchorMax = new Vector2(anchors.z, anchors.w);
   }
}
