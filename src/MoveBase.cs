/*
 * Base component for projectile movement, required next to a BulletBaseManager: holds the
 * parabola's start and end points and elapsed time, plus the tracker target and speed, with empty
 * virtual ResetBullet, DespawnBullet and Active hooks that subclasses override.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(BulletBaseManager))]
public class MoveBase : MonoBehaviour 
{
	[SerializeField]
	[Header("--------------  抛物线子弹的 相关属性")]
	public float passedTime;

	public Vector3 startPoint;

	public Vector3 endPoint;

	[SerializeField]
	[Header("--------------  追踪泡泡 相关属性")]
	public Transform trackerTarget;
    //追踪子弹 飞行速度
    public ObscuredFloat trackerSpeed;

    public BulletBaseManager basemanager;

	public virtual void ResetBullet()
	{
	}

	public virtual void DespawnBullet()
    {

	}

	public virtual void Active()
	{
	}

 
}
