/*
 * Tracks hit points for a destructible object and turns it into an explosion when they run out.
 * Damage arrives through ApplyDamage, called by Damage bullets or by this object's own handlers
 * when the other object carries ScenePropDamage; each call plays a random hit sound, subtracts HP
 * and records the killer. Update detects HP at or below zero once and calls Dead, which in
 * networked play hands the death to PUNMachanismControl on the parent and otherwise runs
 * DeadLocally. DeadLocally spawns effects and an ExtraPrefab bullet credited to the killer, shakes
 * the camera, calls AfterDead and returns the object to the item pool.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 牛魔头，狼人，新的血量检测
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int HP = 100;                            // 血量
    [SerializeField]
    [Header("----------------爆炸声音-----------------")]
    public AudioClip[] HitSound;                    // 爆炸声音
    [SerializeField]
    [Header("----------------爆炸特效-----------------")]
    public GameObject Effect;                       // 爆炸特效
    [SerializeField]
    [Header("----------------爆炸碰撞-----------------")]
    public GameObject ExtraPrefab;                  // 爆炸碰撞

    [SerializeField]
    [Header("-------------- 摄像机震动动画名，空则不播放动画")]
    public string camShakeAnimName;
    [SerializeField]
    [Header("-------------- 摄像机震动动画时间")]
    public float camShakeAnimTime = 1f;

    /// <summary>
    /// When set, the parent object is despawned into the grandparent; otherwise this object is
    /// despawned into its parent.
    /// </summary>
    public bool destroyParent;                      // 破坏父类，下载机械臂拆分使用
    /// <summary>
    /// Ensures Dead runs only once; nothing in this class resets it.
    /// </summary>
    public bool b_dead;                             // 死亡状态
    /// <summary>
    /// Sent with the networked death message to identify which object died.
    /// </summary>
    public int objIndex;                            // 物件的索引ID

    /// <summary>
    /// Overwritten on every hit, null included, so the last hit decides who is credited.
    /// </summary>
    public BaseRootManager Killer = null;

    void Update()
    {
        // Death is checked here rather than in ApplyDamage, so several hits in one frame can push
        // HP below zero before Dead runs.
        if (HP <= 0 && !b_dead)
        {
            b_dead = true;
            Dead();
        }
    }

    public virtual void ApplyDamage(int damage, BaseRootManager killer = null)
    {
        // Hits are ignored only once HP is negative; at exactly 0 another hit still plays a sound
        // and replaces Killer.
        if (HP < 0)
        {
            return;        
        }

        // An empty HitSound array plays nothing; the integer Random.Range excludes its upper
        // bound, so every index is valid.
        if (HitSound.Length > 0)
            AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);

        HP -= damage;
        Killer = killer;
    }

    private void Dead()
    {
        if (GamePlaySingleton.b_ConnectNetwork)
        {
            // No local effects run on this path; with no PUNMachanismControl on the parent, this
            // method does nothing further.
            if (transform.parent && transform.parent.GetComponent<PUNMachanismControl>())
            {
                transform.parent.GetComponent<PUNMachanismControl>().TransmitSyncQiYouTongDead(objIndex, Killer ? (int)Killer.playerFightStatus.playerstatus.Obm_ownerId : -1);
            }
        }
        else
        {
            if (Killer && Killer)
            {
                // The killer's owner id is passed on so the spawned ExtraPrefab can be credited to
                // that player.
                DeadLocally((int)Killer.playerFightStatus.playerstatus.Obm_ownerId);
            }
            else
            {
                DeadLocally();
            }
        }
    }

    public void DeadLocally(int ownerid = -1)
    {
        if (Effect)
        {
            GameObject particle = ObjectPoolSingleton.Instantiate(PoolType._VFX, Effect, transform.position, transform.rotation, null);
            ObjectPoolSingleton.DespawnObject(PoolType._VFX, particle, 3.0f);
        }

        if (ExtraPrefab)
        {
            // ExtraPrefab comes from the VFX pool and is reset as a bullet, so its Damage starts
            // its lifetime and hit handling.
            GameObject particle = ObjectPoolSingleton.Instantiate(PoolType._VFX, ExtraPrefab, transform.position, transform.rotation, null);
            if (particle.GetComponent<BulletBaseManager>())
            {
                particle.GetComponent<BulletBaseManager>().ResetBullet();
            }

            // With -1 the spawned object's owner fields stay as the pool left them. Otherwise both
            // lists are searched, so a match in m_baseRoots overwrites an Owner already set from
            // allPlayerList.
            if (ownerid != -1)
            {
                GamePlayManager gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
                //设置归属者
                if (gameplaymanager.allPlayerList != null)
                {
                    for (int i = 0; i < gameplaymanager.allPlayerList.Length; i++)
                    {
                        if (gameplaymanager.allPlayerList[i] != null)
                        {
                            if (gameplaymanager.allPlayerList[i].playerstatus.Obm_ownerId == ownerid)
                            {
                                BulletBaseManager bulletbase = particle.GetComponent<BulletBaseManager>();
                                if (bulletbase)
                                {
                                    bulletbase.Owner = gameplaymanager.allPlayerList[i].gameObject;
                                    bulletbase.ownerActor = gameplaymanager.allPlayerList[i].GetComponent<Actor>();
                                    bulletbase.damageType = BulletDamageType.Machine;
                                }
                                break;
                            }
                        }
                    }
                }
                if (gameplaymanager.m_baseRoots != null)
                {
                    for (int i = 0; i < gameplaymanager.m_baseRoots.Count; i++)
                    {
                        if (gameplaymanager.m_baseRoots[i] != null)
                        {
                            if (gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.Obm_ownerId == ownerid)
                            { 
                                BulletBaseManager bulletbase = particle.GetComponent<BulletBaseManager>();
                                if (bulletbase)
                                {
                                    bulletbase.Owner = gameplaymanager.m_baseRoots[i].gameObject;
                                    bulletbase.ownerRootManager = gameplaymanager.m_baseRoots[i];
                                    bulletbase.damageType = BulletDamageType.Machine;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(camShakeAnimName) && FindObjectOfType(typeof(CameraHandler_Main)))
        {
            CameraHandler_Main cameramain = (CameraHandler_Main)FindObjectOfType(typeof(CameraHandler_Main));
            cameramain.PlayShakeCam(camShakeAnimName, camShakeAnimTime);
        }

        // Runs before despawning, so overrides still see the object in place.
        AfterDead();

        // The object is returned to the pool only when the needed parent exists; a root object
        // stays in the scene.
        if (destroyParent)
        {
            if (transform.parent.parent != null)
                ObjectPoolSingleton.DespawnObject(PoolType._Item, transform.parent.gameObject, 0, transform.parent.parent);
        }
        else
        {
            if (transform.parent != null)
            {
                ObjectPoolSingleton.DespawnObject(PoolType._Item, gameObject, 0, transform.parent);
            }
        }
    }

    public virtual void AfterDead()
    {
    }

    /// <summary>
    /// 受到伤害，场景破坏物会扣血
    /// </summary>
    /// <param name="other"></param>
    private void OnCollisionEnter(Collision other)
    {
        // The damage is the bullet's Damage truncated to int, and the killer is the bullet's owner
        // root.
        if (other.transform.GetComponent<ScenePropDamage>())
        {
            BulletBaseManager bulletBaseManager = other.transform.GetComponent<BulletBaseManager>();
            ApplyDamage((int)bulletBaseManager.damageBase.Damage, bulletBaseManager.ownerRootManager);
        }
    }

    /// <summary>
    /// 受到伤害，场景破坏物会扣血
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.GetComponent<ScenePropDamage>())
        {
            BulletBaseManager bulletBaseManager = other.transform.GetComponent<BulletBaseManager>();
            ApplyDamage((int)bulletBaseManager.damageBase.Damage, bulletBaseManager.ownerRootManager);
        }
    }
}
