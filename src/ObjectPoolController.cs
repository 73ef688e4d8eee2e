using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab instances, one pool per prefab carrying a PoolableObject, so instances can be
/// made ahead of time and reused.
/// </summary>
public static class ObjectPoolController
{
    /// <summary>
    /// The instances made from one prefab.
    /// </summary>
    public class ObjectPool
    {
        public List<PoolableObject> GetInactiveObjects()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Destroys the pooled instances and drops the pool.
        /// </summary>
        public void Dispose()
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Fills the prefab's pool across frames; run it as a coroutine.
    /// </summary>
    public static IEnumerator Preload(GameObject prefab)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Gives an instance of the prefab, taken from its pool when one is free.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab)
    {
        throw new System.NotImplementedException();
    }

    public static ObjectPool GetPool(PoolableObject prefab)
    {
        throw new System.NotImplementedException();
    }
}
