// Pool library stand-in: SpawnPool, a pool of prefab instances parented under its object. Spawn(name) reuses a
// despawned instance of that prefab or instantiates a new one, named "<prefab>(Clone)" plus a three-digit count
// ("Brick3(Clone)001"); Despawn deactivates an instance and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		class Instances
		{
			public Transform prefab;
			public int count;
			public readonly List<Transform> all = new List<Transform>();
			public readonly List<Transform> despawned = new List<Transform>();
		}

		readonly Dictionary<string, Instances> mPrefabs = new Dictionary<string, Instances>();
		string mPoolName;

		void Awake()
		{
			mPoolName = name;
			PoolManager.Pools[mPoolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (mPoolName != null && PoolManager.Pools.TryGetValue(mPoolName, out registered) && object.ReferenceEquals(registered, this))
			{
				PoolManager.Pools.Remove(mPoolName);
			}
		}

		/// <summary>
		/// Makes the option's prefab spawnable by its name; a prefab already known is kept as it is.
		/// </summary>
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabPool == null || prefabPool.prefab == null)
			{
				Debug.LogError("SpawnPool " + name + ": a prefab pool without a prefab");
				return;
			}
			string prefabName = prefabPool.prefab.gameObject.name;
			if (!mPrefabs.ContainsKey(prefabName))
			{
				mPrefabs[prefabName] = new Instances { prefab = prefabPool.prefab };
			}
		}

		/// <summary>
		/// An active instance of the named prefab under this pool; null (with an error) for an unknown name.
		/// </summary>
		public Transform Spawn(string prefabName)
		{
			Instances pool;
			if (prefabName == null || !mPrefabs.TryGetValue(prefabName, out pool))
			{
				Debug.LogError("SpawnPool " + name + ": no prefab pool for " + prefabName);
				return null;
			}
			// Instances destroyed elsewhere (with a parent or a level) are dropped.
			pool.all.RemoveAll(t => t == null);
			pool.despawned.RemoveAll(t => t == null);

			Transform instance;
			if (pool.despawned.Count > 0)
			{
				instance = pool.despawned[pool.despawned.Count - 1];
				pool.despawned.RemoveAt(pool.despawned.Count - 1);
			}
			else
			{
				GameObject go = (GameObject)Object.Instantiate(pool.prefab.gameObject);
				pool.count++;
				go.name = prefabName + "(Clone)" + pool.count.ToString("000");
				instance = go.transform;
				pool.all.Add(instance);
			}
			instance.parent = transform;
			instance.gameObject.SetActive(true);
			return instance;
		}

		/// <summary>
		/// Deactivates an instance of this pool, moves it back under the pool and keeps it for reuse.
		/// </summary>
		public void Despawn(Transform instance)
		{
			foreach (Instances pool in mPrefabs.Values)
			{
				if (pool.all.Contains(instance))
				{
					instance.gameObject.SetActive(false);
					instance.parent = transform;
					if (!pool.despawned.Contains(instance))
					{
						pool.despawned.Add(instance);
					}
					return;
				}
			}
			Debug.LogError("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
		}
	}
}
