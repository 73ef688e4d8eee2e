/*
 * Base for labels that show one integer. Subclasses subscribe in Register, which runs from Awake,
 * and unsubscribe in Unregister, which runs from OnDestroy. Changes reach Display through
 * OnQuantityChanged.
 */
using UnityEngine;
using TMPro;

using Inspector;

public abstract class QuantityDisplay : MonoBehaviour
{
    [Inspect, SerializeField] protected TextMeshProUGUI quantityLabel = null;
    [SerializeField] private string prefix;

    protected string displayFormat = "#########";
    protected string nullValue = "0";

    protected void Awake()
    {
        Register();
    }

    protected void OnDestroy()
    {
        Unregister();
    }

    protected abstract void Register();
    protected abstract void Unregister();

    protected virtual void OnQuantityChanged(object sender, int value)
    {
        if (quantityLabel != null)
        {
            // Null check
            Display(value);
        }
    }
    
    protected virtual void Display(int currency)
    {
        // With only # digits the format prints an empty string for zero, so zero is written as
        // nullValue instead.
        if(currency == 0)
            quantityLabel.text = prefix + nullValue;
        else
            quantityLabel.text = prefix + currency.ToString(displayFormat);
    }
}
