using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of a fighter of the older rig (ROOTPlayerManager, ROOTBossManager), the sibling of
/// BaseRootManager: the fighter's transforms, its flags and the objects it has put in the scene.
/// Its network side is the NetworkActor on the same object. The virtual hooks are filled by the
/// subclasses, which call the base after their own work.
/// </summary>
public class Actor : MonoBehaviour {

	public Transform m_Character;
	public Transform m_FacingMain;
	public Transform m_Turret;
	public Transform m_MovingTarget;
	public Transform m_FiringTarget;
	/// <summary>
	/// What the fighter aims at; set while playing.
	/// </summary>
	[System.NonSerialized] public Transform m_LockingTarget;
	public Transform m_MainController;
	public GameObject heroCinematicPrefab;

	[HideInInspector] public GamePlayManager gameplaymanager;
	[HideInInspector] public MulitplePlayerFightingStatus playerFightStatus;
	[HideInInspector] public NetworkActor networkActor;
	/// <summary>
	/// PhotonNetwork.ServerTimestamp of the last death sent, 0 before any.
	/// </summary>
	[HideInInspector] public int lastDeadTimeStamp = 0;

	[HideInInspector] public List<LittleAnimalTargetHandler> m_littleAnimals = new List<LittleAnimalTargetHandler>();
	[HideInInspector] public List<ExtraPrefabBaseHandler> m_sceneProps = new List<ExtraPrefabBaseHandler>();
	int lastAnimalId = 0;
	int lastPropId = 0;

	#region Transfer Signals
	public FightingCharacterStatus characterstatus;
	public PlayerType playerType;
	public PlayerCamp playerCamp;
	public bool b_IamAI = false;
	public int AI_IQ = 1;
	public bool b_connected = true;
	public bool Iamdying = false;
	public bool b_IamReallyDead = false;
	public bool b_inFiring = false;
	public bool b_inReloading = false;
	public bool b_inMoving = false;
	public bool b_HoldFire = false;
	public bool b_inRolling = false;
	public bool b_CharacterFacingWall = false;
	public bool b_TurretFiringWall = false;
	public bool b_IamUnderCovered = false;
	public bool b_forceShowUp = false;
	public bool b_ForceChaseTarget = false;
	public bool b_Skill_ForceInvisiable = false;
	public bool b_Skill_PessiveBreakable = false;
	public bool b_Skill_ActiveBreakable = false;
	#endregion

	public virtual void Roll(){}
	public virtual void ShowHideSupperVFX(bool show, float destorytime = 0f){}
	public virtual void ChargingSkillPower(int damage){}
	public virtual void GetHitBySkill(ItemBase item, bool senderIsMe){}
	public virtual void TransmitRemoveLittleAnimal(int ownerID, int animalId){}
	public virtual void TransmitSyncEscortMaxDistance(float dis){}
	public virtual void TransmitSyncPennonFlagBelong(int[] flagbelong){}
	public virtual void TransmitCareerFlagBelongsLocally(int[] flagbelong){}

	/// <summary>
	/// Applies the scene item with this id to this fighter and takes it out of the scene; an id no
	/// longer in the scene (already picked up) does nothing.
	/// </summary>
	public void ItemHittedLocally(int itemid, bool isMine){
		ItemBase item = gameplaymanager.m_items.Find(i => i != null && i.id == itemid);
		if (item == null) {
			return;
		}
		GetHitBySkill(item, isMine);
		gameplaymanager.RemoveItemInScene(item);
	}

	/// <summary>
	/// Numbers the animal in the order this fighter spawned it (the same on every client), and lists
	/// it here and in the scene's list, which targeting reads.
	/// </summary>
	public void AddLittleAnimalInScene(LittleAnimalTargetHandler animal){
		lastAnimalId++;
		animal.animalId = lastAnimalId;
		m_littleAnimals.Add(animal);
		gameplaymanager.AddLittleAnimalInScene(animal);
	}

	public void RemoveAnimalInScene(int animalId){
		LittleAnimalTargetHandler animal = m_littleAnimals.Find(a => a != null && a.animalId == animalId);
		if (animal != null) {
			m_littleAnimals.Remove(animal);
			animal.GetComponent<BulletBaseManager>().Active(false);
		}
		m_littleAnimals.RemoveAll(a => a == null);
		gameplaymanager.RemoveAnimalInSceneList();
	}

	public void AddSceneProps(ExtraPrefabBaseHandler prop){
		lastPropId++;
		prop.prefabId = lastPropId;
		m_sceneProps.Add(prop);
	}

	/// <summary>
	/// Drops the prop from this fighter's list; a copy that is still standing (on the clients that
	/// did not break it) is broken here.
	/// </summary>
	public void RemoveSceneProp(int prefabId){
		ExtraPrefabBaseHandler prop = m_sceneProps.Find(p => p != null && p.prefabId == prefabId);
		m_sceneProps.RemoveAll(p => p == null || p == prop);
		if (prop != null && prop.HP > 0) {
			prop.HP = 0;
			prop.DeadLocally();
		}
	}
}
