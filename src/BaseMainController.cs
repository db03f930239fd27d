/*
 * Builds and resets a character from its root manager's components. InitialComponent first removes
 * the input detector that the control type makes useless. It then fills the fight status and
 * initialises damage, effect, movement, skill, target, weapon and animator in that fixed order,
 * and each step skips a component that is not assigned. Revive_To_InitialPosition restores
 * transforms, flags, speed, fire rate and timers, refills HP, and re-aims the camera for the local
 * player.
 */
using UnityEngine;

public class BaseMainController : BaseController {
	/// <summary>
	/// Uniform scale restored on the character body at each revive.
	/// </summary>
	public float initialScale = 1f;

	void Start () {
		Inherit_Start ();
	}

	void Update () {		
		Inherit_Update ();
	}

	/// <summary>
	/// A Player-controlled character becomes GamePlaySingleton.m_baseRootManager, which revive
	/// later compares against to decide on a camera reset. Player characters lose their AI detector
	/// and Robot characters lose their joystick input detector.
	/// </summary>
	public void InitialComponent(string playername,int heroid,int herooutlookid,float size,int herolevel,
		int basepoint,float heroms,float herohp,int spawnpointindex = 0,long playeruid = 0){
		//############################如果是玩家
		if ((int)baseRootManager.controlType == (int)ControlType.Player) {
			GamePlaySingleton.m_baseRootManager = baseRootManager;
			//如果是玩家控制，强制：停止AI侦测环境；玩家控制器不强制
			DestroyImmediate (baseRootManager.robotAIDetector, true);
		}
		//############################如果是AI程序控制
		else if ((int)baseRootManager.controlType == (int)ControlType.Robot) {
			//暂时不对AI进行摇杆事件控制
			DestroyImmediate (baseRootManager.playerInputDetector, true);
		}

		// Runs before the effect step because InitialCharacterHUD reads playerstatus.m_PlayerName,
		// which is set here, including the offline boss-name override.
		InitialComponent_PlayerFightStatus (playername, heroid, herooutlookid, herolevel, heroms, herohp, spawnpointindex, playeruid);
		InitialComponent_Damage (herohp);
		InitialComponent_Effect (playername, heroid, herooutlookid, size, "MESH_Player_");
		InitialComponent_Movement (heroms);
		InitialComponent_Skill (basepoint);
		InitialComponent_Target ();
		InitialComponent_Weapon ();
		InitialComponent_Animator ();
	}
	/// <summary>
	/// The order matters: flags and transforms are reset first and HP is refilled last, after the
	/// other controllers are reset.
	/// </summary>
	public void Revive_To_InitialPosition(){
		baseRootManager.m_CharacterMain.localPosition = Vector3.zero;
		baseRootManager.m_MovingTarget.localPosition = Vector3.zero;
		baseRootManager.m_FiringTarget.localPosition = Vector3.zero;

		baseRootManager.m_FacingMain.localRotation = Quaternion.identity;
		baseRootManager.m_Turret.localRotation = Quaternion.identity;

		//let my role rotate according to the mode choose by player.
		baseRootManager.m_CharacterMain.localScale = Vector3.one * initialScale;

		baseRootManager.Iamdying = false;
		// Set to JUST_Revived rather than DEAD, so the animator's Update no longer skips on the
		// dead-status check.
		baseRootManager.characterstatus =  FightingCharacterStatus.JUST_Revived;
		baseRootManager.b_IamUnderCovered = false;
		baseRootManager.b_forceShowUp = false;

		baseRootManager.m_CharacterMain.gameObject.SetActive (true);

		baseRootManager.animatorController.ResetAsDead ();
		baseRootManager.effectController.ResetAsJustDead ();
		baseRootManager.movementController.OverrideMoveSpeed (baseRootManager.movementController.InitialMoveSpeed, true);
		//need to set this time for supper invisiable time after revived.
		baseRootManager.timerManager.SetTimer_RevivedSuper ((GamePlaySingleton.b_ConnectNetwork? (float)PhotonNetwork.time : Time.time) + 3);
		baseRootManager.weaponController.InitialWeaponFireRate (0, true);
		baseRootManager.skillresultController.ResetAllTimer ();
        //it will set hero's HP to full..this is called in the beginning of revive.
		baseRootManager.damageController.Respawn ();

		//如果是玩家本人
		if (baseRootManager == GamePlaySingleton.m_baseRootManager) { 
			//set back to initial transform setting and Reset Camera.
			baseRootManager.gameplaymanager.cameramain.FindAndFollowMainPlayer (true);
		}
	}

	public virtual void InitialPlayer_Single(
		PlayerCamp playercamp,
		ControlType controltype,
        string heroname, int heroid, int herolevel, int herooutlookid, //上面的是不变的，下面的在单机模式下可以动态修改
		int skillbspoint,float ms,float hp
	){}
	public virtual void InitialPlayer_Online(
		PlayerCamp playercamp,
		ControlType controltype,
		int spawnpointindex,
		string playername,int heroid,int herooutlookid,int herolevel,long uid = 0
	){}

