// Stand-in for the object-pool plug-in (PathologicalGames): named spawn pools that reuse despawned instances.
using System.Collections.Generic;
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
            get { return pools[poolName]; }
        }

        // A later pool of the same name replaces the earlier one.
        public void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        // The prefab of every spawned instance, shared so any pool can take back an instance of that prefab.
        static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = name;
            }
            PoolManager.Pools.Add(this);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, transform.position, transform.rotation, transform);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab.transform, transform.position, transform.rotation, transform);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab, position, rotation, transform);
        }

        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab.transform, position, rotation, transform);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform instance = despawned.Find(t => t != null && !t.gameObject.activeSelf && prefabOf.TryGetValue(t, out Transform p) && p == prefab);
            if (instance != null)
            {
                despawned.Remove(instance);
            }
            else
            {
                instance = Instantiate(prefab, position, rotation);
                prefabOf[instance] = prefab;
            }
            instance.SetParent(parent);
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            despawned.Add(instance);
        }
    }
}
