/*
 * Drives one hero's visual, audio and HUD feedback: aiming helpers, lock-on markers, healing and
 * super effects, kill-streak visuals, hit tint, footsteps, minimap visibility and stealth
 * rendering. A one-time Initial, run from whichever of Start, InitialCharacterHUD,
 * InitialShadowColor or InitialOutlook comes first, resets everything to a hidden state.
 * InitialOutlook then caches the character's renderers and original shader, which
 * UnderCoveredOrNot, GetHitVFX and ResetAsJustDead later read. Most choices depend on whether
 * baseRootManager is the locally controlled GamePlaySingleton.m_baseRootManager, and for stealth
 * on whether the two characters carry different tags. Pooled effects are tracked in fields so that
 * later calls can reuse, hide or despawn them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroEffectController : BaseEffectController
{
    //连杀特效
    [SerializeField, Header("------连杀特效")]
    public ParticleSystem particle_ContinumKill;
    //角色身上特效
    [SerializeField, Header("------角色身上特效")]
    public GameObject VFX_OnSuper;

    /// <summary>
    /// Friendly-area effect prefabs; InitialAllFriendVFX makes one plain instance of each.
    /// </summary>
    public GameObject[] VFX_OnFriendsInDarkRain;

    //角色翻滚特效
    [SerializeField, Header("------翻滚特效")]
    public GameObject RollingVFX;

    //NPC自爆特效
    [SerializeField, Header("------NPC自爆准备特效")]
    public GameObject VFX_NPCselfExplore;

    [SerializeField, Header("------加血特效")]
    public GameObject VFX_OnHealing;

    [SerializeField, Header("------玩家选中攻击目标，出现的锁定特效")]
    public GameObject LockingFireTargetVFX;

    [SerializeField, Header("------瞄准辅助VFX")]
    public GameObject VFX_AnimingHelp;

    [SerializeField, Header("------瞄准辅助VFX2")]
    public GameObject VFX_AnimingHelp2;

    [SerializeField, Header("------角色材质Shader变化，隐身中")]
    public Shader shader_UnderCover;
    public Shader shader_EnemyOutline;
    public Shader shader_FriendOutline;
    /// <summary>
    /// The shader of the first skinned material, captured in InitialOutlook before any outline
    /// swap, so stealth handling can restore it when the character becomes visible again.
    /// </summary>
    private Shader shader_NormalOutline;

    //各种特效的音乐库

    [SerializeField, Header("------声音特效，杀人音效")]
    public AudioClip[] SFX_KillSomeone;
    [SerializeField, Header("------声音特效，锁定目标音效")]
    public AudioClip SFX_LockedSomeone;
    [SerializeField, Header("------声音特效，走路")]
    public GameObject SFX_Walking;
    [HideInInspector]
    public AudioSource audioSource;

    [SerializeField, Header("------死亡时爆出的金币特效")]
    public GameObject VFX_CoinsWhenKilled;

    /// <summary>
    /// rollingvfx and vfx_onsuper hold the last spawned instance; vfx_onhealing is the single live
    /// healing effect that ShowHideHealingVFX checks before spawning and clears when it despawns.
    /// </summary>
    private GameObject rollingvfx = null;
    private GameObject vfx_onhealing = null;
    private GameObject vfx_onsuper = null;
    /// <summary>
    /// Latch set by SpawnRollingVFX and cleared by ResetRoll, so only one rolling effect spawns per
    /// roll.
    /// </summary>
    private bool rollvfxSpawned = false;

    private HUD_3V3LifeNum hud_3v3lifenum;
    /// <summary>
    /// Scene props found on the character when it goes into stealth; they are hidden while it is
    /// covered, shown again when it is uncovered, and despawned on death.
    /// </summary>
    private List<ScenePropComponent> propsOnMe;//在身体上生成的道具

    /// <summary>
    /// Filled in InitialOutlook after the outlook swap; until then it is null, and the loops that
    /// check for null skip it.
    /// </summary>
    private SkinnedMeshRenderer[] skinnedmesh;
    /// <summary>
    /// Although public, this is overwritten in InitialOutlook by every MeshRenderer under the
    /// character whenever one exists.
    /// </summary>
    public MeshRenderer[] mesh; 

    /// <summary>
    /// Sets Inz first so the several entry points that check it run this body only once. It needs
    /// baseRootManager to be assigned, because the aiming helper block reads its turret.
    /// </summary>
    private void Initial()
    {
        Inz = true;
        if (!audioSource)
        {
            // Reuses an AudioSource already on the object and adds one only when none exists, so
            // one-shot sounds always have a source.
            audioSource = this.gameObject.GetComponent<AudioSource>();
            if (!audioSource)
            {
                audioSource = this.gameObject.AddComponent<AudioSource>();
            }
        }
        if (SFX_Walking)
        {
            SFX_Walking.SetActive(false);
        }
        // Calling with every flag false writes false into both ControllerSingleton flags and hides
        // the firing target and both aiming helpers.
        ManuAttackVFX(false, false, false, false);
        propsOnMe = new List<ScenePropComponent>();
        if (VFX_AnimingHelp)
        {
            // The helper's parent object stays active only for the locally controlled character,
            // so other heroes never show aiming guides.
            VFX_AnimingHelp.transform.parent.gameObject.SetActive(baseRootManager == GamePlaySingleton.m_baseRootManager);
            VFX_AnimingHelp.SetActive(false);
            VFX_AnimingHelp.transform.localPosition = baseRootManager.m_Turret.transform.localPosition;
        }
        if (VFX_AnimingHelp2)
        {
            VFX_AnimingHelp2.SetActive(false);
        }
        if (particle_ContinumKill)
        {
            particle_ContinumKill.gameObject.SetActive(false);
        }
        // Clears any hit tint; while skinnedmesh is still null this does nothing.
        // Check_ContinueKills(0) hides the streak icon and particle.
        GetHitVFX(false,0,0);
        Check_ContinueKills(0);
    }

    /// <summary>
    /// Forwards the death count to the 3v3 life-number HUD when one is assigned.
    /// </summary>
    public void RefreshHUD_3v3LifeNum(int death)
    {
        if (hud_3v3lifenum)
        {
            hud_3v3lifenum.Refresh(death);
        }
    }

    /// <summary>
    /// Guard flag for Initial, set at the start of that method.
    /// </summary>
    private bool Inz;
    void Start()
    {
        if (!Inz)
        {
            Initial();
        }
    }

    private GameObject lockingvfx = null;
    private Transform lasttarget;
	
    /// <summary>
    /// Runs each frame. Once the match is finished it only hides this character's HUD and returns
    /// before any other per-frame work.
    /// </summary>
    void Update()
    {
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            if (HUD_CharacterHandler)
            {
                HUD_CharacterHandler.gameObject.SetActive(false);
            }
            return;
        }

        if (SFX_Walking
            && baseRootManager
            && GamePlaySingleton.m_baseRootManager
            && baseRootManager == GamePlaySingleton.m_baseRootManager)
        {
            // Footstep audio is driven only for the local character and follows b_inMoving,
            // toggled only when the state changes.
            if (SFX_Walking.activeSelf != baseRootManager.b_inMoving)
            {
                SFX_Walking.SetActive(baseRootManager.b_inMoving);
            }
        }

        if (HUD_CharacterHandler
             && baseRootManager)
        {
            // A dead character's HUD is hidden every frame; the HUD checks below still run for it.
            if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD
                || baseRootManager.b_IamReallyDead)
            {
                HUD_CharacterHandler.gameObject.SetActive(false);
            }
            if (GamePlaySingleton.m_baseRootManager == baseRootManager)
            {//设置当前控制角色的换弹与弹药显示
                if (HUD_CharacterHandler.HUD_AmmoReload)
                {
                    // The reload bar's container is shown while the local character is reloading
                    // or firing.
                    HUD_CharacterHandler.HUD_AmmoReload.transform.parent.gameObject.SetActive(
                        baseRootManager.b_inReloading || baseRootManager.b_inFiring);
                }
                if (baseRootManager.weaponController.m_weaponcontrollerGrp)
                {
                    BaseWeaponLauncher weaponLauncher =
						baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon();
                    if (HUD_CharacterHandler.HUD_AmmoReload
                        && weaponLauncher != null)
                    {
                        // Fraction of the reload still to go, measured from reloadTimeTemp plus
                        // ReloadTime. Example: ReloadTime 2 and reloadTimeTemp + 2 − Time.time =
                        // 0.5 give 0.25, so the bar below fills to 0.75.
                        var timepercentage = (1f / weaponLauncher.ReloadTime)
                            * (weaponLauncher.reloadTimeTemp + weaponLauncher.ReloadTime - Time.time);

                        HUD_CharacterHandler.HUD_AmmoReload.fillAmount = 1 - timepercentage;
                        if (weaponLauncher.Reloading)
                        {
                            HUD_CharacterHandler.HUD_AmmoStatus.fillAmount = 0;
                        }
                        else
                        {
                            // Ammo bar as a ratio, e.g. 3 of 10 rounds gives 0.3; while reloading
                            // it is forced to 0.
                            HUD_CharacterHandler.HUD_AmmoStatus.fillAmount = (float)weaponLauncher.Ammo * 1f / (float)weaponLauncher.AmmoMax;
                        }
                    }
                }
            }
        }

        // Minimap dots are only decided during play, when both characters exist and this one is in
        // a different camp from the local player.
        if (PUNSingleton.multipleGameStatus != FightingGameStatus.WAITING
            && PUNSingleton.multipleGameStatus != FightingGameStatus.CountDown
            && GamePlaySingleton.m_baseRootManager != null
            && baseRootManager!=null
            && baseRootManager.playerCamp != GamePlaySingleton.m_baseRootManager.playerCamp)
        {//这个if用于控制小地图上敌人光点是否显示
            bool b_showFeind = false;
            float distance = Vector3.Distance(GamePlaySingleton.m_baseRootManager.m_CharacterMain.transform.position, 
                                                baseRootManager.m_CharacterMain.transform.position);
            // Shown when within 50 units of the local character and not under cover. Being under
            // cover hides the dot whatever the distance.
            b_showFeind = distance <= 50 && !baseRootManager.b_IamUnderCovered;
            if (!b_showFeind)
            {
                // Fallback check: the break ends the loop at the first entry whose camp differs
                // from this character's, so only that one entry's distance is tested.
                for (int i = 0; i < baseRootManager.gameplaymanager.m_baseRoots.Count; i++)
                {
                    if(!b_showFeind && baseRootManager.gameplaymanager.m_baseRoots[i].playerCamp!= baseRootManager.playerCamp)
                    {
                        distance = Vector3.Distance(
                            baseRootManager.gameplaymanager.m_baseRoots[i].m_CharacterMain.transform.position,
                             baseRootManager.m_CharacterMain.transform.position);
                        b_showFeind = distance <= 50 && !baseRootManager.b_IamUnderCovered;
                        break;
                    }
                }
            }
            
            ShowHideMiniMapIcon(b_showFeind);
        }
    }

    /// <summary>
    /// Makes sure Initial has run before the base class builds the HUD.
    /// </summary>
    public override void InitialCharacterHUD()
    {
        if (!Inz)
        {
            Initial();
        }
        base.InitialCharacterHUD();
    }

    /// <summary>
    /// Updates the manual-aim visuals. canfire and inMinfiredistance are written into
    /// ControllerSingleton, and the firing-target marker shows only when canfire, inMinfiredistance
    /// and showFiringTarget are all true.
    /// </summary>
    public override void ManuAttackVFX(bool manucontrolling,bool canfire,bool inMinfiredistance, bool showFiringTarget)
    {
        ControllerSingleton.b_ManuAtkCanNotFire = canfire;
        ControllerSingleton.b_ManuAtkInZone = inMinfiredistance;
        if (baseRootManager != null
            && baseRootManager.m_FiringTarget != null)
        {
            baseRootManager.m_FiringTarget.gameObject.SetActive(canfire && inMinfiredistance && showFiringTarget);
        }

        if (manucontrolling)
        {
            if (VFX_AnimingHelp)
            {
                // Re-anchors the helper on the turret before rotating it.
                VFX_AnimingHelp.transform.localPosition = baseRootManager.m_Turret.transform.localPosition;
                if (inMinfiredistance)
                {
                    // Every target position reuses the helper's own height, so LookAt turns it
                    // only around the vertical axis.
                    var target_pos = new Vector3(baseRootManager.m_FiringTarget.position.x,
                    VFX_AnimingHelp.transform.position.y,
                    baseRootManager.m_FiringTarget.position.z);

                    // A weapon with a FacingRotateRate below 1 aims along the raw stick direction,
                    // with its x and y mapped onto world x and z, instead of at the firing target.
                    // Otherwise, when canfire is false and a locking target exists, the helper
                    // points at that target.
                    if ((float)baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate < 1.0f)
                    {
                        target_pos = VFX_AnimingHelp.transform.position + new Vector3(ControllerSingleton.manuFireDirection.x, 0, ControllerSingleton.manuFireDirection.y);
                    }
                    else if (!canfire && baseRootManager.LockingTarget)
                    {
                        target_pos = new Vector3(baseRootManager.LockingTarget.position.x,
                        VFX_AnimingHelp.transform.position.y,
                        baseRootManager.LockingTarget.position.z);
                    }
                    VFX_AnimingHelp.transform.LookAt(target_pos);
                }
                else if(baseRootManager.LockingTarget)
                {
                    var target_pos = new Vector3(baseRootManager.LockingTarget.position.x,
                        VFX_AnimingHelp.transform.position.y,
                        baseRootManager.LockingTarget.position.z);
                    VFX_AnimingHelp.transform.LookAt(target_pos);
                }
                else
                {
                    // With no target in range and no lock, the helper's rotation is reset to match
                    // its parent.
                    VFX_AnimingHelp.transform.localRotation = Quaternion.identity;
                }
                VFX_AnimingHelp.SetActive(inMinfiredistance);
            }
            if (VFX_AnimingHelp2)
            {
                VFX_AnimingHelp2.SetActive(inMinfiredistance);
            }
            // This runs after the SetActive above, so the helper's final visibility while manually
            // aiming follows canfire, not inMinfiredistance.
            VFX_AnimingHelp.SetActive(canfire);
        }
        else
        {
            if (VFX_AnimingHelp)
            {
                VFX_AnimingHelp.SetActive(false);
            }
            if (VFX_AnimingHelp2)
            {
                VFX_AnimingHelp2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Spawns the pooled rolling effect under parent at pos, once per roll; the instance is not
    /// stored, so nothing here despawns it.
    /// </summary>
    public override void SpawnRollingVFX(Transform parent,Vector3 pos)
    {//生成滚动效果
        if (rollvfxSpawned)
        {
            return;
        }

        ObjectPoolSingleton.Instantiate(PoolType._VFX, RollingVFX,  pos, Quaternion.identity, parent);

        rollvfxSpawned = true;
    }

    /// <summary>
    /// Clears the latch so the next SpawnRollingVFX call spawns again.
    /// </summary>
    public override void ResetRoll()
    {
        if (rollvfxSpawned)
        {
            rollvfxSpawned = false;
        }
    }

    /// <summary>
    /// Only makes sure Initial has run; no shadow color is set in this override.
    /// </summary>
    public override void InitialShadowColor()
    {
        if (!Inz)
        {
            Initial();
        }
    }

    public override void OverrideMeshTexture(Texture t)
    {
        // Accessing .material gives this renderer its own material instance, so the new texture
        // affects only this character.
        m_Mesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = t;
    }

    /// <summary>
    /// Creates one non-pooled copy of each friendly-area prefab at parent's position, parented to
    /// it; a null or empty array creates nothing.
    /// </summary>
    public override void InitialAllFriendVFX(Transform parent)
    {
        if (VFX_OnFriendsInDarkRain != null
            && VFX_OnFriendsInDarkRain.Length > 0)
        {
            for (int i = 0; i < VFX_OnFriendsInDarkRain.Length; i++)
            {
                Instantiate(VFX_OnFriendsInDarkRain[i], parent.position, Quaternion.identity, parent);
            }
        }
    }

    /// <summary>
    /// Only the locally controlled character shows its move-target and fire-target meshes; all
    /// others hide them.
    /// </summary>
    public override void InitialCharacterTargetMesh()
    {
        if (GamePlaySingleton.m_baseRootManager
            && GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            mesh_MoveTarget.SetActive(true);
            mesh_FireTarget.SetActive(true);
        }
        else
        {
            mesh_MoveTarget.SetActive(false);
            mesh_FireTarget.SetActive(false);
        }
    }

    public override void ShowHideSelfExploreVFX(bool show)
    {
        // Toggles only on a change of state.
        if (VFX_NPCselfExplore
            && VFX_NPCselfExplore.activeSelf != show)
        {
            VFX_NPCselfExplore.SetActive(show);
        }
    }

    /// <summary>
    /// Keeps at most one healing effect. A repeated show does nothing while one exists, and hide
    /// returns it to the pool and clears the reference so the next show spawns a new one.
    /// </summary>
    public override void ShowHideHealingVFX(bool show)
    {
        if (VFX_OnHealing == null)
        {
            return;
        }
        if (show)
        {
            if (!vfx_onhealing)
            {
                vfx_onhealing = ObjectPoolSingleton.Instantiate( PoolType._VFX,VFX_OnHealing, 
                    baseRootManager.m_FacingMain.position,Quaternion.identity, 
                    baseRootManager.m_FacingMain);
                vfx_onhealing.transform.SetParent(baseRootManager.m_FacingMain);
                // Applies the current stealth state straight after spawning, so a covered
                // character's new effect is handled like its other attachments.
                UnderCoveredOrNot(baseRootManager.b_IamUnderCovered && !baseRootManager.b_forceShowUp);
            }
        }
        else
        {
            if (vfx_onhealing)
            {
                ObjectPoolSingleton.DespawnObject(PoolType._VFX, vfx_onhealing);
                vfx_onhealing = null;
            }
        }
    }

    /// <summary>
    /// 展示大招特效，如果开始时间大于0秒，决定何时结束
    /// </summary>
    /// <param name="show"></param>
    /// <param name="destorytime"></param>
    public override void ShowHideSupperVFX(bool show,float destorytime=0)
    {
        if (VFX_OnSuper == null)
        {
            return;
        }
        if (show)
        {
            // Each show spawns a new instance and overwrites vfx_onsuper; show=false does nothing,
            // so earlier instances stay until their own timer or ResetAsJustDead removes them.
            vfx_onsuper = ObjectPoolSingleton.Instantiate(PoolType._VFX, VFX_OnSuper, 
                baseRootManager.m_FacingMain.position, Quaternion.identity, 
                baseRootManager.m_FacingMain);

            vfx_onsuper.transform.SetParent(baseRootManager.m_FacingMain);
            // Tagging the effect with ScenePropComponent lets ResetAsJustDead and the stealth code
            // find it through GetComponentsInChildren.
            if (!vfx_onsuper.GetComponent<ScenePropComponent>())
            {
                vfx_onsuper.AddComponent<ScenePropComponent>();
            }
            UnderCoveredOrNot(baseRootManager.b_IamUnderCovered && !baseRootManager.b_forceShowUp);
            if (destorytime > 0)
            {
                // Only a positive destorytime is handed to the component; with 0 no timer is set
                // here.
                vfx_onsuper.GetComponent<ScenePropComponent>().Initial(destorytime);
            }
        }
    }

    /// <summary>
    /// 角色刚死亡时，要销毁周边在初始化时生成的级别物
    /// </summary>
    public override void ResetAsJustDead()
    {
        // Every ScenePropComponent under this object goes back to the VFX pool with its current
        // parent passed along, and then the tracked stealth props do the same.
        if (GetComponentInChildren<ScenePropComponent>())
        {
            var scatteryvfx = GetComponentsInChildren<ScenePropComponent>();
            foreach (var item in scatteryvfx)
            {
                if (item)
                {
                    ObjectPoolSingleton.DespawnObject(PoolType._VFX, item.gameObject, 0, item.transform.parent);
                }
            }
        }
        
            if (propsOnMe != null
                 && propsOnMe.Count > 0)
            {
                for (int i = 0; i < propsOnMe.Count; i++)
                {
                    if (propsOnMe[i] != null)
                    {
                    ObjectPoolSingleton.DespawnObject(PoolType._VFX, propsOnMe[i].gameObject, 0, propsOnMe[i].transform.parent);
                }
                }
            propsOnMe.Clear();
            }

        // skinnedmesh is read without a null check here, so this assumes InitialOutlook has
        // already cached the renderers.
        HUD_CharacterHandler.gameObject.SetActive(true);//潜行的时候如果拾取道具，这个开关会被关掉，这个保证 真正死亡的时候还是会看见的
        for (int i = 0; i < skinnedmesh.Length; i++)
        {
            skinnedmesh[i].enabled = true;
        }//潜行的时候如果拾取道具，这个开关会被关掉，这个保证 真正死亡的时候还是会看见的

        // The 3-second super effect is spawned after the despawn pass, so the sweep above does not
        // remove it.
        ShowHideSupperVFX(true, 3f);
    }

    /// <summary>
    /// 这个函数用于判定角色当前隐身情况确定在敌人和玩家的摄像机下的
    /// 显示与隐形,主要是玩家在单局时的表现
    /// </summary>
    /// <param name="covered"></param>
    public override void UnderCoveredOrNot(bool covered)
    {
        // Hiding and showing applies only when a local character exists, is not this one, and has
        // a different tag, i.e. from an opponent's view. Every other case only swaps shaders in
        // the else branch.
        if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager != baseRootManager 
            && !GamePlaySingleton.m_baseRootManager.CompareTag(baseRootManager.transform.tag))
        {//抵达者是敌人
            if (!covered)
            {//解除隐身了
                // Re-activates the props hidden while covered, then drops the entries whose
                // objects have been destroyed.
                if (propsOnMe != null && propsOnMe.Count > 0)
                {
                    for (int i = 0; i < propsOnMe.Count; i++)
                    {
                        if (propsOnMe[i] != null && (!propsOnMe[i].gameObject.activeSelf))
                        {
                            propsOnMe[i].gameObject.SetActive(true);
                        }
                    }
                    propsOnMe.RemoveAll(item => item == null);   
                }

                // The HUD's active state marks whether the body is currently shown. Renderers, HUD
                // and life number come back only when it is inactive and the character is not
                // dead, so repeat calls do nothing.
                if(baseRootManager.characterstatus!= FightingCharacterStatus.DEAD
                    && HUD_CharacterHandler
                   && (!HUD_CharacterHandler.gameObject.activeSelf))
                {
                    HUD_CharacterHandler.gameObject.SetActive(true);
                    if (hud_3v3lifenum)
                    {
                        hud_3v3lifenum.gameObject.SetActive(true);
                    }
                    if (skinnedmesh != null)
                    {
                        for (int i = 0; i < skinnedmesh.Length; i++)
                        {
                            skinnedmesh[i].enabled = true;
                            if (shader_EnemyOutline
                                && skinnedmesh[i].material.shader != shader_EnemyOutline
                                && baseRootManager.playerCamp == PlayerCamp.Enemy)
                            {
                                for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                                {
                                    if (skinnedmesh[i].materials[m].shader != shader_EnemyOutline)
                                    {
                                        skinnedmesh[i].materials[m].shader = shader_EnemyOutline;
                                    }
                                }
                                skinnedmesh[i].material.shader = shader_EnemyOutline;
                            }
                        }
                    }
                    if (mesh != null)
                    {
                        for (int i = 0; i < mesh.Length; i++)
                        {
                            // Meshes whose parent is tagged Bullet are never toggled by stealth.
                            if (mesh[i].transform.parent.tag == "Bullet") { continue; }

                            mesh[i].enabled = true;
                        }
                    }
                }
            }
            else if(baseRootManager.playerType == PlayerType.PLAYER || baseRootManager.playerType == PlayerType.NPC)
            {//被隐身了
                // Every ScenePropComponent child found is appended to propsOnMe. Repeated cover
                // calls can append the same prop more than once; hiding it again has no further
                // effect.
                if (baseRootManager.GetComponentInChildren<ScenePropComponent>())
                {
                    var props = baseRootManager.GetComponentsInChildren<ScenePropComponent>();
                    propsOnMe.AddRange(props);
                    
                }
                 if (propsOnMe != null&&propsOnMe.Count>0)
                {
                    for (int i = 0; i < propsOnMe.Count; i++)
                    {
                        if (propsOnMe[i] != null && ( propsOnMe[i].gameObject.activeSelf))
                        {
                            propsOnMe[i].gameObject.SetActive(false);
                        }
                    }
                }
                // Loops until transform.Find no longer finds a direct child with that name, so it
                // depends on each despawn detaching the child from this transform.
                while (transform.Find("Patricle_XuanZeTarget(Clone)") != null)
                {//移除自带保护罩
                    ObjectPoolSingleton.DespawnObject(PoolType._VFX, transform.Find("Patricle_XuanZeTarget(Clone)").gameObject);
                }
                
                // The hide work runs only while the HUD is still active, mirroring the show
                // branch.
                if (HUD_CharacterHandler && (HUD_CharacterHandler.gameObject.activeSelf))
                {
                    HUD_CharacterHandler.gameObject.SetActive(false);
                    if (baseRootManager.playerType == PlayerType.PLAYER && !baseRootManager.b_IamAI)
                    {
                        // Only a human-controlled player has its moving-target marker hidden.
                        baseRootManager.m_MovingTarget.gameObject.SetActive(false);
                    }
                    if (hud_3v3lifenum)
                    {
                        hud_3v3lifenum.gameObject.SetActive(false);
                    }
                    if (skinnedmesh != null)
                    {
                        for (int i = 0; i < skinnedmesh.Length; i++)
                        {
                            // Renderers are disabled, but an enemy-camp character still gets the
                            // enemy outline so it is ready when it is shown again.
                            skinnedmesh[i].enabled = false;
                            if (shader_EnemyOutline
                                && skinnedmesh[i].material.shader != shader_EnemyOutline
                                && baseRootManager.playerCamp == PlayerCamp.Enemy)
                            {
                                for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                                {
                                    if (skinnedmesh[i].materials[m].shader != shader_EnemyOutline)
                                    {
                                        skinnedmesh[i].materials[m].shader = shader_EnemyOutline;
                                    }
                                }
                                skinnedmesh[i].material.shader = shader_EnemyOutline;
                            }
                        }
                    }
                    if (mesh != null)
                    {
                        for (int i = 0; i < mesh.Length; i++)
                        {
                            if (mesh[i].transform.parent.tag == "Bullet") { continue; }

                            mesh[i].enabled = false;
                        }
                    }
                }
            }
        }
        else
        {//敌人是玩家或非当前玩家的视角下
            if (skinnedmesh != null)
            {//蒙皮网格
                for (int i = 0; i < skinnedmesh.Length; i++)
                {
                    if (!covered)
                    {//解除隐身了
                        // Uncovered: player-camp bodies get back the original shader captured in
                        // InitialOutlook, and enemy-camp bodies get the enemy outline. The checks
                        // against the first material skip work that has already been done.
                        if (shader_NormalOutline
                            && skinnedmesh[i].material.shader != shader_NormalOutline
                            && baseRootManager.playerCamp == PlayerCamp.Player)
                        {//玩家
                            for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                            {
                                if (skinnedmesh[i].materials[m].shader != shader_NormalOutline)
                                {
                                    skinnedmesh[i].materials[m].shader = shader_NormalOutline;
                                }
                            }
                            skinnedmesh[i].material.shader = shader_NormalOutline;
                        }
                        else if (shader_EnemyOutline
                                 && skinnedmesh[i].material.shader != shader_EnemyOutline
                                 && baseRootManager.playerCamp == PlayerCamp.Enemy)
                        {//敌人
                            for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                            {
                                if (skinnedmesh[i].materials[m].shader != shader_EnemyOutline)
                                {
                                    skinnedmesh[i].materials[m].shader = shader_EnemyOutline;
                                }
                            }
                            skinnedmesh[i].material.shader = shader_EnemyOutline;
                        }
                    }
                    else if (covered && shader_UnderCover && baseRootManager.playerType == PlayerType.PLAYER)
                    {//如果是隐身，用设定好的遮挡shader
                        for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                        {
                            if (skinnedmesh[i].materials[m].shader != shader_UnderCover)
                            {
                                skinnedmesh[i].materials[m].shader = shader_UnderCover;
                            }
                        }
                        if (skinnedmesh[i].material.shader != shader_UnderCover)
                        {
                            skinnedmesh[i].material.shader = shader_UnderCover;
                        }
                    }
                }
            }
            if (mesh != null)
            {//普通网格，逻辑同上
                for (int i = 0; i < mesh.Length; i++)
                {
                    // A null renderer, a Bullet-parented renderer or one tagged Fx returns from
                    // the whole method, so any renderers after it in the array are left unchanged
                    // on this call.
                    if (mesh[i] == null 
                        || mesh[i].transform.parent.tag == "Bullet"
                        || mesh[i].tag == "Fx") { return; }

                    if (!covered && shader_NormalOutline)
                    {
                        if (mesh[i].material.shader != shader_NormalOutline)
                        {
                            if (shader_NormalOutline
                            && mesh[i].material.shader != shader_NormalOutline
                            && baseRootManager.playerCamp == PlayerCamp.Player)
                            {
                                for (int m = 0; m < mesh[i].materials.Length; m++)
                                {
                                    if (mesh[i].materials[m].shader != shader_NormalOutline)
                                    {
                                        mesh[i].materials[m].shader = shader_NormalOutline;
                                    }
                                }
                                mesh[i].material.shader = shader_NormalOutline;
                            }
                            else  if (shader_EnemyOutline
                                     && mesh[i].material.shader != shader_EnemyOutline
                                      && baseRootManager.playerCamp == PlayerCamp.Enemy)
                            {
                                for (int m = 0; m < mesh[i].materials.Length; m++)
                                {
                                    if (mesh[i].materials[m].shader != shader_EnemyOutline)
                                    {
                                        mesh[i].materials[m].shader = shader_EnemyOutline;
                                    }
                                }
                                mesh[i].material.shader = shader_EnemyOutline;
                            }
                        }
                    }
                    else if (covered && shader_UnderCover)
                    {
                        for (int m = 0; m < mesh[i].materials.Length; m++)
                        {
                            if (mesh[i].materials[m].shader != shader_UnderCover)
                            {
                                mesh[i].materials[m].shader = shader_UnderCover;
                            }
                        }
                        if (mesh[i].material.shader != shader_UnderCover)
                        {
                            mesh[i].material.shader = shader_UnderCover;
                        }
                    }
                }
            }
        }
    }
    

    /// <summary>
    /// 被击中VFX，主要是表现为线框变红
    /// </summary>
    /// <param name="hit"></param>
    public override void GetHitVFX(bool hit, float delta,float initialhp)
    {
        if (skinnedmesh != null)
        {
            for (int i = 0; i < skinnedmesh.Length; i++)
            {
                if (hit)
                {
                    skinnedmesh[i].material.color = new Color32(255, 132, 132, 255);
                    baseRootManager.timerManager.SetTimer_GetHit(Time.time + 0.08f);
                }
                else
                {
                    skinnedmesh[i].material.color = Color.white;
                }
            }
        }
    }


    public override void LaughAfterKillSomeone()
    {
        if (SFX_KillSomeone!=null
            && SFX_KillSomeone.Length>0
            && audioSource)
        {
            // Random.Range with int bounds excludes the upper bound, so any clip from index 0 to
            // Length−1 can play.
            audioSource.PlayOneShot(SFX_KillSomeone[UnityEngine.Random.Range(0, SFX_KillSomeone.Length)]);
        }
    }

    /// <summary>
    /// 单个玩家对自己的控制下，更新他的锁定敌人、工具、导弹等目标锁
    /// </summary>
    /// <param name="target"></param>

    public override void ControlLockingTargetOnTarget(Transform target)
    {
        if (target)
        {
            if (target.root.GetComponent<ROOTPlayerManager>())
            {
                ROOTPlayerManager player = target.root.GetComponent<ROOTPlayerManager>();
                // A covered or forced-invisible player cannot be marked. lasttarget is cleared so
                // that, once it is visible again, locking it counts as a new target.
                if (player.b_IamUnderCovered || player.b_Skill_ForceInvisiable)
                {
                    lasttarget = null;
                    if (lockingvfx != null && lockingvfx.activeSelf)
                    {
                        lockingvfx.SetActive(false);
                    }
                    return;
                }
            }

            // First lock ever: spawns the marker under the target and plays the lock sound.
            if (LockingFireTargetVFX != null && lockingvfx == null)
            {
                lockingvfx = ObjectPoolSingleton.Instantiate(PoolType._VFX, LockingFireTargetVFX, target.position, Quaternion.identity, target);

                lasttarget = target;
                if (audioSource && SFX_LockedSomeone)
                {
                    audioSource.PlayOneShot(SFX_LockedSomeone);
                }
            }
            else if(lockingvfx!=null && lasttarget!=target)
            {
                lasttarget = target;
                lockingvfx.SetActive(true);
                foreach (var vfx in lockingvfx.GetComponentsInChildren<ParticleSystem>())
                {
                    vfx.Play(true);
                }
                if (audioSource && SFX_LockedSomeone)
                {
                    audioSource.PlayOneShot(SFX_LockedSomeone);
                }
                // Re-parents and centres the reused marker on the new target.
                lockingvfx.transform.parent = target;
                lockingvfx.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            // No target: the marker is hidden and lasttarget is cleared, so re-locking even the
            // same target replays the marker and sound.
            lasttarget = null;
            if (lockingvfx != null && lockingvfx.activeSelf)
            {
                lockingvfx.SetActive(false);
            }
        }
    }



    /// <summary>
    /// 连杀相关VFX,特指大于等于3连杀的状态
    /// </summary>
    /// <param name="continuekills"></param>
    public override void Check_ContinueKills(int continuekills)
    {
        if (HUD_CharacterHandler)
        {
            HUD_CharacterHandler.HUD_ContinueKill.gameObject.SetActive(continuekills >= 3);
            if (particle_ContinumKill)
            {
                particle_ContinumKill.gameObject.SetActive(continuekills >= 3);
            }

            if (continuekills >= 3)
            {
                int contiBase = continuekills - 3;
                contiBase = Mathf.Clamp(contiBase, 0, HUD_CharacterHandler.sprite_ContinueKills.Length - 1);
                HUD_CharacterHandler.HUD_ContinueKill.sprite = HUD_CharacterHandler.sprite_ContinueKills[contiBase];
                if (particle_ContinumKill)
                {
                    particle_ContinumKill.startSize = 10 + 5 * contiBase;
                    // Characters tagged Enemy get an orange particle color; other characters keep
                    // whatever color the particle already has.
                    if (baseRootManager.tag == "Enemy")
                    {
                        particle_ContinumKill.startColor = new Color32(255, 150, 0, 130);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色被杀死后散落一堆金币
    /// </summary>
    public override void PopCoins_WhenKilled()
    {
        // A plain, non-pooled copy at the character's position with no parent, so it stays where
        // the death happened.
        Instantiate(VFX_CoinsWhenKilled, baseRootManager.m_CharacterMain.position, Quaternion.identity);
    }

    /// <summary>
    /// Scales the model, asks Outlook_Manager to apply the look, then caches renderers. Gathering
    /// renderers after the change means they belong to the new model.
    /// </summary>
    public override void InitialOutlook(int heroid,int outlookid, float size, string preName)
    {
        if (!Inz)
        {
            Initial();
        }
        m_Mesh.transform.localScale = Vector3.one * size;

        if(Outlook_Manager.instance)
        {
            // An outlook id of 0 means the default look: heroid × 100 + 1, e.g. hero 7 becomes
            // 701.
            if(outlookid == 0)
            {
                outlookid = heroid * 100 + 1;
            }
            Outlook_Manager.instance.Change(heroid, outlookid, m_Mesh, preName);
        }

        if (baseRootManager.m_CharacterMain.GetComponentInChildren<SkinnedMeshRenderer>())
        {
            skinnedmesh = baseRootManager.m_CharacterMain.GetComponentsInChildren<SkinnedMeshRenderer>();
            // Captured before any outline swap below, so it holds the model's own shader.
            shader_NormalOutline = skinnedmesh[0].material.shader;
        }
        if (baseRootManager.m_CharacterMain.GetComponentInChildren<MeshRenderer>())
        {
            mesh = baseRootManager.m_CharacterMain.GetComponentsInChildren<MeshRenderer>();
        }
        if (skinnedmesh != null)
        {
            // The local character keeps its original shaders; only other enemy-camp characters get
            // the enemy outline.
            if (baseRootManager == GamePlaySingleton.m_baseRootManager) { return; }
            for (int i = 0; i < skinnedmesh.Length; i++)
            {
                if (shader_EnemyOutline
                    && skinnedmesh[i].material.shader != shader_EnemyOutline
                    && baseRootManager.playerCamp == PlayerCamp.Enemy)
                {
                    for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                    {
                        if (skinnedmesh[i].materials[m].shader != shader_EnemyOutline)
                        {
                            skinnedmesh[i].materials[m].shader = shader_EnemyOutline;
                        }
                    }
                    skinnedmesh[i].material.shader = shader_EnemyOutline;
                }
            }
        }
    }
}
