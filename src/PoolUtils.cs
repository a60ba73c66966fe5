/*
 * Wraps PoolManager so callers can spawn and despawn pooled objects by prefab name or Transform,
 * optionally getting a component of a given type from the spawned object. Every helper uses the
 * pool named by POOL_KEY unless a pool key is passed, and the despawn helpers leave inactive
 * objects alone.
 */
using PathologicalGames;
using UnityEngine;

public static class PoolUtils
{
    /// <summary>
    /// Static and writable, so changing it redirects every helper here that is not given an
    /// explicit pool key.
    /// </summary>
    public static string POOL_KEY = "Pools";

    public static T Spawn<T>(Transform transform, Vector3 position, Quaternion rotation) where T : Component
    {
        Transform obj = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
        // GetComponent returns null when the spawned object lacks T. The instance still stays
        // spawned.
        T component = obj.GetComponent<T>();
        return component;
    }
    public static T Spawn<T>(string prefapName, Vector3 position, Quaternion rotation, string poolkey = null) where T : Component
    {
        // A null key falls back to POOL_KEY.
        if (poolkey != null)
        {
            Transform obj = PoolManager.Pools[poolkey].Spawn(prefapName, position, rotation);
            T component = obj.GetComponent<T>();
            return component;
        }
        else
        {
            Transform obj = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
            T component = obj.GetComponent<T>();
            return component;
        }
    }
    public static Transform Spawn(string prefapName, Vector3 position, Quaternion rotation)
    {
        Transform obj = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
        return obj;
    }
    public static Transform Spawn(Transform transform, Vector3 position, Quaternion rotation)
    {
        Transform obj = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
        return obj;
    }
    public static void Despawn(Transform transform, bool resetParent = false)
    {
        // An inactive object is treated as already despawned, so despawning the same instance
        // twice does nothing more.
        if (transform.gameObject.activeSelf)
        {
            if (resetParent)
            {
                // Reparents the object under the pool's transform before despawning, detaching it
                // from whatever it was attached to.
                transform.parent = PoolManager.Pools[POOL_KEY].transform;
            }
            PoolManager.Pools[POOL_KEY].Despawn(transform);
        }
    }
    public static void Despawn(Transform transform, float time)
    {
        if (transform.gameObject.activeSelf)
        {
            // Only activity at call time is checked. The pool returns the object after the given
            // number of seconds.
            PoolManager.Pools[POOL_KEY].Despawn(transform, time);
        }
    }
}
