/*
 * Drives a character's on-screen indicators. It toggles and tints the minimap icon, names the
 * character and hooks up its camera bar when the HUD is set up, and pushes HP values to the HUD
 * energy bar. The remaining virtual methods are empty hooks for subclasses to fill in. Every
 * method reaches other parts of the character through the baseRootManager reference that its root
 * manager hands in during Awake.
 */
using UnityEngine;

public class BaseEffectController : BaseController {
	public HUD_CharacterHandler HUD_CharacterHandler;

	[SerializeField]
	[Header("------角色头顶跟随谁")]
	public GameObject HUDFollowObject;
	[SerializeField]
	[Header("------小地图头像")]
	public SpriteRenderer HUD_MiniMapIcon;
	/// <summary>
	/// Tint for enemy-camp minimap icons; every other camp keeps plain white in
	/// InitialCharacterHUD.
	/// </summary>
	public Color Color_EnemyMinimapIcon = new Color(1f,0.5f,0.5f,1f);
	[SerializeField]
	[Header("------角色目标体mesh")]
	public GameObject mesh_MoveTarget; // movement target mesh-arrow
	public GameObject mesh_FireTarget; // firing target mesh-point
	public Transform m_Mesh; // the main mesh body of this character;

	//是否展示小地图上的头像
	public virtual void ShowHideMiniMapIcon(bool show){
		// Unity's null check on the renderer lets characters without a minimap icon call this
		// without error.
		if (HUD_MiniMapIcon) {
			HUD_MiniMapIcon.gameObject.SetActive (show);
		}
	}
	public virtual void OverrideMeshTexture(Texture t){}
	public virtual void InitialOutlook(int heroid,int outlookid,float size,string preName){}
	public virtual void ManuAttackVFX(bool manucontrolling,bool canfire,bool inMinfiredistance,bool showFiringTarget){}
	//生成翻滚时的残影VFX
	public virtual void SpawnRollingVFX(Transform parent,Vector3 pos){}
	public virtual void ResetRoll(){}
	public virtual void InitialShadowColor(){}
	public virtual void InitialCharacterHUD(){
		// Each call appends the name again, e.g. "Hero" becomes "Hero_P1" and then "Hero_P1_P1",
		// so the setup should run once per character; it needs m_PlayerName to be filled in first.
		baseRootManager.name += "_" + baseRootManager.playerFightStatus.playerstatus.m_PlayerName;
		baseRootManager.gameplaymanager.cameramain.Cam_Bar.Initial (baseRootManager);
		if (HUD_MiniMapIcon) {
			HUD_MiniMapIcon.color = baseRootManager.playerCamp == PlayerCamp.Enemy ? Color_EnemyMinimapIcon : Color.white;
		}
		ShowHideMiniMapIcon (true);
	}
	public virtual void InitialAllFriendVFX(Transform parent){}
	public virtual void InitialCharacterTargetMesh(){}
	//是否展示自爆的特效
	public virtual void ShowHideSelfExploreVFX(bool show){}
	//是否展示治疗的特效
	public virtual void ShowHideHealingVFX(bool show){}
	//Its my turn to dominate the game. (activity or not.)
	public virtual void ShowHideSupperVFX(bool show,float destorytime = 0){}
	public virtual void ResetAsJustDead(){}
	//Show HUD status 
	public virtual void UnderCoveredOrNot(bool covered){}
	public virtual void ShowHPStatus(float hp){
		if (HUD_CharacterHandler) {
			// HP is truncated toward zero for the bar, so 57.9 shows as 57.
			HUD_CharacterHandler.energyBar.SetValueCurrent ((int)hp);
		}
	}
	public virtual void GetHitVFX(bool hit,float delta,float initialhp){}//不用了
	public virtual void ControlLockingTargetOnTarget(Transform target){}
	public virtual void Check_ContinueKills(int continuekills){}

	//Coins pop when killed or kill a monster/boss
	public virtual void PopCoins_WhenKilled(){}
	//played after killing others
	public virtual void LaughAfterKillSomeone(){}
	public virtual void SpawnOnDeath(){}
	public virtual void SpawnOnAwake(){}
	public virtual void SpawnOnCrazy(){}
}
