/*
 * Holds a list of delayed passive skill results. On game events (death, damage dealt, moving,
 * firing) it flags each active entry whose execute condition matches that event and asks the skill
 * controller to deploy it by list position. Each frame it runs the move check while moving and
 * drops one expired entry. It compares against network time when connected and local time
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePessiveSkillDetector : BaseDetector
{
	/// <summary>
	/// Created empty in Start; other code fills it, and every event check scans it from first to
	/// last.
	/// </summary>
	public List<DelaySkillResult> DelayExecuteSkillResultList;

	// Use this for initialization
	void Start () {

		DelayExecuteSkillResultList = new List<DelaySkillResult> ();

	}
	
	// Update is called once per frame
	void Update () {

		// The move check runs every frame while moving, so a matching entry can be flagged and
		// sent again on each frame.
		if (baseRootManager.b_inMoving)
		{
			CheckPessiveSkill_OnMove ();
		}
		if (DelayExecuteSkillResultList != null && DelayExecuteSkillResultList.Count > 0) 
		{
			foreach (DelaySkillResult index in DelayExecuteSkillResultList)
			{
				// A delayTimer of zero means no pending deadline, so such entries are never
				// removed here; e.g. delayTimer 5 with current time 5.1 is removed.
				if ((GamePlaySingleton.b_ConnectNetwork && (float)PhotonNetwork.time > index.delayTimer && index.delayTimer != 0) || (!GamePlaySingleton.b_ConnectNetwork && Time.time > index.delayTimer && index.delayTimer != 0)) 
				{
					index.delayTimer = 0;
					DelayExecuteSkillResultList.Remove(index);
					// Leaving right after Remove stops the foreach from going on over a changed
					// list, which would throw, so at most one entry is removed per frame.
					return;
				}
			}
		}
	}

    public void CheckPessiveSkill_Death()
    {
		if (DelayExecuteSkillResultList != null) 
		{
			for (int index = 0; index < DelayExecuteSkillResultList.Count; index++) 
			{
				if (DelayExecuteSkillResultList [index].skillAttribute.TriggerCondition.active && DelayExecuteSkillResultList [index].skillAttribute.ExecuteCondition.b_onDeath) 
				{
					DelayExecuteSkillResultList[index].b_inState = true;
					// The entry's position in this list is sent, not the entry itself.
					this.baseRootManager.skillController.TransmitDeployDelaySkill (index);
				}
			}
		}
	}

	public void CheckPessiveSkill_DamageOther(int damage)
	{
		if (DelayExecuteSkillResultList != null) 
		{
			for (int index = 0; index < DelayExecuteSkillResultList.Count; index++) 
			{
				// Dealing damage to another is matched against the b_onDamaged condition.
				if (DelayExecuteSkillResultList [index].skillAttribute.TriggerCondition.active && DelayExecuteSkillResultList [index].skillAttribute.ExecuteCondition.b_onDamaged) 
				{
					DelayExecuteSkillResultList[index].b_inState = true;
					this.baseRootManager.skillController.TransmitDeployDelaySkill (index);
				}
			}
		}
	}

	public void CheckPessiveSkill_OnMove()
	{
		if (DelayExecuteSkillResultList != null) 
		{
			for (int index = 0; index < DelayExecuteSkillResultList.Count; index++) 
			{
				if (DelayExecuteSkillResultList [index].skillAttribute.TriggerCondition.active && DelayExecuteSkillResultList [index].skillAttribute.ExecuteCondition.b_onMove) 
				{
					DelayExecuteSkillResultList[index].b_inState = true;
					this.baseRootManager.skillController.TransmitDeployDelaySkill (index);
				}
			}
		}
	}

	public void CheckPessiveSkill_OnFire()
	{
		if (DelayExecuteSkillResultList != null) 
		{
			for (int index = 0; index < DelayExecuteSkillResultList.Count; index++) 
			{
				if (DelayExecuteSkillResultList [index].skillAttribute.TriggerCondition.active && DelayExecuteSkillResultList [index].skillAttribute.ExecuteCondition.b_onFire) 
				{
					DelayExecuteSkillResultList[index].b_inState = true;
					this.baseRootManager.skillController.TransmitDeployDelaySkill (index);
				}
			}
		}
	}
    /// <summary>
    /// 隐形
    /// </summary>
    public void CheckPessiveSkill_Damage()
    {
			//重新显示
        if (this.baseRootManager.b_Skill_PessiveBreakable&&this.baseRootManager.b_Skill_ForceInvisiable)
		{
            // Damage ends forced invisibility and lets firing resume only when the passive is
            // marked breakable.
            this.baseRootManager.b_Skill_ForceInvisiable=false;
            this.baseRootManager.b_HoldFire=false;
		}
	}
}
