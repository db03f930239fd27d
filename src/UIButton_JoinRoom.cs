/*
 * Opens the lobby popup and sets it up to join a room by name.
 */
using UnityEngine;

public class UIButton_JoinRoom : MonoBehaviour {
	
	public GameObject panel_Lobby;

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenLobby()
	{
		UIMethods.OpenPopUp(panel_Lobby, null, true).GetComponent<UIPanel_Lobby>().Initial_JoinRoomWithName();
	}
	
}
