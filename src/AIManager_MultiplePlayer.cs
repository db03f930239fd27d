using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings the robots of AIManagerSingleton.AI into an online match: the master client gives each a
/// scene view id and every client spawns it at a free spawn point of its team (posid -1: the even
/// points, -2: the odd ones), after the players' own points.
/// </summary>
public class AIManager_MultiplePlayer : MonoBehaviour {

	GamePlayManager gameplaymanager;
	List<int> usedSpawnIndex = new List<int>();

	public void Initial (GamePlayManager gameplaymanager) {
		this.gameplaymanager = gameplaymanager;
		if (!PhotonNetwork.isMasterClient) {
			return;
		}
		for (int i = 0; i < AIManagerSingleton.AI.AIs.Count; i++) {
			gameplaymanager.pungameplaymanager.TransmitSpawnAI (i, PhotonNetwork.AllocateSceneViewID ());
		}
	}

	public void SpawnAILocally (int i, int viewid) {
		AIStatusBase ai = AIManagerSingleton.AI.AIs [i].AIStatus;

		int spawnindex = ai.posid == -1 ? 0 : 1;
		while (SpawnIndexUsed (spawnindex)) {
			spawnindex += 2;
		}
		usedSpawnIndex.Add (spawnindex);

		Transform spawnpoint = gameplaymanager.spawnPoints [spawnindex];
		GameObject obj = (GameObject)Instantiate (PUNSingleton.LoadResource_Hero (ai.heroid), spawnpoint.position, spawnpoint.rotation);
		obj.GetComponent<PhotonView>().viewID = viewid;

		// The master tells every client who the robot is and which weapons it takes.
		if (!PhotonNetwork.isMasterClient) {
			return;
		}
		if (obj.GetComponent<BaseRootManager>()) {
			obj.GetComponent<BaseRootManager>().networkListener.photonView.RPC ("SyncAITeamIndex", PhotonTargets.AllBuffered, ai.iqIndex, spawnindex, ai.playerName, ai.heroid, ai.herooutlookid, ai.herolevel);
			obj.GetComponent<BaseRootManager>().transmitController.Transmit_SyncTakingWeapon (ai.weaponlist);
		} else {
			obj.GetComponent<NetworkPlayer>().TransmitSyncAITeamIndex (ai.iqIndex, spawnindex, ai.playerName, ai.heroid, ai.herooutlookid, ai.herolevel);
			obj.GetComponent<NetworkPlayer>().Transmit_SyncTakingWeapon (ai.weaponlist);
		}
	}

	bool SpawnIndexUsed (int index) {
		if (usedSpawnIndex.Contains (index)) {
			return true;
		}
		// A player without an "id" stands at point 0, as GamePlayManager spawns it.
		for (int j = 0; j < PhotonNetwork.playerList.Length; j++) {
			object pid = PhotonNetwork.playerList [j].customProperties ["id"];
			if ((pid == null ? 0 : (int)pid) == index) {
				return true;
			}
		}
		return false;
	}
}
