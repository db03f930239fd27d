/// <summary>
/// A robot hero at one cup tier: its weight and when it uses skills.
/// </summary>
[System.Serializable]
public class AIHeroTierBase
{
	public float showLoot;
	public WhatNPCCanDo.SkillCondition aiSkillCond;
}
