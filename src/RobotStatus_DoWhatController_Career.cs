/*
 * Career variant: Inherit_Start and Inherit_FixedUpdate are emptied, so none of the base setup or
 * roll motion runs. Nothing here sets timer_Roll or timer_DeploySkill, and the inherited
 * WhatCanDo_WithBehaviour skips rolls and skills while they are 0. Movement moves toward a locked
 * target only when attacking on the move is off, and otherwise heads for the patrol node.
 */
using UnityEngine;

/// <summary>
/// Robot behavoiur Logic.
/// The Robot mean NPC and AI.
/// </summary>
public class RobotStatus_DoWhatController_Career : RobotStatus_DoWhatController {
	
	// Use this for initialization
	public override void Inherit_Start(){
	}
	public override void Inherit_Update(){
	}
	public override void Inherit_FixedUpdate(){
	}
	
	//巡回箇所は次へ行く
	public override void GoToNextPatrolNode(){
		// Steps through careerPatrolNodes in order, with no controlType check or random mode;
		// index 2 of 3 nodes wraps to 0.
		if(baseRootManager.targetController.whatICan.careerPatrolNodes!=null && baseRootManager.targetController.whatICan.careerPatrolNodes.Length>0 ){
			baseRootManager.targetController.crrtPatrolIndex+=1;
			baseRootManager.targetController.crrtPatrolIndex=baseRootManager.targetController.crrtPatrolIndex%baseRootManager.targetController.whatICan.careerPatrolNodes.Length;
			baseRootManager.targetController.crrtPatrolNode=baseRootManager.targetController.whatICan.careerPatrolNodes[baseRootManager.targetController.crrtPatrolIndex].transform;
			if(baseRootManager.targetController.whatICan.careerPatrolNodes.Length == 1 ){
				baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
			}
		}else{
			baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
		}
	}
	
	//Robot or NPC wanna do moving.
	public override void WhatCanDo_WithMoving(){
		
		// Of the base priorities, only the stationary attack and the patrol fallback remain.
		baseRootManager.targetController.whatICan.b_nowForceChaseAttk=false;
		
		//ローリングOFF
		if(!baseRootManager.b_inRolling){
			fixedTranslate=Vector3.down*100;
		}
		
		//視界は有り、かつ回避/射撃を可能な場合
		if(baseRootManager.targetController.whatICan.b_ICanSee && baseRootManager.targetController.whatICan.b_ICanFire && baseRootManager.LockingTarget!=null ){
			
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
		if(baseRootManager.m_MovingTarget.position != RootPositionWithSameXZMyMoving ){
			//キャラはまだChasingに行けない場合/AI
			if( baseRootManager.animatorController.m_InChasing==false || baseRootManager.b_IamAI ){
				baseRootManager.m_MovingTarget.position = RootPositionWithSameXZMyMoving;
			}
		}
		
	}
	
	
	
}
