// Stand-in for PathologicalGames PoolManager (not served on NuGet): SpawnPool. Spawn reuses an
// inactive instance of the prefab that an earlier Despawn put away, else instantiates a new one,
// and parents it under the given transform (else the pool's); Despawn deactivates the instance
// and parents it under the given transform (else the pool's). An object that this pool did not
// spawn is destroyed instead.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
		private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		void Awake()
		{
			if (poolName.Length == 0)
				poolName = gameObject.name.Replace("Pool", "");
			PoolManager.Pools.Add(this);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform inst = null;
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
			{
				while (free.Count > 0 && !inst)
				{
					inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (!inst)
			{
				inst = (Transform)Object.Instantiate(prefab, pos, rot);
				prefabOf[inst] = prefab;
			}
			inst.SetParent(parent ? parent : transform);
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance, Transform parent)
		{
			Transform prefab;
			if (!prefabOf.TryGetValue(instance, out prefab))
			{
				Object.Destroy(instance.gameObject);
				return;
			}
			instance.gameObject.SetActive(false);
			instance.SetParent(parent ? parent : transform);
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
				despawned[prefab] = free = new List<Transform>();
			if (!free.Contains(instance))
				free.Add(instance);
		}

		public void Despawn(Transform instance, float seconds, Transform parent)
		{
			StartCoroutine(DespawnAfter(instance, seconds, parent));
		}

		private System.Collections.IEnumerator DespawnAfter(Transform instance, float seconds, Transform parent)
		{
			yield return new WaitForSeconds(seconds);
			if (instance)
				Despawn(instance, parent);
		}
	}
}
