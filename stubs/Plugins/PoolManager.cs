// Stand-in for PathologicalGames' PoolManager and SpawnPool: PoolManager.Pools[name] is the
// scene's SpawnPool of that name (made when the scene has none). A pool's prefabs come from the
// host's prefab table by name; Spawn reuses a despawned instance or instantiates one under the
// pool, Despawn deactivates.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
                pool = Object.FindObjectsOfType<SpawnPool>().FirstOrDefault(p => p.PoolName == poolName);
                // A name with no pool in the scene gets a new pool on a new GameObject;
                // PathologicalGames' own Pools indexer reports the missing pool instead of making
                // one.
                if (pool == null)
                {
                    pool = new GameObject(poolName).AddComponent<SpawnPool>();
                    pool.poolName = poolName;
                }
                pools[poolName] = pool;
                return pool;
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>();

        internal string PoolName
        {
            get { return string.IsNullOrEmpty(poolName) ? name : poolName; }
        }

        public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = Resources.Prefab(prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + PoolName + ": no prefab named " + prefabName);
                return null;
            }
            return Spawn(prefab.transform, position, rotation);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                despawned[prefab] = free;
            }
            free.RemoveAll(t => t == null);
            Transform instance;
            if (free.Count > 0)
            {
                instance = free[0];
                free.RemoveAt(0);
                instance.SetParent(transform, false);
                instance.position = position;
                instance.rotation = rotation;
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = Instantiate(prefab.gameObject, position, rotation, transform).transform;
                instance.gameObject.SetActive(true);
            }
            spawned[instance] = prefab;
            return instance;
        }

        public void Despawn(Transform instance)
        {
            if (instance == null) return;
            Transform prefab;
            if (spawned.TryGetValue(instance, out prefab))
            {
                spawned.Remove(instance);
                despawned[prefab].Add(instance);
            }
            // An instance this pool did not spawn is still deactivated; PathologicalGames'
            // SpawnPool logs an error and leaves it as it is.
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            if (seconds <= 0f) Despawn(instance);
            else StartCoroutine(DespawnLater(instance, seconds));
        }

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }
    }
}
