/*
 * Drives one NPC or AI fighter: Inherit_Start seeds its timers, patrol zone, skill sequence and
 * logic type, WhatCanDo_WithMoving picks where m_MovingTarget should go, WhatCanDo_WithBehaviour
 * decides when to use skills, roll and switch weapons, and GoToNextPatrolNode picks the patrol
 * node that the movement fallback heads for. Most decisions run on Time.time deadlines kept in
 * this component, where 0 means nothing is scheduled. fixedTranslate is shared between steps. A
 * roll sets it to a forward velocity, and FixedUpdate applies it each physics step. The movement
 * pass then puts back Vector3.down*100, the value that means no roll motion.
 */
using UnityEngine;
using System;

/// <summary>
/// Robot behavoiur Logic.
/// The Robot mean NPC and AI.
/// </summary>
public class RobotStatus_DoWhatController : BaseController {
	
	//アイの挙動の種類
	public int RobotLogicType;	//Type in GameMasterDefine
	
	#region 时间计数 需要判断Time.time来发动的计算
	//スキルを発動間隔
	public float timer_DeploySkill;
	
	//ローリングを計る
	public float timer_Roll;
	
	//武器を切替を計る
	private float time_SwitchWeapon;
	
	//隠れの時間計数
	private float timer_HideInCao;
	
	//隠れの時間計数
	private float timer_RandomHideInCao;
	
	//一時隠れの場所
	private NPCCaoPoint tmpHidingCao;
	
	//次の一時隠れの場所に行く
	private bool b_goToNextTmpCao;
	#endregion
	
	#region 追加的逻辑
	//機械が強制的に攻撃時間計数
	private float timer_ForceChaseAtk;
	#endregion

	#region 需要换成AnimatorController的
	//治癒穴でHP回復中
	public bool b_inSpringHealing;
	//治癒穴に戻る
	public bool b_BackToSpring;
	#endregion
	
	private PUNPropsControl[] propCtrls;

	#region 追跡目標のずれ
	/// <summary>
	/// Random XZ offset of up to 10 units per axis, set once in Inherit_Start and added to the
	/// locked target's position in the forced-chase step of WhatCanDo_WithMoving.
	/// </summary>
	private Vector3 forceChasingTargetDelta;
	#endregion

	#region 页面上起作用的变量
	//キャラクタスキン点滅はなく
	public Vector3 fixedTranslate = new Vector3 (0, -100, 0);
	#endregion

	
	// Use this for initialization
	void Start () {
		// Start only forwards to the virtual Inherit_Start, so a subclass that overrides it
		// replaces all of the setup below.
		Inherit_Start ();
	}
	
	// Inherit start function for different fighter
	public override void Inherit_Start(){
		forceChasingTargetDelta = new Vector3(UnityEngine.Random.Range(-10f, 10f), 0f, UnityEngine.Random.Range(-10f, 10f));
		
		// The first roll waits five times a normal interval, while later rolls in
		// WhatCanDo_WithBehaviour use the plain range; a range of 2 to 4 gives a first roll 10 to
		// 20 seconds after start.
		timer_Roll=Time.time+UnityEngine.Random.Range(baseRootManager.targetController.whatICan.timer_rolling_range.min,baseRootManager.targetController.whatICan.timer_rolling_range.max)*5;
		// Zone 0 keeps GoToNextPatrolNode on patrol list 0 unless AIManagerSingleton supplies a
		// camp-wide zone.
		baseRootManager.targetController.whatICan.PatrolPointZone=0;
		
		// With a configured sequence, its first entry becomes the current skill delay; otherwise
		// timer_deployskill keeps whatever value it already holds.
		if(baseRootManager.targetController.whatICan.b_ICanDeploySkill && baseRootManager.targetController.whatICan.skillCond.timer_deploySkill!=null && baseRootManager.targetController.whatICan.skillCond.timer_deploySkill.Length>0){
			baseRootManager.targetController.whatICan.crrt_deployskillnum=0;
			baseRootManager.targetController.whatICan.timer_deployskill=baseRootManager.targetController.whatICan.skillCond.timer_deploySkill[baseRootManager.targetController.whatICan.crrt_deployskillnum];
		}
		// A zero delay leaves timer_DeploySkill at 0, which WhatCanDo_WithBehaviour treats as
		// never deploying; the first deployment, like the first roll, waits five times the delay.
		if(baseRootManager.targetController.whatICan.timer_deployskill!=0)
			timer_DeploySkill=Time.time+baseRootManager.targetController.whatICan.timer_deployskill*5;
			
		// Integer division pairs positions: m_posid 0 and 1 give 0, 2 and 3 give 1, 4 and 5 give
		// 2.
		RobotLogicType=baseRootManager.playerFightStatus.playerstatus.m_posid/2;//0,1,2
		if(RobotLogicType==2){
			RobotLogicType=RobotLogicType+UnityEngine.Random.Range(0, 1);
		}
	}
	
