using UnityEngine;

/// <summary>
/// One citizen picture on a yearbook page.
/// </summary>
public class CitizenYearbookEntry : MonoBehaviour
{
    public CitizenDefinition Citizen { get; set; }
}
