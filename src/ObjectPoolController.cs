using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab instances, one pool per prefab carrying a PoolableObject, so instances can be
/// made ahead of time and reused.
/// </summary>
public static class ObjectPoolController
{
    private static Dictionary<GameObject, ObjectPool> pools = new Dictionary<GameObject, ObjectPool>();

    /// <summary>
    /// The instances made from one prefab.
    /// </summary>
    public class ObjectPool
    {
        private readonly GameObject prefab;
        private readonly List<PoolableObject> instances = new List<PoolableObject>();

        public ObjectPool(GameObject prefab)
        {
            this.prefab = prefab;
        }

        /// <summary>
        /// Makes one more instance, kept inactive until it is taken.
        /// </summary>
        public PoolableObject Add()
        {
            GameObject instance = Object.Instantiate(prefab);
            instance.SetActive(false);
            Object.DontDestroyOnLoad(instance);
            PoolableObject poolable = instance.GetComponent<PoolableObject>() ?? instance.AddComponent<PoolableObject>();
            instances.Add(poolable);
            return poolable;
        }

        /// <summary>
        /// Takes a free instance, or makes one when none is free, and activates it.
        /// </summary>
        public GameObject Take()
        {
            List<PoolableObject> free = GetInactiveObjects();
            PoolableObject poolable = free.Count > 0 ? free[0] : Add();
            poolable.gameObject.SetActive(true);
            return poolable.gameObject;
        }

        public List<PoolableObject> GetInactiveObjects()
        {
            instances.RemoveAll(p => p == null);
            return instances.FindAll(p => !p.gameObject.activeSelf);
        }

        /// <summary>
        /// Destroys the pooled instances and drops the pool.
        /// </summary>
        public void Dispose()
        {
            foreach (PoolableObject poolable in instances)
            {
                if (poolable != null)
                    Object.Destroy(poolable.gameObject);
            }
            instances.Clear();
            pools.Remove(prefab);
        }
    }

    /// <summary>
    /// Fills the prefab's pool across frames; run it as a coroutine.
    /// </summary>
    public static IEnumerator Preload(GameObject prefab)
    {
        PoolOf(prefab).Add();
        yield return null;
    }

    /// <summary>
    /// Gives an instance of the prefab, taken from its pool when one is free.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab)
    {
        return PoolOf(prefab).Take();
    }

    public static ObjectPool GetPool(PoolableObject prefab)
    {
        ObjectPool pool;
        return prefab != null && pools.TryGetValue(prefab.gameObject, out pool) ? pool : null;
    }

    private static ObjectPool PoolOf(GameObject prefab)
    {
        ObjectPool pool;
        if (!pools.TryGetValue(prefab, out pool) || pool == null)
        {
            pool = new ObjectPool(prefab);
            pools[prefab] = pool;
        }
        return pool;
    }
}
