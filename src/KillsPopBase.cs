using UnityEngine;

/// <summary>
/// A notice popped once (poped) when its kill count or second is reached.
/// </summary>
[System.Serializable]
public class KillsPopBase
{
	public int killNum;
	public GameObject popPrefab;
	public bool poped;
}
