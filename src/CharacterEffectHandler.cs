/*
 * Drives one character's visuals and sounds: the overhead HUD, aiming and lock-on markers, spell,
 * healing, rolling and coin effects, and the shader swaps used for outlines and stealth. Initial()
 * caches the root Actor and ROOTPlayerManager, prepares an AudioSource and hides optional effects.
 * Start and each public Initial* method run it once, guarded by Inz, so outside setup calls may
 * come before Start. Update moves the back health bar toward the value set by ShowHPStatus, clears
 * the hit tint from GetHitVFX after its timer, and drives the walking sound and the reload and
 * ammo fills for the main player only. UnderCoveredOrNot handles stealth, hiding or revealing
 * renderers for opposing observers and otherwise swapping shaders.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterEffectHandler : MonoBehaviour
{
	/// <summary>
	/// Set as the first step of Initial, so setup runs at most once whichever of Start, InitialHUD,
	/// InitialOutlook or InitialShadowColor is called first.
	/// </summary>
	bool Inz = false; //是否有被初始化过
	
	/// <summary>
	/// InitialHUD looks up the child path Slider/Fill Area/Fill under this object, and
	/// UnderCoveredOrNot uses its active state to decide whether the renderers still need hiding or
	/// revealing.
	/// </summary>
	[SerializeField][Header("------角色头顶属性")]public GameObject HUD_HP;
	public UnityEngine.UI.Text HUD_PlayerName;
	/// <summary>
	/// Holds the current health value written by ShowHPStatus; HUD_HP_Back trails it.
	/// </summary>
	public UnityEngine.UI.Slider HUD_HP_Real;
	/// <summary>
	/// Set to a jump value by GetHitVFX and then eased toward HUD_HP_Real each frame in Update.
	/// </summary>
	public UnityEngine.UI.Slider HUD_HP_Back;
	/// <summary>
	/// Filled by Update from the current weapon's reload timing; its parent object is shown only
	/// while the main player is reloading or firing.
	/// </summary>
	public UnityEngine.UI.Image HUD_AmmoReload;
	public UnityEngine.UI.Image HUD_AmmoStatus;
    /// <summary>
    /// Indexed by streak length minus three and clamped to the last entry, so the final sprite
    /// covers every longer streak.
    /// </summary>
    public Sprite[] sprite_ContinueKills;
    public UnityEngine.UI.Image HUD_ContinueKill;
    public ParticleSystem particle_ContinumKill;
    //角色刚体
    public Rigidbody m_MainRigidbody;

    /// <summary>
    /// ShadowMesh and TargetColorRender are tinted from GamePlaySingleton.color_level by hero level
    /// in InitialShadowColor.
    /// </summary>
    [SerializeField][Header("------角色影子颜色变化，代表等级的不同")]
    public MeshRenderer ShadowMesh;
    public SpriteRenderer TargetColorRender;

    [SerializeField][Header("------角色身上特效")]
	//角色放技能特效
	public GameObject VFX_OnSuper;
    //闯关模式下攻击event的外发光特效
    public GameObject[] VFX_OnFriendsInDarkRain;

    [SerializeField][Header("------翻滚特效")]
    public GameObject RollingVFX;

    [SerializeField][Header("------NPC自爆准备特效")]
    public GameObject VFX_NPCselfExplore;

    [SerializeField][Header("------加血特效")]
	public GameObject VFX_OnHealing;

	[SerializeField][Header("------玩家选中攻击目标，出现的锁定特效")]
	public GameObject LockingFireTargetVFX;

	[SerializeField][Header("------手动攻击特效，不可攻击、可以攻击")]
	public GameObject VFX_NotManualAttaking;
	public GameObject VFX_CanManualAttaking;

	[SerializeField][Header("------瞄准辅助VFX")]
	public GameObject VFX_AnimingHelp;

    [SerializeField][Header("------瞄准辅助VFX2")]
    public GameObject VFX_AnimingHelp2;

    [SerializeField][Header("------角色目标体mesh")]
	public GameObject mesh_MoveTarget;
	public GameObject mesh_FireTarget;

	//角色mesh和材质
	public Transform m_Mesh;

    /// <summary>
    /// shader_UnderCover is applied while covered; the two outline shaders are applied by camp when
    /// revealed.
    /// </summary>
    [SerializeField][Header("------角色材质Shader变化，隐身中")]
    public Shader shader_UnderCover;
    public Shader shader_EnemyOutline;
    public Shader shader_FriendOutline;
    /// <summary>
    /// Captured from the first skinned mesh in InitialOutlook and used to restore Blue-camp
    /// materials when they come out of stealth.
    /// </summary>
    Shader shader_NormalOutline;

    [SerializeField]
    [Header("------武器声音范围特效， 是在角色身上的特效")]
    public GameObject weaponSoundRange;

    [SerializeField]
    [Header("------声音特效，杀人音效")]
    public AudioClip[] SFX_KillSomeone;

    [SerializeField]
    [Header("------声音特效，锁定目标音效")]
    public AudioClip SFX_LockedSomeone;

    [SerializeField]
    [Header("------声音特效，走路")]
    public GameObject SFX_Walking;

    [SerializeField]
    [Header("------死亡时爆出的金币特效")]
    public GameObject VFX_CoinsWhenKilled;
    [HideInInspector]
    public AudioSource audioSource;

    /// <summary>
    /// Live instances of the effect prefabs, kept so a repeat call can replace or remove the
    /// existing instance instead of stacking a new one.
    /// </summary>
    GameObject rollingvfx;
    GameObject vfx_onhealing;
    GameObject vfx_onsuper;
    /// <summary>
    /// Latches after one rolling effect spawns; ResetRoll clears it so the next roll can spawn
    /// another.
    /// </summary>
    bool rollvfxSpawned = false;

    Actor rootactor;
    ROOTPlayerManager rootplayermanager;
    HUD_3V3LifeNum hud_3v3lifenum;
    /// <summary>
    /// Props found under the root actor when it goes covered. They are hidden then, shown again on
    /// reveal, and destroyed and cleared by ResetAsJustDead.
    /// </summary>
    List<ScenePropComponent> propsOnMe;
    SkinnedMeshRenderer[] skinnedmesh;
    /// <summary>
    /// Replaced in InitialOutlook by every MeshRenderer under the character, so any inspector
    /// assignment is overwritten once a look is applied.
    /// </summary>
    public MeshRenderer[] mesh;

    /// <summary>
    /// Zero means no hit tint is pending; otherwise it holds the time after which Update restores
    /// the normal tint.
    /// </summary>
    float timer_GetHit;
    /// <summary>
    /// Order matters here: rootactor must be cached before the Rigidbody fallback and the aim-help
    /// placement, which both dereference it.
    /// </summary>
    void Initial()
	{	Inz = true;
        // Prefers an assigned source, then one already on this object, and only then adds a new
        // component.
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
            if (!audioSource)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        if (SFX_Walking)
        {
            SFX_Walking.SetActive(false);
        }

		// Runs before rootactor is cached. With manucontrolling false, the only rootactor access
		// is null-guarded. It also resets the shared ControllerSingleton manual-attack flags to
		// false for whichever character initializes.
		ManuAttackVFX (false, false, false, false);
		
		rootactor = transform.root.GetComponent<Actor> ();
		rootplayermanager = transform.root.GetComponent<ROOTPlayerManager> ();
		
		propsOnMe = new List<ScenePropComponent>();
        if (!m_MainRigidbody)
        {
            // Needs rootactor and its m_Character to exist when no Rigidbody was assigned.
            m_MainRigidbody = rootactor.m_Character.GetComponent<Rigidbody>();
        }

		if (VFX_AnimingHelp) {
			VFX_AnimingHelp.SetActive(false);
			// Places the aim helper at the turret's local position so its rotation pivots where
			// shots originate.
			VFX_AnimingHelp.transform.localPosition = rootactor.m_Turret.transform.localPosition;
		}
        if (VFX_AnimingHelp2)
        {
            VFX_AnimingHelp2.SetActive(false);
        }

		// Hidden until Update shows it for the main player during reload or firing.
		HUD_AmmoReload.transform.parent.gameObject.SetActive(false);

		// Only has an effect if skinnedmesh is already filled; on the first Initial call it is
		// still null, so the tint reset does nothing.
		GetHitVFX (false, 0, 0);

		// A streak of zero is below the three-kill threshold, so this hides the kill-streak badge.
		Check_ContinueKills (0);
	}

	/// <summary>
	/// Forwards the death count only when hud_3v3lifenum is set; otherwise the call is ignored.
	/// </summary>
	public void RefreshHUD_3v3LifeNum(int death)
	{
		if (hud_3v3lifenum) {
			hud_3v3lifenum.Refresh (death);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if (!Inz) {
			Initial();	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Only the main player's own actor plays footsteps, and SetActive runs only on a change so
        // the looping sound is not restarted every frame.
        if (SFX_Walking && rootactor && GamePlaySingleton.mainplayerroot && rootactor == GamePlaySingleton.mainplayerroot && SFX_Walking.activeSelf != rootactor.b_inMoving)
        {
            SFX_Walking.SetActive(rootactor.b_inMoving);
        }

        // Each hit pushes timer_GetHit 0.08 seconds ahead, so the red tint lasts until 0.08 s
        // after the latest hit.
        if (timer_GetHit != 0 && Time.time > timer_GetHit)
        {
            timer_GetHit = 0;
            GetHitVFX(false, 0, 0);
        }

		// Lerping with a factor of deltaTime closes a small share of the gap each frame. For
		// example, back 80, real 50 and deltaTime 0.016 give 80 + (50 − 80) × 0.016 = 79.52, so
		// the bar drains gradually.
		if(HUD_HP_Back.value != HUD_HP_Real.value)
		{
			HUD_HP_Back.value = Mathf.Lerp(HUD_HP_Back.value, HUD_HP_Real.value, Time.deltaTime * 1);
		}

		// The reload and ammo HUD is driven only for the main player's actor.
		if(GamePlaySingleton.mainplayerroot == rootactor)
		{
			if(HUD_AmmoReload)
			{
				HUD_AmmoReload.transform.parent.gameObject.SetActive(rootactor.b_inReloading || rootactor.b_inFiring);
			}

			// Guards each step before indexing: a weapon controller exists, its list is non-null,
			// CurrentWeapon is in range, and that entry is non-null.
			if (HUD_AmmoReload && rootplayermanager.weaponhandler.weaponcontroller && rootplayermanager.weaponhandler.weaponcontroller.WeaponLists != null && rootplayermanager.weaponhandler.weaponcontroller.WeaponLists.Length > rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon && rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon] != null)
			{
				// fs is (reloadTimeTemp + ReloadTime − Time.time) / ReloadTime. With ReloadTime 2,
				// reloadTimeTemp 10 and Time.time 11, fs is 0.5 and the fill is 0.5. Unity clamps
				// fillAmount to 0..1, so values past either end show empty or full.
				float fs = 1 / (float)rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].ReloadTime *
										(rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].reloadTimeTemp + rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].ReloadTime - Time.time);
				HUD_AmmoReload.fillAmount = 1 - fs;

                // While reloading the ammo bar shows empty rather than the remaining count.
                if (rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].Reloading) {
                    HUD_AmmoStatus.fillAmount = 0;
                } else {
					// The ints are multiplied by 1f before dividing, so the ratio is not
					// truncated; 3 of 10 rounds gives 0.3 rather than 0.
					HUD_AmmoStatus.fillAmount = (int)rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].Ammo * 1f / (int)rootplayermanager.weaponhandler.weaponcontroller.WeaponLists[rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon].AmmoMax;
								}
			}
		}
	}

	/// <summary>
	/// Every call writes canfire and inMinfiredistance into static ControllerSingleton flags, so
	/// the last character to call this decides their values.
	/// </summary>
	public void ManuAttackVFX(bool manucontrolling, bool canfire, bool inMinfiredistance, bool showFiringTarget)
	{
        ControllerSingleton.b_ManuAtkCanNotFire = canfire;
        ControllerSingleton.b_ManuAtkInZone = inMinfiredistance;

        if (rootactor != null && rootactor.m_FiringTarget != null)
        {
            // The firing-target marker shows only when all three of canfire, inMinfiredistance and
            // showFiringTarget are true.
            rootactor.m_FiringTarget.gameObject.SetActive(canfire && inMinfiredistance && showFiringTarget);
        }

        if (manucontrolling) {
			if(VFX_AnimingHelp)
			{
				// The helper is re-anchored to the turret on each call in case the turret has
				// moved relative to the character.
				VFX_AnimingHelp.transform.localPosition = rootactor.m_Turret.transform.localPosition;
				if(inMinfiredistance)
				{
					// The default aim is the firing target, flattened to the helper's own height
					// so LookAt turns it only around the vertical axis.
					Vector3 vec3 = new Vector3(rootactor.m_FiringTarget.position.x, VFX_AnimingHelp.transform.position.y, rootactor.m_FiringTarget.position.z);
                    // A weapon whose FacingRotateRate is under 1 aims along the raw manual stick
                    // direction instead, with its x and y mapped to world x and z.
                    if ((float)rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().FacingRotateRate < 1)
                    {
                        vec3 = VFX_AnimingHelp.transform.position + new Vector3((float)ControllerSingleton.manuFireDirection.x, 0, (float)ControllerSingleton.manuFireDirection.y);
                    }
                    else if(rootactor.m_LockingTarget && !canfire)
                    {
                        vec3 = new Vector3(rootactor.m_LockingTarget.position.x, VFX_AnimingHelp.transform.position.y, rootactor.m_LockingTarget.position.z);
                    }
                    VFX_AnimingHelp.transform.LookAt(vec3);

                }
                else if (rootactor.m_LockingTarget)
				{
					Vector3 vec3 = new Vector3(rootactor.m_LockingTarget.position.x, VFX_AnimingHelp.transform.position.y, rootactor.m_LockingTarget.position.z);
					VFX_AnimingHelp.transform.LookAt(vec3);
				}
				else
				{
					VFX_AnimingHelp.transform.localRotation = Quaternion.identity;
				}
				// SetActive(canfire) runs again further down, so the helper's final visibility in
				// this branch follows canfire.
				VFX_AnimingHelp.SetActive(inMinfiredistance);
			}

            if (VFX_AnimingHelp2)
            {
                VFX_AnimingHelp2.SetActive(inMinfiredistance);
            }

            if (VFX_NotManualAttaking)
			{
				VFX_NotManualAttaking.SetActive(!canfire);
			}

            if (VFX_CanManualAttaking) {
				// The can-attack effect is also hidden while ControllerSingleton.b_ActivePressing
				// is set.
				VFX_CanManualAttaking.SetActive(canfire && !ControllerSingleton.b_ActivePressing);
			}
            if (VFX_AnimingHelp)
            {
                VFX_AnimingHelp.SetActive(canfire);
            }
        } else {
            if (VFX_NotManualAttaking)
            {
                VFX_NotManualAttaking.SetActive(false);
            }
            if (VFX_CanManualAttaking)
            {
                VFX_CanManualAttaking.SetActive(false);
            }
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
    /// Spawns at most one rolling effect per roll; ResetRoll clears the latch. Any earlier instance
    /// goes back to the VFX pool first.
    /// </summary>
    public void SpawnRollingVFX(Transform parent, Vector3 pos)
    {
        if (rollvfxSpawned)
        {
            return;
        }
        if (rollingvfx)
        {
            ObjectPoolSingleton.DespawnObject(PoolType._VFX, rollingvfx);
        }
        // Created with no parent and then re-parented, so it keeps the world position pos while
        // following parent afterward.
        rollingvfx = ObjectPoolSingleton.Instantiate(PoolType._VFX, RollingVFX, pos, Quaternion.identity, null);
        rollingvfx.transform.parent = parent;
        rollvfxSpawned = true;
    }

    public void ResetRoll()
    {
        if (rollvfxSpawned)
        {
            rollvfxSpawned = false;
        }
    }

    /// <summary>
    /// Tints the health bar fill with the given colour. It requires the child path to exist,
    /// because Find returns null otherwise and GetComponent would then throw.
    /// </summary>
    public void InitialHUD(Color c)
	{
		if (!Inz) {
			Initial();
		}

        HUD_HP.transform.Find("Slider/Fill Area/Fill").GetComponent<UnityEngine.UI.Image>().color = c;
	}

	/// <summary>
	/// Applies a hero look through Outlook_Manager, then caches the character's renderers for later
	/// tint and shader changes. An outlookid of 0 picks the default heroid × 100 + 1, so hero 7
	/// uses 701.
	/// </summary>
	public void InitialOutlook(int heroid, int outlookid, string preName = "MESH_Player_")
	{
		if(!Inz)
		{
			Initial();
		}
		
		if(Outlook_Manager.instance != null)
		{
			if(outlookid == 0)
			{
				outlookid = heroid * 100 + 1;
			}
			Outlook_Manager.instance.Change(heroid, outlookid, m_Mesh, preName);
        }

        // Checking for one renderer first makes sure the array has an element before
        // skinnedmesh[0] is read.
        if (rootactor.m_Character.GetComponentInChildren<SkinnedMeshRenderer>())
        {
            skinnedmesh = rootactor.m_Character.GetComponentsInChildren<SkinnedMeshRenderer>();
            // Reading .material gives the renderer its own material instance in Unity, so shader
            // changes here affect only this character.
            shader_NormalOutline = skinnedmesh[0].material.shader;
        }
        if (rootactor.m_Character.GetComponentInChildren<MeshRenderer>())
        {
            mesh = rootactor.m_Character.GetComponentsInChildren<MeshRenderer>();

        }

        if (skinnedmesh != null)
        {
            // The main player keeps its own shaders; only other characters get the enemy outline
            // here.
            if (rootactor == GamePlaySingleton.mainplayerroot)
            {
                return;
            }
            for (int i = 0; i < skinnedmesh.Length; i++)
            {
                // For Enemy-camp characters each material's shader is replaced, then the main
                // material, so multi-material meshes are fully outlined.
                if (shader_EnemyOutline && skinnedmesh[i].material.shader != shader_EnemyOutline && rootactor.playerCamp == PlayerCamp.Enemy)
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

    /// <summary>
    /// Must run after playerFightStatus is filled, because the hero level indexes
    /// GamePlaySingleton.color_level and must be within that array's range.
    /// </summary>
    public void InitialShadowColor()
    {
        if (!Inz)
        {
            Initial();
        }
        if (ShadowMesh)
        {
            ShadowMesh.material.color = GamePlaySingleton.color_level[(int)rootactor.playerFightStatus.playerstatus.Obm_heroLevel];
        }
        if (TargetColorRender)
        {
            TargetColorRender.color = GamePlaySingleton.color_level[(int)rootactor.playerFightStatus.playerstatus.Obm_heroLevel];
        }
    }
    /// <summary>
    /// Turns every Image and Text under HUD_HP black. GetComponentsInChildren without
    /// includeInactive skips inactive children, so those keep their colour.
    /// </summary>
    public void DarkAllHUD() {
        Image[] images = HUD_HP.transform.GetComponentsInChildren<UnityEngine.UI.Image>();
        for (int i = 0; i < images.Length; i++) {
            images[i].color = Color.black;
        }
        Text[] texts = HUD_HP.transform.GetComponentsInChildren<UnityEngine.UI.Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = Color.black;
        }
    }

    /// <summary>
    /// Sets only the displayed name; herolevel is not read here.
    /// </summary>
    public void InitialCharacterHUD(string playername, int herolevel)
	{
		HUD_PlayerName.text = playername;
	}

	/// <summary>
	/// Creates one instance of each prefab at the parent's position and attaches it. Calling this
	/// twice creates duplicates.
	/// </summary>
	public void InitialAllFriendVFX(Transform parent)
	{ 
		if(VFX_OnFriendsInDarkRain != null && VFX_OnFriendsInDarkRain.Length > 0)
		{
			for(int i = 0; i < VFX_OnFriendsInDarkRain.Length; i++)
			{
				GameObject obj = GameObject.Instantiate(VFX_OnFriendsInDarkRain[i], parent.position, Quaternion.identity) as GameObject;
				obj.transform.parent = parent;
			}
		}
	}

	/// <summary>
	/// Movement and firing target meshes show only when this component belongs to the main player's
	/// root object.
	/// </summary>
	public void InitialCharacterTargetMesh()
	{
		if(GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.transform == transform.root)
		{
			ShowHideTargetMesh(true);
		}else
		{
			ShowHideTargetMesh(false);
		}
	}

    /// <summary>
    /// SetActive is called only when the state actually differs.
    /// </summary>
    public void ShowHideSelfExploreVFX(bool show)
    {
        if(VFX_NPCselfExplore && VFX_NPCselfExplore.activeSelf != show)
        {
            VFX_NPCselfExplore.SetActive(show);
        }
    }


	/// <summary>
	/// Both target meshes must be assigned, because neither reference is null-checked.
	/// </summary>
	public void ShowHideTargetMesh(bool show)
	{
		if(mesh_MoveTarget.activeSelf != show)
		{
			mesh_MoveTarget.SetActive(show);
		}

		if(mesh_FireTarget.activeSelf != show)
		{
			mesh_FireTarget.SetActive(show);
		}
	}

	/// <summary>
	/// Creates the healing effect once under m_FacingMain, then re-runs the stealth update with the
	/// actor's current covered and forced-visible state.
	/// </summary>
	public void ShowHideHealingVFX(bool show)
	{
        if(VFX_OnHealing == null)
        {
            return;
        }
		if(show)
		{
			if(!vfx_onhealing)
			{
				vfx_onhealing = GameObject.Instantiate(VFX_OnHealing, rootactor.m_FacingMain.position, Quaternion.identity) as GameObject;
				vfx_onhealing.transform.parent = rootactor.m_FacingMain;
                UnderCoveredOrNot(rootactor.b_IamUnderCovered && !rootactor.b_forceShowUp);
            }
		}else
		{
			if(vfx_onhealing)
			{
				Destroy(vfx_onhealing);
			}
		}
	}

	/// <summary>
	/// Showing always replaces any existing instance. The ScenePropComponent marks the effect as a
	/// prop, so stealth can hide it and ResetAsJustDead can destroy it. A positive destorytime also
	/// schedules its destruction.
	/// </summary>
	public void ShowHideSupperVFX(bool show, float destorytime = 0)
	{
        if (VFX_OnSuper == null)
        {
            return;
        }
		if(show)
		{
			if(vfx_onsuper)
			{
				Destroy(vfx_onsuper);
				vfx_onsuper = null;
			}
			if(!vfx_onsuper && rootactor)
			{
				vfx_onsuper = GameObject.Instantiate(VFX_OnSuper, rootactor.m_FacingMain.position, Quaternion.identity) as GameObject;
				vfx_onsuper.transform.parent = rootactor.m_FacingMain;
                vfx_onsuper.AddComponent<ScenePropComponent>();
                UnderCoveredOrNot(rootactor.b_IamUnderCovered && !rootactor.b_forceShowUp);
                if (destorytime > 0 )
				{
                    Destroy(vfx_onsuper, destorytime);
				}
			}
		}else
		{
			if(vfx_onsuper)
			{
				Destroy(vfx_onsuper);
			}
		}
	}

    /// <summary>
    /// Destroys the object of every active ScenePropComponent under this transform, then every
    /// tracked prop in propsOnMe, and empties the list so later reveals do not touch them.
    /// </summary>
    public void ResetAsJustDead()
    {
        if (GetComponentInChildren<ScenePropComponent>())
        {
            ScenePropComponent[] componts = GetComponentsInChildren<ScenePropComponent>();
            foreach (ScenePropComponent c in componts)
            {
                if (c)
                {
                    Destroy(c.gameObject);
                }
            }
        }
        if (propsOnMe != null && propsOnMe.Count > 0)
        {
            for (int m = 0; m < propsOnMe.Count; m++)
            {
                if (propsOnMe[m] != null)
                {
                    Destroy(propsOnMe[m].gameObject);
                }
            }
            propsOnMe.Clear();
        }
    }

    /// <summary>
    /// The first branch applies when a main player exists, this is another character, and the tags
    /// differ, meaning an opposing viewer. There, stealth hides or shows renderers, the HUD and
    /// props. In every other case only shaders change.
    /// </summary>
    public void UnderCoveredOrNot(bool covered)
	{
        if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.transform != transform.root && !GamePlaySingleton.mainplayerroot.CompareTag(rootactor.transform.tag))
        {
            if (!covered)
            {
                if (propsOnMe != null && propsOnMe.Count > 0)
                {

                    for (int m = 0; m < propsOnMe.Count; m++)
                    {
                        if (propsOnMe[m] != null && !propsOnMe[m].gameObject.activeSelf)
                        {
                            propsOnMe[m].gameObject.SetActive(true);
                        }
                    }
                    // Props destroyed since they were collected become null and are pruned here.
                    propsOnMe.RemoveAll(item => item == null);
                }

                // Renderers are re-enabled only when the HUD was hidden, so this runs once per
                // reveal rather than on every call.
                if (!HUD_HP.activeSelf)
                {
                    HUD_HP.SetActive(true);
                    if (hud_3v3lifenum)
                    {
                        hud_3v3lifenum.gameObject.SetActive(true);
                    }
                    if (skinnedmesh != null)
                    {
                        for (int i = 0; i < skinnedmesh.Length; i++)
                        {
                            skinnedmesh[i].enabled = true;
                            if (shader_EnemyOutline && skinnedmesh[i].material.shader != shader_EnemyOutline && rootactor.playerCamp == PlayerCamp.Enemy)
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
                        for (int m = 0; m < mesh.Length; m++)
                        {
                            // Meshes whose parent is tagged Bullet are left alone in both
                            // directions.
                            if (mesh[m].transform.parent.tag == "Bullet")
                            {
                                continue;
                            }
                            mesh[m].enabled = true;
                        }
                    }
                }
            }
            else if (rootactor.playerType == PlayerType.Human || rootactor.playerType == PlayerType.NPC)
            {
                if (rootactor.GetComponentInChildren<ScenePropComponent>())
                {
                    ScenePropComponent[] componts = rootactor.GetComponentsInChildren<ScenePropComponent>();
                    // Each covered call appends the current props again, so entries can repeat;
                    // the loop below checks activeSelf and tolerates repeats.
                    propsOnMe.AddRange(componts);
                }

                if (propsOnMe != null && propsOnMe.Count > 0)
                {
                    for (int m = 0; m < propsOnMe.Count; m++)
                    {
                        if (propsOnMe[m] != null && propsOnMe[m].gameObject.activeSelf)
                        {
                            propsOnMe[m].gameObject.SetActive(false);
                        }
                    }
                }
                // DestroyImmediate is needed because Find returns the first match. A deferred
                // Destroy would leave the object in place, and the loop would find it again and
                // never end.
                while (transform.Find("Patricle_XuanZeTarget(Clone)") != null)
                {
                    DestroyImmediate(transform.Find("Patricle_XuanZeTarget(Clone)").gameObject);
                }
                // The HUD's active state again gates this, so renderers are disabled once per
                // transition.
                if (HUD_HP.activeSelf)
                {
                    HUD_HP.SetActive(false);
                    // A human non-AI actor's moving target is hidden too, so it cannot reveal the
                    // position.
                    if (rootactor.playerType == PlayerType.Human && !rootactor.b_IamAI)
                    {
                        rootactor.m_MovingTarget.gameObject.SetActive(false);
                    }
                    if (hud_3v3lifenum)
                    {
                        hud_3v3lifenum.gameObject.SetActive(false);
                    }
                    if (skinnedmesh != null)
                    {
                        for (int i = 0; i < skinnedmesh.Length; i++)
                        {
                            skinnedmesh[i].enabled = false;
                            if (shader_EnemyOutline && skinnedmesh[i].material.shader != shader_EnemyOutline && rootactor.playerCamp == PlayerCamp.Enemy)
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
                        for (int m = 0; m < mesh.Length; m++)
                        {
                            if (mesh[m].transform.parent.tag == "Bullet")
                            {
                                continue;
                            }
                            mesh[m].enabled = false;
                        }
                    }
                }
            }
        }
        else {

            if (skinnedmesh != null)
            {
                for (int i = 0; i < skinnedmesh.Length; i++)
                {
                    if (!covered)
                    {
                        // Revealed Blue-camp renderers return to the shader captured in
                        // InitialOutlook, and Enemy-camp ones to the enemy outline.
                        if (shader_NormalOutline && skinnedmesh[i].material.shader != shader_NormalOutline && rootactor.playerCamp == PlayerCamp.Blue)
                        {
                            for (int m = 0; m < skinnedmesh[i].materials.Length; m++)
                            {
                                if (skinnedmesh[i].materials[m].shader != shader_NormalOutline)
                                {
                                    skinnedmesh[i].materials[m].shader = shader_NormalOutline;
                                }
                            }
                            skinnedmesh[i].material.shader = shader_NormalOutline;
                        }
                        else if (shader_EnemyOutline && skinnedmesh[i].material.shader != shader_EnemyOutline && rootactor.playerCamp == PlayerCamp.Enemy)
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
                    else if (covered && shader_UnderCover && rootactor.playerType == PlayerType.Human)
                    {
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
            {
                for (int i = 0; i < mesh.Length; i++)
                {
                    if (mesh[i] == null || mesh[i].transform.parent.tag == "Bullet" || mesh[i].tag == "Fx")
                    {
                        return;
                    }
                    if (!covered && shader_NormalOutline)
                    {
                        if (mesh[i].material.shader != shader_NormalOutline)
                        {
                            if (shader_NormalOutline && mesh[i].material.shader != shader_NormalOutline && rootactor.playerCamp == PlayerCamp.Blue)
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
                            else if (shader_EnemyOutline && mesh[i].material.shader != shader_EnemyOutline && rootactor.playerCamp == PlayerCamp.Enemy)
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
	/// Only sets the target value; Update animates HUD_HP_Back toward it.
	/// </summary>
	public void ShowHPStatus(float hp)
	{
		HUD_HP_Real.value = hp;
	}

	/// <summary>
	/// A hit tints every skinned mesh reddish and restarts the 0.08 s timer. On the first hit of a
	/// window with positive delta, the back bar is set to delta / initialhp × 100; delta 30 with
	/// initialhp 200 gives 15. Without skinned meshes nothing changes, including the timer.
	/// </summary>
	public void GetHitVFX(bool hit, float delta, float initialhp)
	{
        if (skinnedmesh != null)
        {
            for (int i = 0; i < skinnedmesh.Length; i++)
            {
                if (hit)
                {
                    skinnedmesh[i].material.color = new Color32(255, 132, 132, 255);
                    if (delta > 0)
                    {
                        if (timer_GetHit == 0)
                        {
                            if (HUD_HP_Back)
                            {
                                HUD_HP_Back.value = delta * 1f / initialhp * 100;
                            }
                        }
                    }
                    timer_GetHit = Time.time + 0.08f;
                }
                else
                {
                    skinnedmesh[i].material.color = Color.white;
                }
            }
        }
	}

	//如果是联机模式，就没有武器特效了
	public void SpawnFireSoundVFX()
	{
		// Creates a new instance on each shot, attached to the character; nothing here removes it.
		if(weaponSoundRange != null && !GamePlaySingleton.b_ConnectNetwork)
		{
			GameObject obj = GameObject.Instantiate(weaponSoundRange, rootactor.m_Character.transform.position, Quaternion.identity) as GameObject;
			obj.transform.parent = rootactor.m_Character.transform;
		}
	}
	

	public void LaughAfterKillSomeone()
	{
		if(SFX_KillSomeone != null && SFX_KillSomeone.Length > 0)
		{
            if (audioSource)
            {
                // The int overload of Random.Range excludes its upper bound, so any clip index
                // from 0 to Length − 1 can be chosen.
                audioSource.PlayOneShot(SFX_KillSomeone[Random.Range(0, SFX_KillSomeone.Length)]);
            }
        }
	}
    //刚找到锁定目标时候出现的特效
    GameObject lockingvfx;
    public Transform lasttarget;
    /// <summary>
    /// A null target hides the marker. A target whose root manager is under cover or
    /// force-invisible also hides it and clears lasttarget. The first valid target creates the
    /// marker under it; a different later target reuses it, restarts its particles and moves it.
    /// The same target changes nothing.
    /// </summary>
    public void ControlLockingTargetOnTarget(Transform target)
    {
        if (target)
        {
            if (target.root.GetComponent<ROOTPlayerManager>())
            {
                ROOTPlayerManager rpm = target.root.GetComponent<ROOTPlayerManager>();
                if (rpm.b_IamUnderCovered || rpm.b_Skill_ForceInvisiable)
                {
                    lasttarget = null;
                    if (lockingvfx != null && lockingvfx.activeSelf)
                        lockingvfx.SetActive(false);
                    return;
                }
            }
            if (LockingFireTargetVFX != null && lockingvfx == null)
            {
                // If the previous target was destroyed, the marker was destroyed with it as its
                // child and compares equal to null, so a fresh one is created here.
                lockingvfx = GameObject.Instantiate(LockingFireTargetVFX, target.position, Quaternion.identity) as GameObject;
                lockingvfx.transform.parent = target;

                lasttarget = target;
                if (audioSource && SFX_LockedSomeone)
                {
                    audioSource.PlayOneShot(SFX_LockedSomeone);
                }
            }
            else if(lockingvfx!=null&&lasttarget!=target)
            {
                lasttarget = target;
                lockingvfx.SetActive(true);
                ParticleSystem[] particlessystems1 = lockingvfx.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particle in particlessystems1)
                    particle.Play(true);
                if (audioSource && SFX_LockedSomeone)
                {
                    audioSource.PlayOneShot(SFX_LockedSomeone);
                }
                lockingvfx.transform.parent = target;
                // Zeroing the local position after re-parenting centres the reused marker on the
                // new target.
                lockingvfx.transform.localPosition = Vector3.zero;
            }

        }
        else
        {
            lasttarget = null;
            if (lockingvfx != null && lockingvfx.activeSelf)
                lockingvfx.SetActive(false);
        }
    }

    /// <summary>
    /// The badge appears from three kills. The index is kills − 3, clamped to the sprite range, and
    /// particle size grows by 5 per step. With five kills, index 2 selects sprite 2 and size 20;
    /// with ten kills and four sprites, index 3 gives size 25.
    /// </summary>
    public void Check_ContinueKills(int continuekills)
    {
        if (HUD_ContinueKill)
        {
            HUD_ContinueKill.gameObject.SetActive(continuekills >= 3);
            if (continuekills >= 3)
            {
                int index = continuekills - 3;
                index = Mathf.Clamp(index, 0, sprite_ContinueKills.Length - 1);
                HUD_ContinueKill.sprite = sprite_ContinueKills[index];

                if (particle_ContinumKill)
                {
                    particle_ContinumKill.startSize = 10 + 5 * index;
                    // Requires rootplayermanager, so it depends on Initial having cached it; the
                    // streak colour changes only for Enemy-tagged players.
                    if (rootplayermanager.tag == "Enemy")
                    {
                        particle_ContinumKill.startColor = new Color(255, 0, 100, 255);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the coin prefab at the character's position with no parent, so it stays in the world
    /// after the character is removed.
    /// </summary>
    public void PopCoins_WhenKilled()//死亡时爆金币
    {
        Instantiate(VFX_CoinsWhenKilled, rootactor.m_Character.position, Quaternion.identity);
    }
}
