using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily missions. Their rows become the live mission list (DailyMissionSingleton.mission), read
/// by fixed index.
/// </summary>
public class List_DailyMission : MonoBehaviour {
	public List<DailyMissionListBase> dailymission;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		DailyMissionSingleton.mission.dailymission = this.dailymission;
	}
}
