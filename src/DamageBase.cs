/*
 * Holds a projectile's damage settings next to a required BulletBaseManager: hit, timeout, blood
 * and destroy effects, camera shake, lifetime, damage, explosion values and destroy-on-hit
 * switches. DoDamageCheck filters hit objects by tag, and the empty virtual ResetBullet,
 * DespawnBullet and Active hooks are left for subclasses such as RayShoot to fill in.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(BulletBaseManager))]
public class DamageBase : MonoBehaviour
{
	public string m_DamageName;

    [SerializeField]
    [Header("-------------- 子弹碰到物体即激发的特效")]
    public GameObject HitedEffect;
	
	[SerializeField]
	[Header("-------------- 子弹生命结束的特效")]
	public GameObject TimeUpEffect;

	[SerializeField]
	[Header("-------------- 达到角色掉血特效")]
	public GameObject BloodFX;
	
	[SerializeField]
	[Header("-------------- 子弹销毁时的特效")]
	public GameObject Effect;
	
	[SerializeField]
	[Header("-------------- 摄像机震动动画名，空则不播放动画")]
	public string camShakeAnimName;
	
	[SerializeField]
	[Header("-------------- 摄像机震动动画时间")]
	public float camShakeAnimTime = 1.0f;
	
	[SerializeField]
	[Header("-------------- 是否显示摄像机UI特效")]
	public bool showCameraVFX = false;

    [HideInInspector]
    public int projectileId;

   
    //-------------------------------------------------------------------
    //以下属性大部分继承自枪
    #region  Basic Properties
    [SerializeField]
    [Header("--------------  以下属性大部分继承自枪 --------------")]
    public float BulletLifetime;

    public bool HitedActive = true;

    /// <summary>
    /// Stored as an ObscuredInt; RayShoot sends this value as the argument of the ApplyDamage
    /// message.
    /// </summary>
    public ObscuredInt Damage;

    public bool Explosive = false;
    public float ExplosionRadius = 0;

    public ObscuredFloat ExplosionForce = 0f;
    public float explosionForceNew;

    public Rigidbody m_rigidbody;
    public BulletBaseManager basemanager;
    #endregion




    [SerializeField]
    [Header("-------------- 是否碰到子弹激活（狗狗技能不能碰到子弹激活）")]
    public bool ActiveOnHitBullet = true;

    #region Damage Properties

    //碰到就销毁
    [SerializeField]
    [Header("--------------  是否碰到就销毁（碰到什么销毁） --------------")]
    public bool DestoryOnHit = true;
    public bool DestoryOnHitWall = true;
    public bool DestoryOnHitBullet = true;
    public bool DestoryOnHitCharacter = true;

    //子弹的作用目标 默认为敌人 伤害的发送者遍历TargetTag数组 判断敌友
    public string[] TargetTag = new string[] { "Enemy" };
    /// <summary>
    /// Only this list is read by DoDamageCheck; TargetTag is not checked there.
    /// </summary>
    public string[] IgnoreTag = new string[] { "Friend" };

    #endregion



    /// <summary>
    /// Starts at true and turns false if any IgnoreTag entry equals the object's own tag or its
    /// root transform's tag; a null list lets everything pass. For example, a child collider tagged
    /// Untagged under a root tagged Friend is rejected.
    /// </summary>
    public bool DoDamageCheck(GameObject gob) 
	{
		bool isEnemyDetected = true;

        // In the Escape_ChickenDinner battle type the ignore list is skipped entirely, so every
        // object passes.
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner)
        {
            if (IgnoreTag != null)
            {
                for (int i = 0; i < IgnoreTag.Length; i++)
                {
                    if (IgnoreTag[i] == gob.tag || IgnoreTag[i] == gob.transform.root.tag)
                    {
                        isEnemyDetected = false;
                    }
                }
            }
        }


        return isEnemyDetected;
	}

    public virtual void ResetBullet()
	{

	}

	public virtual void DespawnBullet()
	{

	}

	public virtual void Active(bool lifetimeup = false)
	{
	}

}
