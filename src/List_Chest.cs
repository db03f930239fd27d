using UnityEngine;

/// <summary>
/// The kinds of egg, each with its chests and their loot.
/// </summary>
public class List_Chest : MonoBehaviour {
	public ChestSpawnerBase[] chestSpawnInDifference;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.chestSpawnInDifference = this.chestSpawnInDifference;
	}
}
