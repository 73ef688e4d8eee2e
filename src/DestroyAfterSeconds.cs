/*
 * Once DestroyAfter is called, drifts the object along a direction. After the given delay, it
 * destroys the object on the first frame its sprite bounds fall outside the main camera's view.
 */
using System.Collections;

using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{
   SpriteRenderer spriteRenderer;
   
   bool visible = false;

   bool isFront = false;
   Vector3 direction;

   bool ativated = false;
   bool shouldDestroy = false;

   void Update()
   {
      if (ativated)
      {
         // Translate defaults to local space, so the object moves a quarter of dir's length per
         // second.
         transform.Translate(direction*Time.deltaTime*0.25f);
         if (shouldDestroy)
         {
            visible = GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), spriteRenderer.bounds);
            if (!visible)
            {
               Destroy(gameObject);
            }
         }
      }
   }
   public void DestroyAfter(float seconds,bool front, Vector3 dir)
   {
      isFront = front;
      direction = dir;
      // Update reads this renderer for the visibility test, so it must be fetched before the
      // destroy check can run.
      spriteRenderer = GetComponent<SpriteRenderer>();
      StartCoroutine(DestroyAsync(seconds));
      ativated = true;

   }

   IEnumerator DestroyAsync(float seconds)
   {
      
      yield return new WaitForSeconds(seconds);
      shouldDestroy = true;
   }
}
