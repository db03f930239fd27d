using UnityEngine;

/// <summary>
/// Parent of a level's oil drums (DamageManager children, told apart by objIndex). Online a drum
/// that breaks is sent to every client, where the drum with that index blows up for the killer's
/// owner id (-1 for none).
/// </summary>
public class PUNMachanismControl : Photon.PunBehaviour {

	public void TransmitSyncQiYouTongDead (int objIndex, int ownerid) {
		photonView.RPC("SyncQiYouTongDead", PhotonTargets.All, objIndex, ownerid);
	}

	[PunRPC]
	void SyncQiYouTongDead (int objIndex, int ownerid) {
		foreach (DamageManager drum in GetComponentsInChildren<DamageManager>()) {
			if (drum.objIndex == objIndex) {
				drum.b_dead = true;
				drum.DeadLocally(ownerid);
				break;
			}
		}
	}
}
