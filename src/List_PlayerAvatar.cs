using UnityEngine;

/// <summary>
/// The player avatar table. Avatars are the heroes' skins (CC_GameManager.characters), so no
/// file reads anything of this table from the game manager and nothing is handed over.
/// </summary>
public class List_PlayerAvatar : MonoBehaviour {
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
	}
}
