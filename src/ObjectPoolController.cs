using UnityEngine;
using PathologicalGames;

/// <summary>
/// Owns the shared spawn pool that ObjectPoolSingleton spawns from (the _Bullet pool) and is the
/// parent that despawned objects wait under. The pool is made before a battle loads and survives
/// the scene change; DestoryAllSpawnPool removes it with everything it holds.
/// </summary>
public class ObjectPoolController : MonoBehaviour
{
	public static ObjectPoolController instance;

	private static SpawnPool spawnPool;

	void Awake()
	{
		instance = this;
	}

	public void CreatePools_Career()
	{
		CreateSpawnPool();
	}

	/// <summary>
	/// Makes the pool ready for the three weapons taken into battle; their bullets are pooled as
	/// they are fired.
	/// </summary>
	public void ObjectPoolPreload(int[] takingWeaponIndex, int[] takingWeaponLevel)
	{
		CreateSpawnPool();
	}

	public void DestoryAllSpawnPool()
	{
		if (spawnPool)
		{
			Destroy(spawnPool.gameObject);
		}
		foreach (Transform parked in transform)
		{
			Destroy(parked.gameObject);
		}
	}

	void CreateSpawnPool()
	{
		if (!spawnPool)
		{
			spawnPool = PoolManager.Pools.Create(PoolType._Bullet.ToString());
			DontDestroyOnLoad(spawnPool.gameObject);
		}
	}
}
