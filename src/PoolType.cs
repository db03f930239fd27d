/// <summary>
/// The name is the pool's name in PoolManager.Pools.
/// </summary>
public enum PoolType
{
	_VFX,
	_Item,
	_Bullet,
	_Animal
}
