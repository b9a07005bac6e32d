/*
 * Keeps reusable warning markers per resource key. Init must run for a key before Get or Release
 * use it, since both index the pool map directly; Destroy removes every marker ever made, handed
 * out or not, and forgets all pools, so Init is needed again after it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of warning markers per resource path, copied from the prefab under the pool's parent.
/// </summary>
public static class WarnPool
{
    class Pool
    {
        public GameObject prefab;
        public Transform parent;
        public List<WarnItemMediator> free = new List<WarnItemMediator>();
        public List<WarnItemMediator> all = new List<WarnItemMediator>();
    }

    static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    /// <summary>
    /// Calling again for a known key replaces the prefab and parent and adds count more markers;
    /// earlier ones stay.
    /// </summary>
    public static void Init(string res, GameObject prefab, Transform parent, int count)
    {
        Pool pool;
        if (!pools.TryGetValue(res, out pool))
        {
            pool = new Pool();
            pools.Add(res, pool);
        }
        pool.prefab = prefab;
        pool.parent = parent;
        for (int i = 0; i < count; i++)
        {
            WarnItemMediator m = Create(pool);
            m.gameObject.SetActive(false);
            pool.free.Add(m);
        }
    }

    static WarnItemMediator Create(Pool pool)
    {
        GameObject go = GameObject.Instantiate<GameObject>(pool.prefab, pool.parent);
        WarnItemMediator m = go.GetComponent<WarnItemMediator>();
        pool.all.Add(m);
        return m;
    }

    /// <summary>
    /// Reuses the most recently released marker, which is inactive, or makes a new one that keeps
    /// the prefab's active state and is tracked for Destroy.
    /// </summary>
    public static WarnItemMediator Get(string res)
    {
        Pool pool = pools[res];
        if (pool.free.Count == 0)
        {
            return Create(pool);
        }
        WarnItemMediator m = pool.free[pool.free.Count - 1];
        pool.free.RemoveAt(pool.free.Count - 1);
        return m;
    }

    public static void Release(string res, WarnItemMediator m)
    {
        m.gameObject.SetActive(false);
        pools[res].free.Add(m);
    }

    public static void Destroy()
    {
        foreach (Pool pool in pools.Values)
        {
            foreach (WarnItemMediator m in pool.all)
            {
                GameObject.Destroy(m.gameObject);
            }
        }
        pools.Clear();
    }
}
