using UnityEngine;

/// <summary>
/// Tuning of the level's NPCs by NPC level (each table indexed by the level): starting HP, speed
/// and damage rates and the skill count-down; and the call for help, which alerts the NPCs of the
/// caller's side around it.
/// </summary>
public class NPCGamePlayManager : MonoBehaviour {
	[SerializeField][Header("----------------按NPC等级：初始血量倍率")]
	public float[] NPC_InitialHPRate;
	[SerializeField][Header("----------------按NPC等级：初始速度倍率")]
	public float[] NPC_InitialSpeedRate;
	[SerializeField][Header("----------------按NPC等级：伤害倍率")]
	public float[] NPC_DamageRate;
	[SerializeField][Header("----------------按NPC等级：技能释放倒计时")]
	public FloatRange[] NPC_SkillDeployCountDown;
	[SerializeField][Header("----------------被呼叫后警戒多久（秒）")]
	public float NPC_CalledAlertTime = 5f;

	public void CallNPCsAround (float distance, BaseRootManager caller) {
		foreach (BaseRootManager npc in caller.gameplaymanager.m_baseRoots) {
			if (npc && npc != caller && npc.playerType == PlayerType.NPC && npc.tag == caller.tag
			    && Vector3.Distance (npc.m_CharacterMain.position, caller.m_CharacterMain.position) <= distance) {
				npc.targetController.SeePlayer_By_NPcCalls (NPC_CalledAlertTime);
			}
		}
	}

	public void CallNPCsAround (float distance, ROOTPlayerManager caller) {
		foreach (Actor actor in caller.gameplaymanager.m_actors) {
			ROOTPlayerManager npc = actor as ROOTPlayerManager;
			if (npc && npc != caller && npc.playerType == PlayerType.NPC && npc.tag == caller.tag
			    && Vector3.Distance (npc.m_Character.position, caller.m_Character.position) <= distance) {
				npc.npctargethandler.SeePlayer_By_NPcCalls (NPC_CalledAlertTime);
			}
		}
	}
}
