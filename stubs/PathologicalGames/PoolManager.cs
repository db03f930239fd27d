// Stand-in for PathologicalGames PoolManager (not served on NuGet): PoolManager.Pools finds a
// SpawnPool by name (an unknown name throws KeyNotFoundException, as the kit's dictionary does);
// Create makes a pool on a new GameObject.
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
		private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(poolName, out pool) || !pool)
					throw new KeyNotFoundException("A SpawnPool with the name '" + poolName + "' not found.");
				return pool;
			}
		}

		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			Add(pool);
			return pool;
		}

		internal void Add(SpawnPool pool)
		{
			pools[pool.poolName] = pool;
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool current;
			if (pools.TryGetValue(pool.poolName, out current) && current == pool)
				pools.Remove(pool.poolName);
		}
	}
}
