/*
 * Drives a pooled bullet's hit logic. ResetBullet clears the hit flags, wakes the rigidbody and
 * sets an expiry time, and DespawnBullet puts the rigidbody to sleep. Collisions and triggers
 * arrive here directly or are forwarded from DamageCollision. Each one passes layer, tag and team
 * filters, deals direct damage through NormalDamage unless the bullet is Explosive, records what
 * kind of thing was hit, then calls basemanager.Active(). Active spawns hit or expiry effects,
 * runs ExplosionDamage for explosive bullets, shakes the owner's camera, and despawns the bullet
 * if the hit flags and DestoryOn settings call for it.
 */
using UnityEngine;
using UnityEngine.AI;

public class Damage : DamageBase
{
    /// <summary>
    /// Absolute Time.time at which the bullet expires, set in ResetBullet; e.g. a reset at 10 s
    /// with BulletLifetime 2 gives 12, and Update ends the bullet from then on.
    /// </summary>
    public float timetemp;
    /// <summary>
    /// Set by the hit handlers just before basemanager.Active() is called, and read by Active to
    /// decide whether a hit of this kind despawns the bullet.
    /// </summary>
    public bool hitwall;
    public bool hitbullet;
    public bool hitcharacter;
    /// <summary>
    /// Set by Update when the lifetime runs out; it makes Active despawn the bullet whatever the
    /// DestoryOnHit settings say.
    /// </summary>
    public bool forceDestory;
    /// <summary>
    /// When true, and the bullet is not on layer 15, each damage application also charges the
    /// owner's skill power by the integer damage amount.
    /// </summary>
    public bool b_ChargeSkill = true;

    public override void ResetBullet()
    {
        // A pooled bullet is reused, so the previous flight's hit results must be cleared or
        // Active would act on them.
        forceDestory = false;
        hitwall = false;
        hitcharacter = false;
        hitbullet = false;

        // Components are fetched lazily on first reset; the code below and DespawnBullet use
        // m_rigidbody and basemanager without null checks.
        if (!m_rigidbody)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }

        if (!basemanager)
        {
            basemanager = GetComponent<BulletBaseManager>();
        }
        // DespawnBullet sleeps the rigidbody, so a bullet taken back from the pool must be woken
        // before it can move.
        if (m_rigidbody.IsSleeping())
        {
            m_rigidbody.WakeUp();
        }
        // A BulletLifetime of 0 makes this equal to the current time, but Update ignores expiry
        // when BulletLifetime is 0, so such bullets never time out.
        timetemp = Time.time + BulletLifetime;
        // An ownerless bullet returns here, before both the camera effect and base.ResetBullet().
        if (!basemanager.Owner)
            return;

        //显示镜头特效
        if (showCameraVFX)
        {
            // The effect is shown on the UI of whichever local root owns the bullet: the main
            // player root, compared by transform, or m_baseRootManager, compared directly.
            if (GamePlaySingleton.mainplayerroot && basemanager.Owner.transform == GamePlaySingleton.mainplayerroot.transform)
            {
                GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_SpecialBullet(showCameraVFX, 1);
            }
            if (GamePlaySingleton.m_baseRootManager && basemanager.ownerRootManager == GamePlaySingleton.m_baseRootManager)
            {
                GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_SpecialBullet(showCameraVFX, 1);
            }
        }

