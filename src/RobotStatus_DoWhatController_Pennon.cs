/*
 * Flag-capture variant. GoToNextPatrolNode chooses which patrol list to use from who holds each of
 * three flags and the opposing side's timer on them. The flags are ranked by this robot's side and
 * RobotLogicType. WhatCanDo_WithMoving is reduced to nearby buffs and that patrol node, and the
 * setup, physics motion and skill, roll and weapon behaviour are inherited.
 */
using UnityEngine;
using System;

/// <summary>
/// Robot behavoiur Logic.
/// The Robot mean NPC and AI.
/// </summary>
public class RobotStatus_DoWhatController_Pennon : RobotStatus_DoWhatController {
	
	//巡回箇所は次へ行く
	public override void GoToNextPatrolNode(){
		
		// Unlike the base version, there is no controlType check.
		if(baseRootManager.targetController.whatICan.m_PatrolPointList!=null && baseRootManager.targetController.whatICan.m_PatrolPointList.Count>0 && baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length>0 ){
			int team=0;
			// Side from position parity: even m_posid gives 1 and odd gives 0, so m_posid 4 gives
			// (4+1)%2 = 1.
			int posTeamSortie = (this.baseRootManager.playerFightStatus.playerstatus.m_posid+1)%2;
			// When the local player's team index matches that side, a flag is passed over only if
			// Obm_flagBelong holds 1, and the opposing timers come from ObenmyOnTimer. Otherwise
			// the owner value is -1 and ObfriendOnTimer is read.
			int mtrxFlagBelordTeam=PUNSingleton.OblocalPlayerTeamIndex == posTeamSortie ? 1:-1;
			// Each rate divides one flag's opposing timer by ObmaxTimeOnStand, with flags A, B and
			// C at indices 0, 1 and 2. Any value above 0 makes logic types 0 and 2 target that
			// flag even when it is owned.
			float enemyTimeRate=PUNSingleton.OblocalPlayerTeamIndex == posTeamSortie ? 
				(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObenmyOnTimer[0]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand
				: (float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObfriendOnTimer[0]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand;
			float enemyTimeRate2=PUNSingleton.OblocalPlayerTeamIndex == posTeamSortie ? 
				(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObenmyOnTimer[1]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand
				: (float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObfriendOnTimer[1]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand;
			float enemyTimeRate3=PUNSingleton.OblocalPlayerTeamIndex == posTeamSortie ? 
				(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObenmyOnTimer[2]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand
				: (float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObfriendOnTimer[2]/(float)baseRootManager.gameplaymanager.gamemastger_Pennon.ObmaxTimeOnStand;
			// The first flag that qualifies becomes team. Side 1 checks A, B, C for types 0 and 2,
			// and B, A, C for types 1 and 3. Side 0 checks C, B, A and B, C, A. Types 1 and 3
			// ignore the timers. When no flag qualifies, team stays 0, flag A's list.
			if(posTeamSortie==1) {
				// flag team: 1
				if( (RobotLogicType == 0 || RobotLogicType==2 ) ) {
					// LogicType: 0 || 2
					if(baseRootManager.gameplaymanager.Obm_flagBelong[0] != mtrxFlagBelordTeam || enemyTimeRate > 0) {
						// flag A
						team=0;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[1] != mtrxFlagBelordTeam || enemyTimeRate2 > 0 ) {
						// flag B
						team=1;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[2] != mtrxFlagBelordTeam || enemyTimeRate3 > 0 ) {
						// flag C
						team=2;
					}
				} else if(RobotLogicType == 1 || RobotLogicType == 3) {
					// LogicType: 1 || 3
					if(baseRootManager.gameplaymanager.Obm_flagBelong[1] != mtrxFlagBelordTeam) {
						// flag B
						team=1;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[0] != mtrxFlagBelordTeam) {
						// flag A
						team=0;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[2] != mtrxFlagBelordTeam) {
						// flag C
						team=2;
					}
				}
			} else if(posTeamSortie==0) {
				// flag team: 0
				if((RobotLogicType == 0 || RobotLogicType==2 ) ) {
					// LogicType: 0 || 2
					if(baseRootManager.gameplaymanager.Obm_flagBelong[2] != mtrxFlagBelordTeam || enemyTimeRate3 > 0) {
						//flag C
						team=2;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[1] != mtrxFlagBelordTeam || enemyTimeRate2 > 0 ) {
						// flag B
						team=1;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[0] != mtrxFlagBelordTeam || enemyTimeRate > 0 ) {
						//flag A
						team=0;
					}
				} else if(RobotLogicType == 1 || RobotLogicType == 3) {
					// LogicType: 1 || 3
					if(baseRootManager.gameplaymanager.Obm_flagBelong[1] != mtrxFlagBelordTeam) {
						// flag B
						team=1;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[2] != mtrxFlagBelordTeam) {
						// flag C
						team=2;
					} else if(baseRootManager.gameplaymanager.Obm_flagBelong[0] != mtrxFlagBelordTeam) {
						// flag A
						team=0;
					}
				}
			}
			// Node selection matches the base: random draws avoid the current index, sequential
			// mode steps by position in list 0, and % 1000 maps the stored index into list team.
			if(baseRootManager.targetController.whatICan.b_RandomPatrol){
				int tmpIndex=0;
				do{
					tmpIndex=baseRootManager.targetController.whatICan.m_PatrolPointList[team][UnityEngine.Random.Range(0,baseRootManager.targetController.whatICan.m_PatrolPointList[team].Length)].index;
				}while(tmpIndex == baseRootManager.targetController.crrtPatrolIndex && baseRootManager.targetController.whatICan.m_PatrolPointList[team].Length > 1);
				
				baseRootManager.targetController.crrtPatrolIndex=tmpIndex;
			}else{
				
				baseRootManager.targetController.crrtPatrolIndex+=1;
				baseRootManager.targetController.crrtPatrolIndex=baseRootManager.targetController.whatICan.m_PatrolPointList[0][baseRootManager.targetController.crrtPatrolIndex%baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length].index;
			}
			
			baseRootManager.targetController.crrtPatrolNode=baseRootManager.targetController.whatICan.m_PatrolPointList[team][baseRootManager.targetController.crrtPatrolIndex%1000].transform;//1000のindexはGameMasterが追加した
			if(baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length == 1 ){
				baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
			}
			
		}else{
			baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
		}
	}
	
	//Robot or NPC wanna do moving.
	public override void WhatCanDo_WithMoving(){
		
		// Only the buff step and the patrol fallback remain, and logic type 2 skips buffs.
		baseRootManager.targetController.whatICan.b_nowForceChaseAttk=false;
		
		//ローリングOFF
		if(!baseRootManager.b_inRolling){
			fixedTranslate=Vector3.down*100;
		}
		
		//Buffアイテムがある方向へ移動する
		if(baseRootManager.targetController.whatICan.b_ICanGetBuff && RobotLogicType != 2){
			Transform tmpBuff = null;
			//Buff アイテムを捜す
			if( baseRootManager.gameplaymanager != null && baseRootManager.gameplaymanager.m_items != null && baseRootManager.gameplaymanager.m_items.Count > 0){
				
				for(int i=0;i<baseRootManager.gameplaymanager.m_items.Count;i++){
					if(baseRootManager.gameplaymanager.m_items[i]!=null){
						// The first item in list order within 35 units wins.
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
		
		//基本の巡迴
		//defaultの移動　と　Rootのpositionも同様のXZで調べる
		Vector3 RootPositionWithSameXZMyMoving=new Vector3(baseRootManager.targetController.crrtPatrolNode.position.x,baseRootManager.m_MovingTarget.transform.position.y,baseRootManager.targetController.crrtPatrolNode.position.z);
		// Same XZ-only patrol change as the base, skipped while chasing unless the robot is AI.
		if(baseRootManager.m_MovingTarget.position != RootPositionWithSameXZMyMoving ){
			//キャラはまだChasingに行けない場合/AI
			if( baseRootManager.animatorController.m_InChasing==false || baseRootManager.b_IamAI ){
				baseRootManager.m_MovingTarget.position = RootPositionWithSameXZMyMoving;
			}
		}
		
	}
	
}
