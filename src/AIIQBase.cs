/// <summary>
/// One robot skill level.
/// </summary>
[System.Serializable]
public class AIIQBase
{
	public float decrease_hp;
	public float decrease_wp;
	public WhatNPCCanDo AIDoes;
}
