using System.Collections;
using UnityEngine;

/// <summary>
/// Looks after the new player in the one-versus-AI match: the match ends when a side has the kills
/// of the third star, and until then the player, whom the death handlers leave down in this mode,
/// comes back at the first spawn point after reviveDelay seconds.
/// </summary>
public class AIManager_NewPlayerProtecter : MonoBehaviour {

	public float reviveDelay = 3f;

	GamePlayManager gameplaymanager;

	void Start () {
		gameplaymanager = (GamePlayManager)FindObjectOfType (typeof(GamePlayManager));
	}

	public void AIDead () {
		CheckComplete ();
	}

	public void MainPlayerDead () {
		if (CheckComplete ()) {
			return;
		}
		Transform spawnpoint = gameplaymanager.spawnPoints [0];
		if (GamePlaySingleton.m_baseRootManager) {
			GamePlaySingleton.m_baseRootManager.timerManager.SetTimer_Revive (Time.time + reviveDelay, spawnpoint.position, spawnpoint.rotation);
		} else if (GamePlaySingleton.mainplayerroot) {
			StartCoroutine (delayToRespawn (GamePlaySingleton.mainplayerroot.transform.root, spawnpoint));
		}
	}

	bool CheckComplete () {
		if (GamePlaySingleton.CheckRENBEVIAState (gameplaymanager.allPlayerStatusList) != 100) {
			return false;
		}
		gameplaymanager.CheckBattleComplete (false);
		return true;
	}

	IEnumerator delayToRespawn (Transform player, Transform spawnpoint) {
		yield return new WaitForSeconds (reviveDelay);
		gameplaymanager.RespawnPlayer (player, spawnpoint.position, spawnpoint.rotation);
	}
}
