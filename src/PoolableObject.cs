using UnityEngine;

/// <summary>
/// Marks a prefab whose instances ObjectPoolController may pool.
/// </summary>
public class PoolableObject : MonoBehaviour
{
}
