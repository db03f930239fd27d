using UnityEngine;

/// <summary>
/// The robot players' settings.
/// </summary>
public class List_AIManager : MonoBehaviour {
	public AIManagerBase aiManager;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.aiManager = this.aiManager;
	}
}