        base.ResetBullet();
    }

    public override void DespawnBullet()
    {
        // Sleeping keeps the despawned bullet from simulating while it sits in the pool;
        // ResetBullet wakes it again.
        if (!m_rigidbody.IsSleeping())
        {
            m_rigidbody.Sleep();
        }
        base.DespawnBullet();
    }

    private void Update()
    {
        // Runs every frame once expired, so Active(true) can be requested again until the bullet
        // is despawned and disabled.
        if (Time.time >= timetemp && BulletLifetime != 0)
        {
            forceDestory = true;
            if (basemanager)
                basemanager.Active(true);
        }
    }

    //子弹消失的时候执行
    public override void Active(bool lifetimeup = false)
    {
        // lifetimeup picks the effect: a hit spawns Effect with the bullet's rotation, and an
        // expiry spawns TimeUpEffect unrotated. Each instance returns to the VFX pool after 3
        // seconds.
        if (Effect && !lifetimeup)
        {
            GameObject particle = ObjectPoolSingleton.Instantiate(PoolType._VFX, Effect, transform.position, transform.rotation, null);
            ObjectPoolSingleton.DespawnObject(PoolType._VFX, particle, 3.0f);
        }

        if (TimeUpEffect && lifetimeup)
        {
            GameObject particle = ObjectPoolSingleton.Instantiate(PoolType._VFX, TimeUpEffect, transform.position, Quaternion.identity, null);
            ObjectPoolSingleton.DespawnObject(PoolType._VFX, particle, 3.0f);
        }

        // Explosive bullets explode on both hits and expiry, because this check does not look at
        // lifetimeup.
        if (Explosive)
        {
            ExplosionDamage();
        }

        //射击摄像头震动 下落特效
        if (!string.IsNullOrEmpty(camShakeAnimName) && basemanager.ownerRootManager)
        {
            basemanager.ownerRootManager.gameplaymanager.cameramain.PlayShakeCam(camShakeAnimName, camShakeAnimTime);
        }
        // forceDestory or DestoryOnHit always despawns; otherwise only the setting that matches
        // the recorded hit does. E.g. with DestoryOnHit false and only DestoryOnHitWall true, a
        // layer 9 hit sets hitwall and despawns, while a layer 18 hit leaves the bullet alive.
        if (forceDestory || DestoryOnHit || (!DestoryOnHit && DestoryOnHitWall && hitwall) || (!DestoryOnHit && DestoryOnHitBullet && hitbullet) || (!DestoryOnHit && DestoryOnHitCharacter && hitcharacter))
        {
            // Blood is spawned only when a character hit caused the despawn, never on expiry, and
            // is pinned to a height of 0.2 under the bullet.
            if (BloodFX && !lifetimeup && DestoryOnHitCharacter && hitcharacter)
            {
                Vector3 vjPos = new Vector3(transform.position.x, 0.2f, transform.position.z);
                GameObject blood = ObjectPoolSingleton.Instantiate(PoolType._VFX, BloodFX, vjPos, transform.rotation, null);
                ObjectPoolSingleton.DespawnObject(PoolType._VFX, blood, 3.0f);
            }
            basemanager.DespawnBullet();
        }


    }

    /// <summary>
    /// 爆炸伤害
    /// </summary>
    private void ExplosionDamage()
    {
        if (basemanager.ownerRootManager)
        {
            //职业
            basemanager.ownerRootManager.animatorController.playGetDamageAnim();
        }

        //联网
        if (GamePlaySingleton.b_ConnectNetwork && basemanager.ownerRootManager && basemanager.ownerRootManager.playerType == PlayerType.Role &&
            !basemanager.ownerRootManager.b_IamAI && GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager != basemanager.ownerRootManager)
        {
            // In networked play, explosions from a human Role owner are computed only on the
            // client whose m_baseRootManager is that owner. AI owners and non-Role owners are
            // processed on every client.
            return;
        }

        // OverlapSphere below returns only colliders on these nine layers within ExplosionRadius.
        LayerMask layers = (1 << 8) | (1 << 9) | (1 << 10) | (1 << 11) | (1 << 18) | (1 << 19) | (1 << 23) | (1 << 25) | (1 << 26);

        Collider[] cols = Physics.OverlapSphere(transform.position, ExplosionRadius, layers);
        foreach (Collider col in cols)
        {
            //跳过自己
            if (col.gameObject == this.gameObject)
            {
                // The bullet's own collider may lie inside its blast radius and must not damage
                // itself.
                continue;
            }
            // For Player-tagged colliders, DoDamageCheck gates everything. The two component
            // checks inside are independent, so both run when the root has a
            // CharacterDamageController child and a BaseRootManager.
            if (col && col.gameObject.tag == "Player")
            {
                if (DoDamageCheck(col.gameObject))
                {
                    if (col.transform.root.GetComponentInChildren<CharacterDamageController>())
                    {
                        CharacterDamageController healthPlayer = col.transform.root.GetComponentInChildren<CharacterDamageController>();
                        // Damage is applied only with an owner root; the victim id comes from the
                        // target root's MulitplePlayerFightingStatus and the attacker id from the
                        // owner's fight status.
                        if (basemanager.ownerRootManager)
                        {
                            //能力充能
                            if (basemanager.ownerRootManager)
                            {
                                if (b_ChargeSkill && gameObject.layer != 15)
                                {
                                    basemanager.ownerRootManager.skillController.ChargingSkillPower((int)Damage);
                                }
                            }
                            healthPlayer.ApplyDamage_ByBullet((int)Damage, projectileId, (int)col.transform.root.GetComponent<MulitplePlayerFightingStatus>().playerstatus.Obm_ownerId, basemanager.ownerRootManager == null ? -1 : (int)basemanager.ownerRootManager.playerFightStatus.playerstatus.Obm_ownerId, basemanager.damageType);
                        }
                    }
                    // This route plays the target's hit animation even without an owner root, but
                    // damage and skill charging still need one.
                    if (col.transform.root.GetComponent<BaseRootManager>())
                    {
                        BaseRootManager healthPlayer = col.transform.root.GetComponent<BaseRootManager>();
                        if (healthPlayer)
                        {
                            healthPlayer.animatorController.playGetDamageAnim();
                        }
                        if (basemanager.ownerRootManager)
                        {
                            //能力充能
                            if (basemanager.ownerRootManager)
                            {
                                if (b_ChargeSkill && gameObject.layer != 15)
                                {
                                    basemanager.ownerRootManager.skillController.ChargingSkillPower((int)Damage);
                                }
                            }

                            healthPlayer.damageController.ApplyDamage_ByBullet((int)Damage, projectileId, (int)healthPlayer.playerFightStatus.playerstatus.Obm_ownerId, basemanager.ownerRootManager == null ? -1 : (int)basemanager.ownerRootManager.playerFightStatus.playerstatus.Obm_ownerId, basemanager.damageType);
                        }
                    }

                    // Pushes the hit body away from the blast centre with explosionForceNew,
                    // fading over ExplosionRadius and lifted by an upwards modifier of 3.
                    if (col.GetComponent<Rigidbody>())
                    {
                        col.GetComponent<Rigidbody>().AddExplosionForce(explosionForceNew, transform.position, ExplosionRadius, 3.0f);
                    }
                }

            }
            else if (col.transform.GetComponent<LittleAnimalTargetHandler>())
            {
                // The BulletBaseManager on the animal gives its owner. Skill charging happens
                // first, but damage lands only when the animal has an owner other than this
                // bullet's owner, so ownerless animals take none.
                BulletBaseManager bulletBaseManager = col.transform.GetComponent<BulletBaseManager>();
                if (basemanager.ownerRootManager)
                {
                    //能力充能
                    if (basemanager.ownerRootManager)
                    {
                        if (b_ChargeSkill && gameObject.layer != 15)
                        {
                            basemanager.ownerRootManager.skillController.ChargingSkillPower((int)Damage);
                        }
                    }
                }
                if (bulletBaseManager.ownerRootManager && bulletBaseManager.ownerRootManager != basemanager.ownerRootManager)
                {
                    bulletBaseManager.animalBase.ApplyDamage((int)Damage);
                }
            }

            // Runs for every collider in range, whatever its tag or branch above, so DamageManager
            // objects take the full damage with the owner recorded as killer.
            if (col.transform.GetComponent<DamageManager>())
            {
                col.transform.GetComponent<DamageManager>().ApplyDamage((int)Damage, basemanager.ownerRootManager);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Both Unity callbacks forward to public handlers that DamageCollision also calls, so
        // child colliders and this one share the same logic.
        OnCollisionEnters(collision);
    }

    void OnTriggerEnter(Collider collision)
    {
        OnTriggerEnters(collision);
    }

    /// <summary>
    /// Applies direct-hit damage; the hit handlers call it only for non-Explosive bullets. When
    /// iscollision is true, the character branch only plays the hit animation, without charging or
    /// damage.
    /// </summary>
    private void NormalDamage(Transform collision, bool iscollision)
    {
        //联网
        if (GamePlaySingleton.b_ConnectNetwork && basemanager && basemanager.ownerRootManager && basemanager.ownerRootManager.playerSpecies == Species._2D && basemanager.ownerRootManager.playerType == PlayerType.Role &&
            !basemanager.ownerRootManager.b_IamAI && GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager != basemanager.ownerRootManager)
        {
            // Same network rule as in ExplosionDamage, but it applies only to owners whose
            // playerSpecies is _2D.
            return;
        }

        //模型碰撞的直接造成伤害
        if (collision.transform.GetComponent<ExtraPrefabBaseHandler>())
        {
            // Objects with ExtraPrefabBaseHandler take the damage with no killer, and nothing else
            // in this method runs for them.
            collision.transform.GetComponent<ExtraPrefabBaseHandler>().ApplyDamage((int)Damage, null);
            return;
        }

        // -1 stands for no attacker when the owner, its root manager or its fight status is
        // missing.
        int ownerId = -1;
        if (basemanager && basemanager.Owner && basemanager.ownerRootManager && basemanager.ownerRootManager.playerFightStatus)
        {
            ownerId = (int)basemanager.ownerRootManager.playerFightStatus.playerstatus.Obm_ownerId;
        }

        // Character roots and animals exclude each other here, while the DamageManager check
        // further down runs in either case.
        if (collision.transform.root.GetComponent<BaseRootManager>())
        {
            BaseRootManager healthPlayer = collision.transform.root.GetComponent<BaseRootManager>();
            if (healthPlayer)
            {
                healthPlayer.animatorController.playGetDamageAnim();
            }
            if (healthPlayer)
            {
                if (!iscollision)
                {
                    if (basemanager && basemanager.ownerRootManager)
                    {
                        //能力充能
                        if (basemanager.ownerRootManager)
                        {
                            if (b_ChargeSkill && gameObject.layer != 15)
                            {
                                basemanager.ownerRootManager.skillController.ChargingSkillPower((int)Damage);
                            }
                        }
                    }
                    if (basemanager && healthPlayer.playerFightStatus)
                    {
                        healthPlayer.damageController.ApplyDamage_ByBullet((int)Damage, projectileId, (int)healthPlayer.playerFightStatus.playerstatus.Obm_ownerId, ownerId, basemanager.damageType);
                    }
                }
            }
        }
        else if (collision.transform.GetComponent<LittleAnimalTargetHandler>())
        {
            BulletBaseManager bulletBaseManager = collision.transform.GetComponent<BulletBaseManager>();
            if (basemanager && basemanager.ownerRootManager)
            {
                //能力充能
                if (basemanager.ownerRootManager)
                {
                    if (b_ChargeSkill && gameObject.layer != 15)
                    {
                        basemanager.ownerRootManager.skillController.ChargingSkillPower((int)Damage);
                    }
                }
            }

            // Damage lands only when the animal has an owner other than this bullet's owner, so
            // ownerless animals take none.
            if (bulletBaseManager.ownerRootManager && bulletBaseManager.ownerRootManager != basemanager.ownerRootManager)
            {
                bulletBaseManager.animalBase.ApplyDamage((int)Damage);
            }
        }


        if (collision.transform.GetComponent<DamageManager>())
        {
            collision.transform.GetComponent<DamageManager>().ApplyDamage((int)Damage, basemanager.ownerRootManager);
        }
    }

    //碰撞子弹销毁
    public void OnCollisionEnters(Collision collision)
    {
        // HitedActive gates all hit handling; when false, the bullet passes through without damage
        // or Active.
        if (HitedActive)
        {
            //跳过ai链接管道和自己的链接区域
            if (collision.gameObject.layer == 17 || collision.gameObject.layer == 16)
            {
                return;
            }

            // Unless ActiveOnHitBullet is set, colliders on layer 27 are ignored entirely.
            if (!ActiveOnHitBullet && collision.gameObject.layer == 27)
            {
                return;
            }

            // Bullet against bullet: a different tag is required, and a bullet on layer 11 ignores
            // other bullets altogether. Otherwise it deals damage unless Explosive, marks
            // hitbullet and calls Active.
            if (collision.gameObject.CompareTag("Bullet"))
            {
                if (DoDamageCheck(collision.gameObject))
                {
                    if (collision.gameObject.tag != gameObject.tag)
                    {
                        if (gameObject.layer == 11)
                        {
                            return;
                        }
                        else
                        {
                            if (!Explosive)
                            {
                                NormalDamage(collision.transform, collision.gameObject.layer == 17);
                            }
                            hitbullet = true;
                            basemanager.Active();
                        }
                    }
                }
            }
            else
            {
                // Decides whether the target is hostile. In Escape_ChickenDinner only the owner's
                // own transform is spared; in other modes any root sharing the owner's root tag is
                // spared. E.g. two team members with the same root tag cannot hit each other
                // outside that mode.
                if (DoDamageCheck(collision.gameObject))
                {
                    if (collision.gameObject.tag != gameObject.tag)
                    {
                        bool flag = false;
                        if (basemanager && basemanager.Owner)
                        {
                            if ((PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner && collision.transform.root.tag != basemanager.Owner.transform.root.tag) ||
                            (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner && collision.transform.root != basemanager.Owner.transform))
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            // A bullet without a manager or owner treats everything that passed
                            // the earlier checks as hostile.
                            flag = true;
                        }

                        if (flag)
                        {
                            if (!Explosive)
                            {
                                NormalDamage(collision.transform, collision.gameObject.layer == 17);
                            }
                            // Both flags are overwritten on every hit, so only the latest target's
                            // layer counts; a layer other than 9 or 18 clears both.
                            hitwall = collision.gameObject.layer == 9 ? true : false;
                            hitcharacter = collision.gameObject.layer == 18 ? true : false;
                            // Called after the flags are set, because Active reads them to choose
                            // whether to despawn.
                            basemanager.Active();
                        }
                    }
                }
            }
        }
    }

    public void OnTriggerEnters(Collider collision)
    {
        // Same flow as OnCollisionEnters, taking a Collider instead of a Collision and checking
        // basemanager before each call to Active.
        if (HitedActive)
        {
            //跳过ai链接管道和自己的链接区域
            if (collision.gameObject.layer == 17 || collision.gameObject.layer == 16)
            {
                return;
            }

            if (!ActiveOnHitBullet && collision.gameObject.layer == 27)
            {
                return;
            }

            if (collision.gameObject.CompareTag("Bullet"))
            {
                if (DoDamageCheck(collision.gameObject))
                {
                    if (collision.gameObject.tag != gameObject.tag)
                    {
                        if (gameObject.layer == 11)
                        {
                            return;
                        }
                        else
                        {
                            if (!Explosive)
                            {
                                NormalDamage(collision.transform, collision.gameObject.layer == 17);
                            }
                            hitbullet = true;
                            if (basemanager)
                            {
                                basemanager.Active();
                            }
                        }
                    }
                }
            }
            else
            {
                if (DoDamageCheck(collision.gameObject))
                {
                    if (collision.gameObject.tag != gameObject.tag)
                    {
                        bool flag = false;
                        if (basemanager && basemanager.Owner)
                        {
                            if ((PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner && collision.transform.root.tag != basemanager.Owner.transform.root.tag) ||
                            (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner && collision.transform.root != basemanager.Owner.transform))
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            if (!Explosive)
                            {
                                NormalDamage(collision.transform, collision.gameObject.layer == 17);
                            }
                            hitwall = collision.gameObject.layer == 9 ? true : false;
                            hitcharacter = collision.gameObject.layer == 18 ? true : false;
                            if (basemanager)
                            {
                                basemanager.Active();
                            }
                        }
                    }
                }
            }
        }
    }
}
