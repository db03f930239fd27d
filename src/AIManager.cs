using System.Collections.Generic;

/// <summary>
/// The robots of the coming match.
/// </summary>
[System.Serializable]
public class AIManager
{
	public List<AIBehaviourBase> AIs;
}
