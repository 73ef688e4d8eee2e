/*
 * Decides, when the character touches an island's landing zone, whether it lands or hits an
 * obstacle. The collision and trigger paths both first switch off the parent island's gravity zone
 * and return if the character is already on that island. A collision lands only when the contact
 * normal points exactly against this object's up; a trigger lands when the character is at or
 * above this object's local origin.
 */
using UnityEngine;

public class LandingZone : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (MainCharacter.Instance.EndingLevel())
        {
            return;
        }

        Island parentIsland = transform.parent.GetComponent<Island>();
        // The gravity zone is switched off for any collider, before the layer check.
        parentIsland.gravityZone.Activate(false);

        if (MainCharacter.Instance.CurrentIsland == parentIsland)
        {
            return;
        }

        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            // CeilToInt rounds 179.2 up to 180, so near-opposite normals count as landing; a side
            // hit at 90 degrees calls HitObstacle with the normal reversed.
            if (Mathf.CeilToInt(Vector2.Angle(coll.contacts[0].normal, transform.up)) == 180)
            {
                MainCharacter.Instance.LandOnIsland(parentIsland);
            }
            else
            {
                MainCharacter.Instance.HitObstacle(this.transform, coll.contacts[0].point, -coll.contacts[0].normal);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (MainCharacter.Instance.EndingLevel())
        {
            return;
        }

        Island parentIsland = transform.parent.GetComponent<Island>();
        parentIsland.gravityZone.Activate(false);

        if (MainCharacter.Instance.CurrentIsland == parentIsland)
        {
            return;
        }

        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            // A local y of zero or more means the character is on the up side of this zone.
            if (transform.InverseTransformPoint(MainCharacter.Instance.transform.position).y >= 0)
            {
                MainCharacter.Instance.LandOnIsland(parentIsland);
            }
        }
    }
}
