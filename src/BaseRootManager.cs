/*
 * Central hub of one character. It holds references to every component of that character, and its
 * Awake finds the scene's GamePlayManager and hands itself to each assigned component through
 * InitialRootManager. The components then reach one another and the shared state flags through
 * this object rather than through direct links. Revive, initialisation, animation and damage code
 * all read and write the status flags kept here.
 */
using UnityEngine;

/// <summary>
/// Unity adds these two components to the object if they are missing, but the timerManager and
/// networkListener fields still rely on inspector assignment, since OnAwake only wires fields that
/// are set.
/// </summary>
[RequireComponent(typeof(BaseNetworkListener))]
[RequireComponent(typeof(BaseTimerManager))]
public class BaseRootManager : MonoBehaviour {

	public Transform m_MasterController;
	public Transform m_CharacterMain;
	public Collider m_CollisionMain;
	public Transform m_FacingMain;//是指角色面朝向，只控制旋转，而移动由rigidbody解决。
	public Transform m_Turret;
	public Transform m_MovingTarget;//用来指示移动方向！同时Turret是TargetTrans的子物体。轮盘控制的对象。利用此物体的transform.forward成员来记录用户要移动的方向。
	public Transform m_FiringTarget;//是Turret的子物体，用来表示指示拖拽形成的开火点，未触发，就不显示；触发后显示在开火点上。
	/// <summary>
	/// Reached only through the AttakTargetRoot property.
	/// </summary>
	private BaseRootManager attackTargetRoot;
	public Transform m_LockingTarget;

	public BasePlayerInputDetector playerInputDetector; 
	public BaseRobotAIDetector robotAIDetector;
	public BaseTimerManager timerManager;
	public BasePessiveSkillDetector pessiveskillDetector; // HP/EnergyNum Changed
	public BaseCollisionDetector collisionDetector;
	public BaseNetworkListener networkListener;
	public BaseStatusListener statusListener;

	public BaseMainController mainController; 
	public BaseDamageController damageController; //更新载体endHP值。
	public BaseTargetController targetController;
	public BaseStatusController statusController;
	public BaseEffectController effectController; //类似HP条的UI元素，依据一定对象。
	public BaseAnimatorController animatorController;
	public BaseSkillController skillController;
	public BaseSkillResultController skillresultController;
	public BaseWeaponController weaponController;
	public BaseTransmitController transmitController;
	public BaseObjectsOnBodyController objectsOnBodyController;

	public BaseMovementController movementController;

	//与宠物相关的
	public BaseMultiplePlayerFightingStatus playerFightStatus;
	public BaseTurretHandler turretHandler;
	/// <summary>
	/// Whole-number timestamp reached through LastDeadTimestamp.
	/// </summary>
	private int lastDeadTimeStamp = 0;
	//是否强制攻击目标
	public bool b_ForceChaseTarget = false;
	public BaseRootManager AttakTargetRoot{
		get { return attackTargetRoot; }
		set { attackTargetRoot = value; }
	}
	public Transform LockingTarget{
		get { return m_LockingTarget; }
		set { m_LockingTarget = value; }
	}
	public int LastDeadTimestamp{
		get{ return lastDeadTimeStamp;  }
		set{ lastDeadTimeStamp = value; }
	}

    /// <summary>
    /// Holds the first GamePlayManager found in the scene, or null when none exists.
    /// </summary>
    public GamePlayManager gameplaymanager { get; set; }


    void Awake(){
		OnAwake ();
	}

	/// <summary>
	/// Runs in Awake so that components' Start methods can already use baseRootManager; for example
	/// BaseDamageController.Start reads its name and transform. Unassigned fields are skipped.
	/// </summary>
	public void OnAwake(){
        gameplaymanager = (GamePlayManager)(FindObjectOfType(typeof(GamePlayManager)));
		if (playerInputDetector) {
			playerInputDetector.InitialRootManager (this);
		}
		if (robotAIDetector) {
			robotAIDetector.InitialRootManager (this);
		}
		if (timerManager) {
			timerManager.InitialRootManager (this);
		}
		if (pessiveskillDetector) {
			pessiveskillDetector.InitialRootManager (this);
		}
		if (collisionDetector) {
			collisionDetector.InitialRootManager (this);
		}
		if (networkListener) {
			networkListener.InitialRootManager (this);
		}
		if (statusListener) {
			statusListener.InitialRootManager (this);
		}
		if (mainController) {
			mainController.InitialRootManager (this);
		}
		if (damageController) {
			damageController.InitialRootManager (this);
		}
		if (targetController) {
			targetController.InitialRootManager (this);
		}
		if (statusController) {
			statusController.InitialRootManager (this);
		}
		if (effectController) {
			effectController.InitialRootManager (this);
		}
		if (animatorController) {
			animatorController.InitialRootManager (this);
		}
		if (skillController) {
			skillController.InitialRootManager (this);
		}
		if (skillresultController) {
			skillresultController.InitialRootManager (this);
		}
		if (weaponController) {
			weaponController.InitialRootManager (this);
		}
		if (transmitController) {
			transmitController.InitialRootManager (this);
		}
		if (objectsOnBodyController) {
			objectsOnBodyController.InitialRootManager (this);
		}
		if (movementController) {
			movementController.InitialRootManager (this);
		}
		if (playerFightStatus) {
			playerFightStatus.InitialRootManager (this);
		}
		if (turretHandler) {
			turretHandler.InitialRootManager (this);
		}
	}



	#region Transfer Signals
	/// <summary>
	/// Initialisation sets NOT_Start, revive sets JUST_Revived, and the animator stops updating
	/// while this is DEAD.
	/// </summary>
	public FightingCharacterStatus characterstatus;
	public Species playerSpecies;
	public PlayerType playerType;
	public PlayerCamp playerCamp;
	/// <summary>
	/// Decides which input detector InitialComponent destroys and whether the fight status counts
	/// the character as mine.
	/// </summary>
	public ControlType controlType;
	/// <summary>
	/// Copied into the fight status, and it alone decides whether the target controller gets AI
	/// patrol data.
	/// </summary>
	public bool b_IamAI = false;
	public int AI_IQ = 1;
	/// <summary>
	/// Copied into the fight status during initialisation; -1 is the default.
	/// </summary>
	public int m_BossTier = -1;
	public bool b_connected = true;
	/// <summary>
	/// Cleared on revive; b_IamReallyDead, by contrast, makes the animator skip updates.
	/// </summary>
	public bool Iamdying = false;
	public bool b_IamReallyDead = false;
	public bool b_inFiring = false;
	public bool b_inReloading = false;
	public bool b_inMoving = false;
	public bool b_HoldFire = false;
	public bool b_inRolling = false;
	public bool b_CharacterFacingWall = false;
	public bool b_TurretFiringWall = false;
	/// <summary>
	/// Revive clears this and b_forceShowUp.
	/// </summary>
	public bool b_IamUnderCovered = false;
	public bool b_forceShowUp = false;
	public bool b_Skill_ForceInvisiable = false;
	public bool b_Skill_PessiveBreakable = false;
	public bool b_Skill_ActiveBreakable = false;

	#endregion

}
