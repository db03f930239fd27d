/*
 * Carries per-shot configuration and has no methods: flags for rigidbody, parabolic and
 * weapon-parented projectiles, ignoring walls, delayed fire with its time and effect, aiming and
 * trajectory effects, bullet lifetime, target and ignore tags and destroy-on-hit switches. Nothing
 * in this class reads these fields itself.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//射击的时候生成 附着在射击生成的bullet上的脚本
public class WeaponBase : MonoBehaviour
{
    [SerializeField]
    [Header("-------------- 是否 刚体子弹")]
    public bool RigidbodyProjectile;

	[SerializeField]
	[Header("-------------- 是否 抛物线")]
	public bool Parabola;

    [SerializeField]
    [Header("-------------- 是否子弹跟着枪")]
    public bool WeaponParent;


    [HideInInspector]
    public GameObject Target;


    public GameObject Owner;


    [SerializeField]
    [Header("-------------- 是否 忽略墙体")]
    public bool IgnoreWallFire;


    [SerializeField]
    [Header("-------------- 扭矩速度，暂时无用")]
    public Vector3 TorqueSpeedAxis;
    [SerializeField]
    [Header("-------------- 扭矩物体，暂时无用")]
    public GameObject TorqueObject;


    [SerializeField]
    [Header("-------------- 是否 延时射击")]
    public bool DelayFire;
    [SerializeField]
    [Header("-------------- 延时射击时间")]
    public float DelayTime = 0.1f;
    [SerializeField]
    [Header("-------------- 延时射击特效")]
    public GameObject DelayFX;


    [SerializeField]
    [Header("-------------- 瞄准时的特效")]
    public GameObject AnimingFX;
    [SerializeField]
    [Header("-------------- 子弹轨迹特效")]
    public GameObject TrajectoryFX;


    [SerializeField]
    [Header("-------------- 子弹生命时间")]
    public float BulletLifetime;


    /// <summary>
    /// Reference to the BulletBaseManager on the same bullet; this class never assigns it.
    /// </summary>
    public BulletBaseManager basemanager;

    /// <summary>
    /// Same default tag lists as DamageBase: Enemy is targeted and Friend is ignored.
    /// </summary>
    public string[] TargetTag = new string[] { "Enemy" };
    public string[] IgnoreTag = new string[] { "Friend" };
    #region Collider Properties

    /// <summary>
    /// All four destroy switches default to true, matching the defaults in DamageBase.
    /// </summary>
    [SerializeField]
    [Header("-------------- 是否 碰到任何物体就销毁")]
    public bool DestoryOnHit = true;

    [SerializeField]
    [Header("-------------- 是否 碰到墙体就销毁，只有DestoryOnHit为false，这个才会起作用")]
    public bool DestoryOnHitWall = true;

    [SerializeField]
    [Header("--------------（好像没什么意义！！） 是否 碰到子弹就销毁，只有DestoryOnHit为false，这个才会起作用 ")]
    public bool DestoryOnHitBullet = true;

    [SerializeField]
    [Header("-------------- 是否 碰到角色就销毁，只有DestoryOnHit为false，这个才会起作用")]
    public bool DestoryOnHitCharacter = true;

    #endregion

}
