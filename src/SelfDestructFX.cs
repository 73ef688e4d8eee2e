using UnityEngine;

/// <summary>
/// Destroys its particle effect object once the effect has finished.
/// </summary>
public class SelfDestructFX : MonoBehaviour
{
}
