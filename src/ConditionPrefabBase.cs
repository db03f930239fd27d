using UnityEngine;

/// <summary>
/// The panel prefab that belongs to an activity condition.
/// </summary>
[System.Serializable]
public class ConditionPrefabBase
{
	public ActiveEventConditionEnum condition;
	public GameObject prefab;
}
