using UnityEngine;

/// <summary>
/// Network side of a ROOTBossManager, the sibling of NetworkPlayer. The master client sends the
/// boss's awakening, special animations and death to everyone; hits on the boss go to everyone and
/// are applied by the copy that owns the boss.
/// </summary>
public class NetworkBoss : NetworkActor {
	private ROOTBossManager rootbossmanager;

	void Awake () {
		rootActor = GetComponent<Actor>();
		rootbossmanager = GetComponent<ROOTBossManager>();
		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
	}

	public void TransmitOnProjectileHit (int projectileid, int damage, int hittedid, int ownerid) {
		photonView.RPC("OnPorjectileHitBoss", PhotonTargets.All, projectileid, hittedid, damage, ownerid);
	}
	[PunRPC]
	private void OnPorjectileHitBoss (int projectileid, int hittedid, int damage, int ownerid) {
		DestoryTHEProject(projectileid, ownerid);
		if (photonView.isMine && photonView.viewID == hittedid) {
			rootbossmanager.characterdamagecontroller.RemotGetHit_DealDamageOnMine(damage, ownerid, -1);
			rootbossmanager.bosstargethandler.RefreshWhoAttackMe(ownerid, damage);
		}
	}

	public void TransmitBossAwake () {
		photonView.RPC("BossAwake", PhotonTargets.All);
	}
	[PunRPC]
	private void BossAwake () {
		rootbossmanager.bossstatuscontroller.BossAwakeLocally();
	}

	public void TransmitPlaySpecialAnim (string name) {
		photonView.RPC("PlaySpecialAnim", PhotonTargets.All, name);
	}
	[PunRPC]
	private void PlaySpecialAnim (string name) {
		rootbossmanager.bossstatuscontroller.PlaySpeAnimLocally(name);
	}

	public void TransmitBossKilled (int killerId) {
		if (PhotonNetwork.isMasterClient) {
			photonView.RPC("SyncBossDeath", PhotonTargets.All, killerId);
		}
	}
	[PunRPC]
	private void SyncBossDeath (int killerId) {
		rootbossmanager.BossKilledLocally(killerId);
	}
}