	/// <summary>
	/// Owner id starts at 0. Online it becomes the photonView viewID. Offline, an NPC gets the next
	/// counter value (1 for the first, 2 for the second), else a Boss gets -10 and a Monster -20,
	/// and any other character keeps 0. The NPC check comes first, so an NPC is never given -10 or
	/// -20.
	/// </summary>
	public virtual void InitialComponent_PlayerFightStatus(string playername,int heroid,int herooutlookid,int herolevel,float heroms,float herohp,int spawnpointindex,long playeruid){
		baseRootManager.characterstatus = FightingCharacterStatus.NOT_Start;
		baseRootManager.playerFightStatus.playerstatus.m_rootTag = transform.root.tag;
		baseRootManager.playerFightStatus.playerstatus.m_posid = spawnpointindex;
		baseRootManager.playerFightStatus.playerstatus.Obm_heroId = heroid;
		baseRootManager.playerFightStatus.playerstatus.Obm_heroOutlookID = herooutlookid;
		baseRootManager.playerFightStatus.playerstatus.Obm_heroLevel = herolevel;
		baseRootManager.playerFightStatus.playerstatus.m_PlayerName = playername;
		baseRootManager.playerFightStatus.playerstatus.Obm_InitialHP = herohp;
		baseRootManager.playerFightStatus.playerstatus.m_PlayerUid = playeruid;
        baseRootManager.playerFightStatus.playerstatus.m_IamAI = baseRootManager.b_IamAI;
		baseRootManager.playerFightStatus.playerstatus.Obm_BossTier = baseRootManager.m_BossTier;
		// Only Player-controlled characters are flagged as mine; Robot and other types are not.
		baseRootManager.playerFightStatus.playerstatus.Obm_isMine = baseRootManager.controlType == ControlType.Player ? true : false;

		baseRootManager.playerFightStatus.playerstatus.Obm_ownerId = 0;

		//########################################################
		if (GamePlaySingleton.b_ConnectNetwork) {
			baseRootManager.playerFightStatus.playerstatus.Obm_ownerId = baseRootManager.networkListener.photonView.viewID;
		} else{
			//Login offline mode, do not use photonview.
            if(baseRootManager.playerType == PlayerType.NPC){
				GamePlaySingleton.npcNumber++;
				baseRootManager.playerFightStatus.playerstatus.Obm_ownerId = GamePlaySingleton.npcNumber;
			}
			else if(baseRootManager.playerSpecies == Species.Boss){
				baseRootManager.playerFightStatus.playerstatus.Obm_ownerId = -10;
				//If this hero is boss, display his BOSS name. maybe "exile" or "orca"
				baseRootManager.playerFightStatus.playerstatus.m_PlayerName = StrUtil.GetText (FileType.HeroIntro, baseRootManager.gameplaymanager.gamemanager.dailyChallenge_Boss [herolevel].BossTierName);//diplay name; 
			}
			else if(baseRootManager.playerSpecies == Species.Monster){
				baseRootManager.playerFightStatus.playerstatus.Obm_ownerId= -20;
			}
		}
		//########################################################

	}
	/// <summary>
	/// InitialCharacterHUD runs before the other effect setup calls.
	/// </summary>
	public virtual void InitialComponent_Effect(string playername,int heroid,int herooutlookid,float size,string preName){
		//如果是角色身上，要有截血module，HUD等等的挂载点
		if(baseRootManager.effectController){
			//add HUD to this player If you are PVP mode.
			baseRootManager.effectController.InitialCharacterHUD ();
            baseRootManager.effectController.InitialCharacterTargetMesh ();
			baseRootManager.effectController.InitialShadowColor ();
			baseRootManager.effectController.InitialOutlook (heroid,herooutlookid,size,preName);
		}
	}
	public virtual void InitialComponent_Damage(float herohp){
		//如果是角色身上，要有截血module，HUD等等的挂载点
		if(baseRootManager.damageController){
            // Sets both the initial HP and the current HP to herohp.
            baseRootManager.damageController.InitialHP (herohp);
		}
	}
	public virtual void InitialComponent_Movement(float heroms){
		//如果是角色身上，移动体上
		if(baseRootManager.movementController){
			//替换掉初始的最大速度等值，用以应对玩家单机和联网模式下数值可能不一样。
			baseRootManager.movementController.OverrideInitialInitialMoveSpeed (heroms, true);
		}
	}
	public virtual void InitialComponent_Skill(int basepoint){
		//如果是角色身上
		if(baseRootManager.skillController){
			baseRootManager.skillController.antichargeFullSkillBase.basePoint = basepoint;
		}
	}
	public virtual void InitialComponent_Target(){
		//如果是角色身上
		if(baseRootManager.targetController){
			//如果是AI控制的物体
			if(baseRootManager.b_IamAI){
				// AI characters take the behaviour of the first entry in AIManagerSingleton's
				// list, then the patrol routes and cao nodes come from the scene's gameplay
				// manager.
				baseRootManager.targetController.whatICan = AIManagerSingleton.AI.AIs [0].AIDoes;
				baseRootManager.targetController.whatICan.m_PatrolPointList = new System.Collections.Generic.List<NPCPatrolPoint[]>();
				baseRootManager.targetController.whatICan.m_PatrolPointList = baseRootManager.gameplaymanager.npcPatrolPointMain.m_PatrolPointList;
                baseRootManager.targetController.whatICan.caoNodes = baseRootManager.gameplaymanager.npcCaoPoints;
			}
		}
	}
	/// <summary>
	/// Empty hooks for subclasses; the weapon and animator hooks are still called, last in
	/// InitialComponent.
	/// </summary>
	public virtual void InitialComponent_Weapon(){}
	public virtual void InitialComponent_Animator(){}
	public virtual void InitialComponent_Staus(){}
}
