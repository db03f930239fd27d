using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Keeps the room the player is in up to date with the battle chosen in the lobby.
/// </summary>
public class JoinRoomManager : MonoBehaviour {

	/// <summary>
	/// Writes the chosen battle (name, type, size) and map into the room's properties, under the
	/// keys PhotonManager_Lobby creates the room with.
	/// </summary>
	public void ChangeMyRoomProperties () {
		if (!PhotonNetwork.inRoom) {
			return;
		}
		PhotonNetwork.room.SetCustomProperties (new Hashtable {
			{"ty", (int)PUNSingleton.selectedGamePlay.battlenameType},
			{"gt", (int)PUNSingleton.selectedGamePlay.gameplayType},
			{"mp", (int)PUNSingleton.selectedGamePlay.multiPlayerType},
			{"mn", PUNSingleton.selectedMapName},
		});
	}
}
