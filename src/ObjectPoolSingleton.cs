/*
 * Spawns and despawns objects through static wrappers around the PathologicalGames PoolManager,
 * falling back to plain Unity instantiation or destruction whenever the pool lookup or pool call
 * throws. Despawning destroys objects outright when GamePlaySingleton.b_enableSpawnPool is off.
 */
using UnityEngine;
using PathologicalGames;

public class ObjectPoolSingleton
{
    public ObjectPoolSingleton()
    {
    }

	public static GameObject Instantiate( PoolType poolname , GameObject prefab)
    {
        poolname = PoolType._Bullet;
        GameObject obj = null;
        // Any exception from the pool lookup or Spawn, such as a missing pool name, is swallowed
        // and a plain prefab copy is made instead.
        try
        {
            var sp = PoolManager.Pools[poolname.ToString()];
            obj = sp.Spawn(prefab.transform).gameObject;
        }
        catch
        {
            obj = GameObject.Instantiate(prefab) as GameObject;
        }
        
        return obj;
    }

    public static GameObject Instantiate(PoolType poolname, GameObject prefab ,Vector3 pos , Quaternion rot, Transform parent = null)
    {
        poolname = PoolType._Bullet;
        GameObject obj = null;
        try
        {
            var sp = PoolManager.Pools[poolname.ToString()];
            obj = sp.Spawn(prefab.transform, pos, rot, parent).gameObject;
        }
        catch
        {
            obj = GameObject.Instantiate(prefab, pos, rot) as GameObject;
            // This Instantiate overload takes no parent, so the parent is set afterwards; a null
            // parent leaves the object at scene root.
            obj.transform.parent = parent;
        }

        return obj;
    }
    
    public static void DespawnObject(PoolType poolname, GameObject obj)
    {
        if (!GamePlaySingleton.b_enableSpawnPool)
        {
            GameObject.Destroy(obj);
            return;
        }

        poolname = PoolType._Bullet;
        try
        {
            var sp = PoolManager.Pools[poolname.ToString()];
            // Despawned objects are moved under the ObjectPoolController instance's transform.
            sp.Despawn(obj.transform, ObjectPoolController.instance.transform);

        }
        catch
        {
            GameObject.Destroy(obj);
        }
    }

    public static void DespawnObject(PoolType poolname, GameObject obj , float time , Transform parent = null)
    {
        if (!GamePlaySingleton.b_enableSpawnPool)
        {
            GameObject.Destroy(obj, time);
            return;
        }

        poolname = PoolType._Bullet;
        try
        {
            var sp = PoolManager.Pools[poolname.ToString()];
            // The delay goes to the pool, matching the timed Destroy used otherwise.
            sp.Despawn(obj.transform, time , parent);

        }
        catch
        {
            GameObject.Destroy(obj, time);
        }        
    }

}