	//治癒穴で死ぬまで座る
	public virtual void StandOnSpringTillFullHP(){
		// While this flag is set, WhatCanDo_WithMoving returns early on every call until HP is
		// full or the character leaves the spring.
		b_inSpringHealing=true;
	}
	
	void FixedUpdate(){
		Inherit_FixedUpdate();
		
	}
	public virtual void Inherit_FixedUpdate(){
		if( PUNSingleton.multipleGameStatus == FightingGameStatus.WaitingForDraftPick 
			|| PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown ) {
			return;
		}
		// Because && binds tighter than ||, this reads as (local manager exists and is really
		// dead) or match finished; the zero translate leaves the body where it is.
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_IamReallyDead || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished ) {
			baseRootManager.m_CharacterMain.transform.Translate( fixedTranslate * 0f, Space.World );
			return;
		}
		
		//animatorがない時は、戻る
		if(baseRootManager.animatorController==null){
			return;
		}
		
		// A dead character falls back to the no-roll value, so the block below stops moving the
		// body.
		if(baseRootManager.characterstatus == FightingCharacterStatus.DEAD || baseRootManager.b_IamReallyDead ){
			fixedTranslate = Vector3.down * 100;
		}
		//--------------------------------------------------
		//RollingするとキャラクタスキンにTranslateを掛ける
		if(fixedTranslate != Vector3.down * 100 ){
			//100は元の点滅ない値
			
			//キャラクター自体の移動
			baseRootManager.m_CharacterMain.transform.Translate(fixedTranslate*Time.deltaTime, Space.World);
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the translate above moves
			// the body RollSpeed units per second along the roll direction.
			baseRootManager.m_FacingMain.localRotation = Quaternion.identity;
		}
	}
	
	//巡回箇所は次へ行く
	public virtual void GoToNextPatrolNode(){
		
		// Only a robot with a non-empty first patrol list picks a node; any other case only has
		// its rotation reset in the else branch.
		if(baseRootManager.controlType==ControlType.Robot && baseRootManager.targetController.whatICan.m_PatrolPointList!=null && baseRootManager.targetController.whatICan.m_PatrolPointList.Count>0 && baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length>0 ){
			
			
			int team=0;
			if(baseRootManager.playerCamp == PlayerCamp.Friend && AIManagerSingleton.AI_PatrolPointZone_Friend != 0){
				baseRootManager.targetController.whatICan.PatrolPointZone=AIManagerSingleton.AI_PatrolPointZone_Friend;
			}else if(baseRootManager.playerCamp == PlayerCamp.Enemy && AIManagerSingleton.AI_PatrolPointZone_Enemy != 0){
				baseRootManager.targetController.whatICan.PatrolPointZone=AIManagerSingleton.AI_PatrolPointZone_Enemy;
			}
			//軍団の強者が居ないと、ベースの近へ戻る
			if(baseRootManager.targetController.whatICan.PatrolPointZone==-1){
				// team indexes m_PatrolPointList. Zone -1 with no friendly strong target picks
				// list 1 or 2 by position parity, so m_posid 3 gives 3%2+1 = 2; with strong
				// targets present, team stays 0.
				if(AIManagerSingleton.AI_StrongTarget_Friend==null || AIManagerSingleton.AI_StrongTarget_Friend.Count==0){
					team=baseRootManager.playerFightStatus.playerstatus.m_posid%2+1;
				}
			}else if(baseRootManager.targetController.whatICan.PatrolPointZone==1){
				// Zone 1 picks the other parity list: m_posid 3 gives 2-1 = 1, and m_posid 4 gives
				// 2.
				team=2-baseRootManager.playerFightStatus.playerstatus.m_posid%2;
			}
			
			if(baseRootManager.targetController.whatICan.b_RandomPatrol){
				int tmpIndex=0;
				// Redraws until the node's index differs from the current one, except with a
				// single node, where the length check ends the loop after one draw.
				do{
					tmpIndex=baseRootManager.targetController.whatICan.m_PatrolPointList[team][UnityEngine.Random.Range(0,baseRootManager.targetController.whatICan.m_PatrolPointList[team].Length)].index;
				}while(tmpIndex == baseRootManager.targetController.crrtPatrolIndex && baseRootManager.targetController.whatICan.m_PatrolPointList[team].Length > 1);
				
				baseRootManager.targetController.crrtPatrolIndex=tmpIndex;
			}else{
				
				// Sequential mode steps by position in list 0: the incremented value wraps by that
				// list's length and is replaced by the stored index of the node found there.
				baseRootManager.targetController.crrtPatrolIndex+=1;
				baseRootManager.targetController.crrtPatrolIndex=baseRootManager.targetController.whatICan.m_PatrolPointList[0][baseRootManager.targetController.crrtPatrolIndex%baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length].index;
			}
			
			// The % 1000 turns a stored index into a position in list team, so 1003 becomes 3.
			baseRootManager.targetController.crrtPatrolNode=baseRootManager.targetController.whatICan.m_PatrolPointList[team][baseRootManager.targetController.crrtPatrolIndex%1000].transform;//1000のindexはGameMasterが追加した
			if(baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length == 1 ){
				baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
			}
			
		}else{
			baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
		}
	}
	
	//Robot or NPC wanna do moving.
	public virtual void WhatCanDo_WithMoving(){
		
		// Checks run in priority order, and the first one that sets m_MovingTarget returns: spring
		// healing, retreat to spring, nearby buff, forced chase, hiding in cover, force-chase
		// attack, stationary attack, then the patrol node. Every goal is flattened to y = 0. The
		// flag is cleared here so it is true only on a call where the force-chase attack fires.
		baseRootManager.targetController.whatICan.b_nowForceChaseAttk=false;
		
		//ローリングOFF
		if(!baseRootManager.b_inRolling){
			// Once the roll has ended, fixedTranslate goes back to the no-roll value so
			// FixedUpdate stops moving the body.
			fixedTranslate=Vector3.down*100;
		}
		
		//治癒穴で体力を回復する
		if(b_inSpringHealing){
			// While healing, the method always returns here. The flags clear once HP reaches its
			// initial value or the character has left the spring, and normal targeting resumes on
			// the next call.
			if(baseRootManager.damageController.ObHP >= baseRootManager.damageController.ObInitialHP 
				|| !baseRootManager.damageController.b_inSpring
				){
				
				baseRootManager.animatorController.m_InChasing=false;
				b_inSpringHealing=false;
				b_BackToSpring=false;
			}
			return;
		}//--------------
		
		//治癒穴へ戻る
		if(baseRootManager.targetController.whatICan.b_ICanBackToSpring){
			// The retreat starts below one third of initial HP, so under 100 of 300. With no
			// spring flag, b_BackToSpring is still set but the checks below run.
			if(baseRootManager.damageController.ObHP < (baseRootManager.damageController.ObInitialHP/3f)){
				b_BackToSpring=true;
				
				baseRootManager.animatorController.m_InChasing=false;
				if(baseRootManager.targetController.m_SpringFlag!=null){
					baseRootManager.m_MovingTarget.position = new Vector3(baseRootManager.targetController.m_SpringFlag.position.x, 0f, baseRootManager.targetController.m_SpringFlag.position.z);
					
					return;
				}
			}else{
				b_BackToSpring=false;
			}
		}
		//---------------
		
		//Buffアイテムがある方向へ移動する
		if(baseRootManager.targetController.whatICan.b_ICanGetBuff ){
			Transform tmpBuff = null;
			//Buff アイテムを捜す
			if( baseRootManager.gameplaymanager != null && baseRootManager.gameplaymanager.m_items != null && baseRootManager.gameplaymanager.m_items.Count > 0){
				
				// Takes the first item in list order that lies within 35 units, not the nearest
				// one.
				for(int i=0;i<baseRootManager.gameplaymanager.m_items.Count;i++){
					if(baseRootManager.gameplaymanager.m_items[i]!=null){
						float dis = Vector3.Distance(baseRootManager.gameplaymanager.m_items[i].transform.position , baseRootManager.m_CharacterMain.transform.position );
						//ターゲットBuff アイテムが間近い場合（二つビルの間距離）
						if(dis <= 35){
							tmpBuff=baseRootManager.gameplaymanager.m_items[i].transform;
							break;
						}
					}
				}
			}//------------
			
			//Buff アイテムを行く
			if(tmpBuff != null){
				baseRootManager.m_MovingTarget.position = new Vector3(tmpBuff.position.x, 0f, tmpBuff.position.z);
				
				return;
			}
		}//-------------
		
		//Forceで追跡中（AIにだけ使用ですので、平常の実装はFlag DEADUNDERBATTLEに基づいて実装した）
		if (AIManagerSingleton.AI != null && AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0 && baseRootManager.LockingTarget != null && baseRootManager.b_ForceChaseTarget)
		{
			Vector3 crtPosition = baseRootManager.LockingTarget.transform.position + forceChasingTargetDelta;
			baseRootManager.m_MovingTarget.position = new Vector3(crtPosition.x ,0f, crtPosition.z);

			return;
		}//--------------
		
		//cao掩护所に隠れる
		if(baseRootManager.targetController.whatICan.b_ICanHideInCao&&baseRootManager.targetController.whatICan.timer_hide_range.min<baseRootManager.targetController.whatICan.timer_hide_range.max){
			
			// Hiding needs min < max in timer_hide_range. Every 5 to 15 seconds a new draw gives a
			// 1-in-6 chance to hide, because Random.Range(0, 6) returns 0 to 5. The draw also
			// zeroes timer_HideInCao so the cover choice below runs at once. b_goToCao is true
			// only on that call.
			bool b_goToCao=false;
			if(Time.time > timer_RandomHideInCao){
				timer_RandomHideInCao=Time.time+UnityEngine.Random.Range(5f, 15f);
				b_goToCao=UnityEngine.Random.Range(0, 6)==0;
				timer_HideInCao=0;
			}
			// Below half HP the robot hides on every call; above it, only on a call where the draw
			// above succeeded. This branch always returns.
			if(baseRootManager.damageController.ObHP < (baseRootManager.damageController.ObInitialHP/2f)
				|| b_goToCao
				){
				//chase止まる
				baseRootManager.animatorController.m_InChasing=false;
				
				//定期的掩護所に行きたい箇所を変える
				if(Time.time > timer_HideInCao ){
					// Once per hide interval, the robot switches to the next weapon and picks a
					// random cover node when not yet under cover, when forced to show up, or on
					// this 50% draw.
					bool b_gotoRandom=UnityEngine.Random.Range(0,2)==0;//50％次の一時点に行く
					timer_HideInCao=Time.time+UnityEngine.Random.Range(baseRootManager.targetController.whatICan.timer_hide_range.min,baseRootManager.targetController.whatICan.timer_hide_range.max);
					
					//防弾盾武器に切替
					baseRootManager.weaponController.m_weaponcontrollerGrp.SwitchWeapon(baseRootManager.weaponController.m_weaponcontrollerGrp.CurrentWeapon+1);
					
					//ターゲットロック
					if(!baseRootManager.b_IamAI)
						baseRootManager.statusController.ShowHideLockingVFX(false);
					
					// Cleared so that the cover's secondary point is chosen once per hide
					// interval.
					b_goToNextTmpCao=false;
					
					//掩護所に入っていなかった/強制出設定ではない/次の一時点に行く場合 別の掩護所に行く
					if(!baseRootManager.b_IamUnderCovered || baseRootManager.b_forceShowUp || b_gotoRandom){
						tmpHidingCao=baseRootManager.targetController.whatICan.caoNodes[UnityEngine.Random.Range(0,baseRootManager.targetController.whatICan.caoNodes.Length)];
						baseRootManager.m_MovingTarget.position = new Vector3(tmpHidingCao.transform.position.x, 0f, tmpHidingCao.transform.position.z);
					}
				}//Doneが定期換えは完了
				
				//別の掩護所に行く
				if(baseRootManager.b_IamUnderCovered){
					
					//強制出設定の場合、定期換えは完了していない場合
					if(baseRootManager.b_forceShowUp){
						// Zeroing the timer makes the next call pick new cover and switch weapon
						// again.
						timer_HideInCao=0;//強制出るために、次賞の合間に
					}else if(!baseRootManager.b_forceShowUp){
						//強制出設定ではない/次の一時点に行く場合 一時点に行く
						if(!b_goToNextTmpCao){
							// Runs once per hide interval and moves to a random secondary point of
							// the current cover, if it has any.
							b_goToNextTmpCao=true;
							if(tmpHidingCao!=null && tmpHidingCao.sendaryTmpPoint!=null && tmpHidingCao.sendaryTmpPoint.Length>0){
								Transform nextTmpPoint=tmpHidingCao.sendaryTmpPoint[UnityEngine.Random.Range(0,tmpHidingCao.sendaryTmpPoint.Length)];
								if(nextTmpPoint!=null)
									baseRootManager.m_MovingTarget.position = new Vector3(nextTmpPoint.position.x, 0f, nextTmpPoint.position.z);
							}
						}
						
						//ターゲットロック
						if(!baseRootManager.b_IamAI)
							baseRootManager.statusController.ShowHideLockingVFX(false);
					}
				}
				return;
			}
		}//------------
		
		//視界は有り、かつ回避/射撃を可能な場合
		if(baseRootManager.targetController.whatICan.b_ICanSee && baseRootManager.targetController.whatICan.b_ICanFire && baseRootManager.LockingTarget!=null ){
			
			//ForceChaseAttack
			if(baseRootManager.targetController.whatICan.b_ForceChaseAttack ){
				
				//強制発動影響（自機の体力の残量）
				bool whatCanForceChaseAttk_byMyHpRate=false;
				// Each of the three conditions applies only when its threshold is above 0. Own HP
				// ratio must exceed c_myHpRate, so 60/100 = 0.6 passes 0.5.
				if(baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_myHpRate>0){
					
					if( (float)baseRootManager.damageController.ObHP*1f/(float)baseRootManager.damageController.ObInitialHP > baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_myHpRate){
						whatCanForceChaseAttk_byMyHpRate=true;
					}
				}
				
				//強制発動影響（敵の体力の残量）
				bool whatCanForceChaseAttk_byEnemyHpRate=false;
				// The target's HP ratio must be below c_enemyHpRate; a target with no
				// BaseRootManager above it fails this condition.
				if(baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyHpRate>0 && baseRootManager.LockingTarget.GetComponentInParent<BaseRootManager>() ){
					BaseRootManager tmpBase=baseRootManager.LockingTarget.GetComponentInParent<BaseRootManager>();
					
					if( (float)tmpBase.damageController.ObHP*1f/(float)tmpBase.damageController.ObInitialHP < baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyHpRate){
						whatCanForceChaseAttk_byEnemyHpRate=true;
					}
				}
				
				//強制発動影響（敵との距離）
				bool whatCanForceChaseAttk_byEnemyDistance=false;
				if(baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyDistance>0){
					
					float enemyDistance = Vector3.Distance ( baseRootManager.LockingTarget.position , baseRootManager.m_CharacterMain.position );
					if(enemyDistance<baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyDistance){
						whatCanForceChaseAttk_byEnemyDistance=true;
					}
				}
				
				//強制発動は「時間」に影響される
				bool b_TimeIsCorrect=false;
				// The gate opens at most once every 5 seconds, and the deadline moves on whether
				// or not the conditions pass. A failed check therefore waits 5 seconds before the
				// next try.
				if(Time.time > timer_ForceChaseAtk){
					timer_ForceChaseAtk=Time.time+5;
					
					b_TimeIsCorrect=true;
				}
				
				//強制発動影響Done
				if(b_TimeIsCorrect){
					// A threshold at or below 0 skips its condition, so with all three at 0 the
					// robot force-chases each time the gate opens.
					if( (whatCanForceChaseAttk_byMyHpRate && baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_myHpRate>0 )
						|| baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_myHpRate<=0
					){
						if( ( whatCanForceChaseAttk_byEnemyHpRate && baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyHpRate>0 )
							|| baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyHpRate<=0
						){
							if(( whatCanForceChaseAttk_byEnemyDistance && baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyDistance>0 )
								|| baseRootManager.targetController.whatICan.ForceChaseAttkCond.c_enemyDistance<=0
							){
								
								//Forceで攻撃に行く
								baseRootManager.targetController.whatICan.b_nowForceChaseAttk=true;
								
								//移動目標は敵に決める
								baseRootManager.m_MovingTarget.position = new Vector3(baseRootManager.LockingTarget.position.x,0f,baseRootManager.LockingTarget.position.z);

								return;
							}
						}
					}
				}//ForceChaseAttackの強制発動影響の判斷Doneは完了
				
				
			}//ForceChaseAttack END-----------------
			
			//攻撃しつつ移動できない場合（攻撃半径内の場合）
			if(!baseRootManager.targetController.whatICan.b_ICanMovingAttack){
				
				//移動目標は敵に決める
				baseRootManager.m_MovingTarget.position = new Vector3(baseRootManager.LockingTarget.position.x,0f,baseRootManager.LockingTarget.position.z);
				
				return;
			}
		}
		
		//基本の巡迴
		//defaultの移動　と　Rootのpositionも同様のXZで調べる
		Vector3 RootPositionWithSameXZMyMoving=new Vector3(baseRootManager.targetController.crrtPatrolNode.position.x,baseRootManager.m_MovingTarget.transform.position.y,baseRootManager.targetController.crrtPatrolNode.position.z);
		// The patrol goal keeps the moving target's own height, so only an XZ difference triggers
		// a change, and only when not chasing or when the robot is AI. crrtPatrolNode is read
		// here; GoToNextPatrolNode assigns it.
		if(baseRootManager.m_MovingTarget.position != RootPositionWithSameXZMyMoving ){
			//キャラはまだChasingに行けない場合/AI
			if( baseRootManager.animatorController.m_InChasing==false || baseRootManager.b_IamAI ){
				baseRootManager.m_MovingTarget.position = RootPositionWithSameXZMyMoving;
			}
		}
		
	}
	
	//Robot behaviour
	public virtual void WhatCanDo_WithBehaviour(){
		
		#region スキル発動
		// Skills fire only once the deadline has passed and neither the delay nor the deadline is
		// 0. If a condition below fails, the deadline is not moved, so the checks repeat on every
		// call until they pass.
		if(baseRootManager.targetController.whatICan.b_ICanDeploySkill&&baseRootManager.targetController.whatICan.timer_deployskill!=0 && timer_DeploySkill != 0 && Time.time > timer_DeploySkill){
			
			//条件一つをOFFする汎用条件判啥
			bool b_skillDeployCond=true;
			
			//自身の体力状況を確認
			if(baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_myHpRate!=0){
				// With c_myHpRate set, skills wait until HP is at or below that fraction of
				// initial HP; 0.3 of 500 means 150 or less.
				if(baseRootManager.damageController.ObHP > baseRootManager.damageController.ObInitialHP * baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_myHpRate){
					b_skillDeployCond=false;
				}
			}//----------
			
			//発動判啥に敵体力条件が入った場合
			if(baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_enemyHpRate!=0 && baseRootManager.LockingTarget != null && baseRootManager.LockingTarget.GetComponentInParent<BaseRootManager>() ){
				// Blocks while the target's HP ratio is above c_enemyHpRate. Without a target, or
				// without a BaseRootManager above it, this condition is skipped, unlike the
				// distance check below, where a missing target fails.
				BaseRootManager tmpBase=baseRootManager.LockingTarget.GetComponentInParent<BaseRootManager>();
				
				//ターゲット敵の体力状況を確認
				if( (float)tmpBase.damageController.ObHP*1f/(float)tmpBase.damageController.ObInitialHP > baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_enemyHpRate){
					b_skillDeployCond=false;
				}
			}//-----
			
			//発動判啥に敵との距離条件が入った場合
			if(baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_enemyDistance != 0){
				if(baseRootManager.LockingTarget != null ){
					//敵との距離割り出し
					float enemyDistance = Vector3.Distance ( baseRootManager.m_CharacterMain.transform.position , baseRootManager.LockingTarget.transform.position );
					
					//条件クリアかを確認
					if(enemyDistance > baseRootManager.targetController.whatICan.skillCond.skillDeployCond.c_enemyDistance){
						b_skillDeployCond=false;
					}
				}else{
					b_skillDeployCond=false;
				}
				
			}//-----
			
			
			//基本条件クリアように判啥できた場合
			if(b_skillDeployCond){
				
				//ランダム使用かどうかの判啥
				bool forceUseRandomSkillFirst=false;
				float skillDelay=baseRootManager.targetController.whatICan.timer_deployskill;
				
				//スキルランダム使用の場合
				if(baseRootManager.targetController.whatICan.skillCond.timer_deploySkill==null || baseRootManager.targetController.whatICan.skillCond.timer_deploySkill.Length == 0 ){
					
					// Each draw is taken from the configured value, so 10 gives 10 to 20 every time.
					skillDelay=UnityEngine.Random.Range(baseRootManager.targetController.whatICan.timer_deployskill,(baseRootManager.targetController.whatICan.timer_deployskill*2));
					
				}else{//スキルプロセス順に発動の場合
					
					// In sequence mode, the flag is raised when the entry just used is the last
					// one, before the index wraps. With three delays, index 2 sets the flag, the
					// index becomes 0, and the next delay is entry 0.
					forceUseRandomSkillFirst=baseRootManager.targetController.whatICan.crrt_deployskillnum == baseRootManager.targetController.whatICan.skillCond.timer_deploySkill.Length-1;
					// Picks the next entry in order, wrapping to 0 after the last.
					baseRootManager.targetController.whatICan.crrt_deployskillnum= (baseRootManager.targetController.whatICan.crrt_deployskillnum+1) % baseRootManager.targetController.whatICan.skillCond.timer_deploySkill.Length;//順番発射番号
					
					baseRootManager.targetController.whatICan.timer_deployskill=baseRootManager.targetController.whatICan.skillCond.timer_deploySkill[baseRootManager.targetController.whatICan.crrt_deployskillnum];//次のスキル発動判啥時間
					skillDelay=baseRootManager.targetController.whatICan.timer_deployskill;
				}
				// The new deadline is set before deploying, so the next attempt waits skillDelay
				// whatever the skill call does.
				timer_DeploySkill = Time.time + skillDelay;
				
				
				// Both paths receive -2 right after the last sequence entry and -1 otherwise;
				// random mode always passes -1. A networked AI goes through
				// PreCheck_SkillExcuteCondition, and every other case deploys locally.
				if(GamePlaySingleton.b_ConnectNetwork && baseRootManager.b_IamAI){
					baseRootManager.skillController.PreCheck_SkillExcuteCondition(forceUseRandomSkillFirst?-2:-1);//そのスキルリストに外して、自分の行動に従って、強い戦士スキルクールを外して使いを指定する
				}else{
					baseRootManager.skillController.DeploySkillLocally(forceUseRandomSkillFirst?-2:-1);//そのスキルリストに外して、自分の行動に従って、強い戦士スキルクールを外して使いを指定する
				}
			}
			
		}
		#endregion
		
		// A due roll waits until the character is moving or firing. It is then rescheduled from
		// the plain rolling range, but the roll itself is skipped under cover or while forced to
		// show up.
		if(baseRootManager.targetController.whatICan.b_ICanRoll&&timer_Roll!=0&&Time.time>timer_Roll){
			
			//射撃か移動状態になった場合 ローリング
			if(baseRootManager.b_inMoving || baseRootManager.b_inFiring){
				timer_Roll=0;
				timer_Roll=Time.time+UnityEngine.Random.Range(baseRootManager.targetController.whatICan.timer_rolling_range.min,baseRootManager.targetController.whatICan.timer_rolling_range.max);
				
				if(!baseRootManager.b_IamUnderCovered && !baseRootManager.b_forceShowUp){
					baseRootManager.statusController.Roll();
					
					// FixedUpdate applies this forward velocity until WhatCanDo_WithMoving sees
					// the roll has ended.
					fixedTranslate=baseRootManager.m_CharacterMain.TransformDirection(Vector3.forward)*baseRootManager.movementController.RollSpeed;
				}
			}
		}
		
		//武器切り替え
		if(baseRootManager.targetController.whatICan.b_SwitchWeapon && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()!=null && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().Reloading && time_SwitchWeapon==0){
			// A value of 0 means no switch is pending. A reload schedules one switch to the next
			// weapon a second later. Clearing the value before SwitchWeapon lets the next reload
			// schedule again.
			time_SwitchWeapon=Time.time+1;
		}
		if(time_SwitchWeapon < Time.time && time_SwitchWeapon!=0){
			time_SwitchWeapon=0;
			baseRootManager.weaponController.m_weaponcontrollerGrp.SwitchWeapon(baseRootManager.weaponController.m_weaponcontrollerGrp.CurrentWeapon+1);
		}
	}
	
}
