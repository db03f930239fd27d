using UnityEngine;

/// <summary>
/// The maps of each mode and the career chapters.
/// </summary>
public class List_BattleField : MonoBehaviour {
	public BattleFieldBase battlefieldBase;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.battlefieldBase = this.battlefieldBase;
	}
}
