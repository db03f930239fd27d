/*
 * Hands this object back to the pool after lifetime, passing its current parent, or null when it
 * has none.
 */
using UnityEngine;

public class ScenePropComponent : MonoBehaviour {

    public PoolType type = PoolType._VFX;

    public void Initial(float lifetime)
    {
        if (transform.parent != null)
        {
             ObjectPoolSingleton.DespawnObject(type, gameObject, lifetime, transform.parent);
        }
        else
        {
            ObjectPoolSingleton.DespawnObject(type, gameObject, lifetime,null);
        }
    }

}
