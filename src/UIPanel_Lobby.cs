using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// Lobby popup of a multiplayer match: it has PhotonManager_Lobby connect and then create, join or
/// randomly match a room, or (join-by-name mode) asks for a room number. Once in a room, the room
/// panel (UIPanel_BattleMain, a child of this popup) comes up.
/// </summary>
public class UIPanel_Lobby : MonoBehaviour
{
	public PhotonManager_Lobby photonmanager;
	public GameObject panel_Room;
	public GameObject panel_Connecting;
	public GameObject panel_JoinRoomWithName;
	public InputField input_RoomName;
	public Text txt_FailedCode;
	public GameObject tips_JoinRoomFailed;
	public GameObject tips_CreateRoomFailed;
	public GameObject tips_MaxCcuReached;
	public GameObject tips_InitialFailed;

	[HideInInspector]
	public bool b_JoinRoomWithName;

	/// <summary>
	/// An owner creates the room, anyone else joins PUNSingleton.customRoomName; a random match
	/// joins any open room of the selected mode instead.
	/// </summary>
	public void Initial_Main(bool b_roomowner = false, bool b_randommatch = false)
	{
		b_JoinRoomWithName = false;
		PUNSingleton.GrpBttle_randomMatch = b_randommatch;
		CloseAllTips();
		panel_Connecting.SetActive(true);
		photonmanager.Initial(b_roomowner);
	}

	public void Initial_JoinRoomWithName()
	{
		b_JoinRoomWithName = true;
		PUNSingleton.GrpBttle_randomMatch = false;
		CloseAllTips();
		panel_Connecting.SetActive(true);
		photonmanager.Initial(false);
	}

	public void ShowPanel_JoinRoomWithName()
	{
		panel_Connecting.SetActive(false);
		panel_JoinRoomWithName.SetActive(true);
	}

	[SkipRename]
	public void BttnClick_JoinRoomWithName()
	{
		txt_FailedCode.text = string.Empty;
		panel_Connecting.SetActive(true);
		photonmanager.JoinRoomWithName(input_RoomName.text.Trim());
	}

	/// <summary>
	/// The player stays connected and may try another number.
	/// </summary>
	public void JoinRoomWithName_Failed(string code)
	{
		panel_Connecting.SetActive(false);
		txt_FailedCode.text = code;
	}

	public void OpenRoomPanel()
	{
		panel_JoinRoomWithName.SetActive(false);
		panel_Room.SetActive(true);
	}

	public void CloseAllTips()
	{
		panel_Connecting.SetActive(false);
		panel_JoinRoomWithName.SetActive(false);
		tips_JoinRoomFailed.SetActive(false);
		tips_CreateRoomFailed.SetActive(false);
		tips_MaxCcuReached.SetActive(false);
		tips_InitialFailed.SetActive(false);
	}

	public void Show_JoinRoomFailed(string code = "")
	{
		CloseAllTips();
		txt_FailedCode.text = code;
		tips_JoinRoomFailed.SetActive(true);
	}

	public void Show_CreateRoomFailed(string code = "")
	{
		CloseAllTips();
		txt_FailedCode.text = code;
		tips_CreateRoomFailed.SetActive(true);
	}

	public void Show_MaxCcuReached()
	{
		CloseAllTips();
		tips_MaxCcuReached.SetActive(true);
	}

	public void Show_InitialFailed()
	{
		CloseAllTips();
		tips_InitialFailed.SetActive(true);
	}

	/// <summary>
	/// Leaves the room, if any, and closes the lobby.
	/// </summary>
	[SkipRename]
	public void BttnClick_Close()
	{
		if (PhotonNetwork.inRoom)
			PhotonNetwork.LeaveRoom();
		GetComponent<Popup>().Close();
	}
}
