using UnityEngine;

/// <summary>
/// Skin unlock costs per rarity.
/// </summary>
public class List_Outlook : MonoBehaviour {
	public OutlookListBase[] outlooklists;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.outlooklists = this.outlooklists;
	}
}
