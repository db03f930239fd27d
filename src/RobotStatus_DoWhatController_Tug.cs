/*
 * Patrol logic for a robot variant: it picks the next patrol node either at random or in sequence.
 * On each move step it sends the robot toward a nearby item or its current patrol node.
 * RobotLogicType selects the patrol row, and crrtPatrolIndex and crrtPatrolNode on the target
 * controller carry the choice between calls.
 */
using UnityEngine;

public class RobotStatus_DoWhatController_Tug : RobotStatus_DoWhatController {


	public override void GoToNextPatrolNode()
	{
		if(baseRootManager.controlType == ControlType.Robot && baseRootManager.targetController.whatICan.m_PatrolPointList != null
			&& baseRootManager.targetController.whatICan.m_PatrolPointList.Count > 0
			&& baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length > 0)
		{
			int rlType = RobotLogicType;

			if(baseRootManager.targetController.whatICan.b_RandomPatrol)
			{
				int tIndex = 0;
				do{
					// Random mode redraws until the drawn index differs from the current one, so
					// the same node is never chosen twice in a row when the row holds more than one.
					tIndex = baseRootManager.targetController.whatICan.m_PatrolPointList[rlType][Random.Range(0,baseRootManager.targetController.whatICan.m_PatrolPointList[rlType].Length)].index;
				}while(tIndex == baseRootManager.targetController.crrtPatrolIndex && baseRootManager.targetController.whatICan.m_PatrolPointList[rlType].Length > 1);

				baseRootManager.targetController.crrtPatrolIndex = tIndex;
			}else{
				// Sequential mode advances the index, then replaces it with the stored index of
				// the node at that position in row 0, wrapping by row 0's length. For example,
				// with length 4, index 3 steps to position 0.
				baseRootManager.targetController.crrtPatrolIndex++;
				baseRootManager.targetController.crrtPatrolIndex = baseRootManager.targetController.whatICan.m_PatrolPointList[0][baseRootManager.targetController.crrtPatrolIndex % baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length].index;  
			}

			// The stored index is reduced modulo 1000 before picking from the RobotLogicType row,
			// so 1003 and 3 select the same node.
			baseRootManager.targetController.crrtPatrolNode = baseRootManager.targetController.whatICan.m_PatrolPointList[rlType][baseRootManager.targetController.crrtPatrolIndex % 1000].transform;


			// With a single patrol node, and when no patrol data applies, the body's local
			// rotation is reset.
			if(baseRootManager.targetController.whatICan.m_PatrolPointList[0].Length == 1)
			{
				baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
			}
		}else{
			baseRootManager.m_CharacterMain.transform.localRotation = Quaternion.identity;
		}
	}

	public override void WhatCanDo_WithMoving()
	{
		baseRootManager.targetController.whatICan.b_nowForceChaseAttk = false;

		if (!baseRootManager.b_inRolling) {
			fixedTranslate = Vector3.down*100;
		}

        //合金没有buff的时候，只会巡逻
		if(baseRootManager.targetController.whatICan.b_ICanGetBuff && RobotLogicType != 2)
		{
			// Item pickup is considered only when buffs are allowed and RobotLogicType is not 2.
			// The first item within 35 units in list order wins, not the nearest.
			Transform nodep = null;

			//检查道具距离
			if(baseRootManager.gameplaymanager && baseRootManager.gameplaymanager.m_items != null && baseRootManager.gameplaymanager.m_items.Count > 0)
			{
				for(int i=0;i<baseRootManager.gameplaymanager.m_items.Count;i++)
				{
					if(baseRootManager.gameplaymanager.m_items[i] != null)
					{
						float tDis = Vector3.Distance(baseRootManager.gameplaymanager.m_items[i].transform.position, baseRootManager.m_CharacterMain.transform.position);
						if(tDis <= 35)
						{
							nodep = baseRootManager.gameplaymanager.m_items[i].transform;
							break;
						}
					}
				}
			}

			if(nodep != null)
			{
				// The item's height is set to 0, and the patrol step is skipped for this call.
				baseRootManager.m_MovingTarget.position = new Vector3(nodep.position.x, 0, nodep.position.z);
				return;
			}
		}

		// Keeps the moving target's own height, so only x and z follow the patrol node.
		Vector3 tMovePos = new Vector3(
			baseRootManager.targetController.crrtPatrolNode.position.x,
			baseRootManager.m_MovingTarget.transform.position.y,
			baseRootManager.targetController.crrtPatrolNode.position.z);

		if (baseRootManager.m_MovingTarget.position != tMovePos) {
			// A non-AI character that is chasing keeps its chase target, while an AI always takes
			// the patrol position.
			if (!baseRootManager.animatorController.m_InChasing || baseRootManager.b_IamAI ) {
				baseRootManager.m_MovingTarget.position = tMovePos;
			}
		}
	}
}
