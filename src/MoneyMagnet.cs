/*
 * Trigger handler that calls ActivateMagnet on any Money collider entering this object's 2D
 * trigger.
 */
using UnityEngine;
#pragma warning disable 0649

public class MoneyMagnet : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        Money money = coll.GetComponent<Money>();
        if ( money != null )
        {
            money.ActivateMagnet();
        }
    }
}
