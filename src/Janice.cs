using UnityEngine;

/// <summary>
/// Marks the Janice character in a spawner's content, which makes the spawner a Janice spot on the
/// map.
/// </summary>
public class Janice : MonoBehaviour
{
}
