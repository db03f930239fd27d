/*
 * Runs the boss's high-level states. It starts asleep with its targeting marker hidden and wakes
 * on a hit. While FIGHTING or CRAZY it asks the skill controller for a group each frame and turns
 * the facing transform toward the attack or move target. A networked master transmits the wake-up;
 * otherwise AwakeLocally runs directly. Death credits the killer, refreshes player status, checks
 * whether the battle has ended, and plays the death animation and effects.
 */
using UnityEngine;

public class BossStatusController : BaseStatusController
{
	public override void InitialStatus ()
	{
		baseRootManager.m_FiringTarget.gameObject.SetActive (false); //隐藏敌人准星
		baseRootManager.characterstatus = FightingCharacterStatus.SLEEP;

		baseRootManager.animatorController.Anim_Sleep ();
	}

	public override void Inherit_Update ()
	{
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished) {
			return;
		}

		// Mirrors the CRAZY status into the animator every frame.
		baseRootManager.animatorController.animator.SetBool ("b_InCrazy", baseRootManager.characterstatus == FightingCharacterStatus.CRAZY);

		if (baseRootManager.AttakTargetRoot != null) {
			if (baseRootManager.AttakTargetRoot.b_IamReallyDead) { //当被击杀时马上选择下一个玩家为目标
				baseRootManager.targetController.AutoSelectTarget_Robot ();
			}

			if (baseRootManager.characterstatus == FightingCharacterStatus.FIGHTING ||
			    baseRootManager.characterstatus == FightingCharacterStatus.CRAZY) {
				baseRootManager.skillController.Boss_SelectSkillGroup (baseRootManager.characterstatus);

				// Both LookAt targets keep the boss's own height, so it turns only around the
				// vertical axis, and jumping or rushing stops the turning. If both flags are set,
				// the move target wins because it is applied last.
				if (baseRootManager.movementController.b_facingToAtkTarget && !baseRootManager.movementController.b_inJumping && !baseRootManager.movementController.b_inRushing) {
					baseRootManager.m_FacingMain.LookAt (new Vector3 (baseRootManager.AttakTargetRoot.m_CharacterMain.position.x, baseRootManager.m_CharacterMain.position.y, baseRootManager.AttakTargetRoot.m_CharacterMain.position.z)); 
				}

				if (baseRootManager.movementController.b_facingToMovTarget && !baseRootManager.movementController.b_inJumping && !baseRootManager.movementController.b_inRushing) {
					baseRootManager.m_FacingMain.LookAt (new Vector3 (baseRootManager.m_MovingTarget.position.x, baseRootManager.m_CharacterMain.position.y, baseRootManager.m_MovingTarget.position.z)); 
				}
			}
		}
	}

	public override void AwakeOnGetHit ()
	{
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient) {
			baseRootManager.transmitController.TransmitBossAwake ();
		} else {
			AwakeLocally ();
		}
	}

	public override void AwakeLocally ()
	{
		// Prevents replaying the wake animation and effects on repeated hits, and prevents a dead
		// boss from waking.
		if (baseRootManager.characterstatus != FightingCharacterStatus.AWAKE && baseRootManager.characterstatus != FightingCharacterStatus.DEAD) {
			baseRootManager.characterstatus = FightingCharacterStatus.AWAKE;
			baseRootManager.animatorController.Anim_Awake ();
			baseRootManager.effectController.SpawnOnAwake ();
		}
	}

	/// <summary>
	/// objs[0] is the killer's owner id as a boxed int. Only the first root with that id is
	/// credited.
	/// </summary>
	public override void CheckDeathsLocally (object[] objs)
	{
		baseRootManager.characterstatus = FightingCharacterStatus.DEAD; 
		foreach (BaseRootManager root in baseRootManager.gameplaymanager.m_baseRoots) {
			if (root.playerFightStatus.playerstatus.Obm_ownerId == (int)objs [0]) { //此对象是谁的击杀者
				root.playerFightStatus.playerstatus.Obm_Kills++; //击杀者击杀数增加
				baseRootManager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus (root.playerFightStatus.playerstatus.m_PlayerName, "Boss");
				break;
			}
		}
		baseRootManager.gameplaymanager.RefreshAllPlayerStatus (); //刷新所有玩家状态信息 
		baseRootManager.gameplaymanager.CheckBattleComplete (false); //检查战斗是否结束

		baseRootManager.animatorController.Anim_Death ();
		baseRootManager.effectController.SpawnOnDeath ();
	}
}
