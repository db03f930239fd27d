using UnityEngine;

/// <summary>
/// Player levels and the exp of upgrades.
/// </summary>
public class List_Exp : MonoBehaviour {
	public ExpGetBase expGet;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.expGet = this.expGet;
	}
}
