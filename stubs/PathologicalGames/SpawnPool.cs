// Stand-in for the PoolManager package (SpawnPool): makes instances of its prefabs, keeps despawned ones inactive and reuses them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>The name the pool is found by in PoolManager.Pools; empty takes the GameObject's name.</summary>
		public string poolName = "";

		/// <summary>The prefabs this pool makes, as set in the inspector; each is found by its name.</summary>
		public List<Transform> prefabList = new List<Transform>();

		readonly Dictionary<string, Transform> prefabsByName = new Dictionary<string, Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		/// <summary>The prefabs of the pool by name.</summary>
		public Dictionary<string, Transform> prefabs { get { return prefabsByName; } }

		/// <summary>The Transform that despawned instances are kept under.</summary>
		public Transform group { get { return transform; } }

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
			foreach (Transform prefab in prefabList)
			{
				if (prefab != null) prefabsByName[prefab.name] = prefab;
			}
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this)) PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(string prefabName) { return Spawn(FindPrefab(prefabName)); }

		public Transform Spawn(string prefabName, Transform parent) { return Spawn(FindPrefab(prefabName), parent); }

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(FindPrefab(prefabName), pos, rot); }

		public Transform Spawn(Transform prefab) { return Spawn(prefab, (Transform)null); }

		public Transform Spawn(Transform prefab, Transform parent)
		{
			Transform instance = Take(prefab, parent);
			return instance == null ? null : Show(instance);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform instance = Take(prefab, null);
			if (instance == null) return null;
			instance.position = pos;
			instance.rotation = rot;
			return Show(instance);
		}

		/// <summary>Hides the instance and keeps it in the pool for a later Spawn.</summary>
		public void Despawn(Transform instance)
		{
			if (instance == null || !IsSpawned(instance))
			{
				Debug.LogWarning(poolName + " SpawnPool: " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
				return;
			}
			spawned.RemoveAll(t => ReferenceEquals(t, instance));
			instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.SetParent(group, false);
			despawned.Add(instance);
		}

		public void DespawnAll()
		{
			spawned.RemoveAll(t => t == null);
			foreach (Transform instance in spawned.ToArray()) Despawn(instance);
		}

		public bool IsSpawned(Transform instance) { return instance != null && spawned.Exists(t => ReferenceEquals(t, instance)); }

		Transform FindPrefab(string prefabName)
		{
			Transform prefab;
			if (prefabName != null && prefabsByName.TryGetValue(prefabName, out prefab)) return prefab;
			Debug.LogError(poolName + " SpawnPool: no prefab named '" + prefabName + "'");
			return null;
		}

		/// <summary>Takes a despawned instance of the prefab, or makes a new one, placed as the prefab under the parent (the group when none).</summary>
		Transform Take(Transform prefab, Transform parent)
		{
			if (prefab == null) return null;
			if (!prefabsByName.ContainsKey(prefab.name)) prefabsByName[prefab.name] = prefab;
			despawned.RemoveAll(t => t == null);
			Transform instance = despawned.Find(t => ReferenceEquals(prefabOf[t], prefab));
			if (instance != null)
			{
				despawned.Remove(instance);
			}
			else
			{
				instance = (Transform)Instantiate(prefab);
				prefabOf[instance] = prefab;
			}
			instance.SetParent(parent != null ? parent : group, false);
			instance.localPosition = prefab.localPosition;
			instance.localRotation = prefab.localRotation;
			instance.localScale = prefab.localScale;
			return instance;
		}

		Transform Show(Transform instance)
		{
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}
	}
}
