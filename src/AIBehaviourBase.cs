/// <summary>
/// One robot of a match: what it may do and who it is.
/// </summary>
[System.Serializable]
public class AIBehaviourBase
{
	public WhatNPCCanDo AIDoes;
	public AIStatusBase AIStatus;
}
