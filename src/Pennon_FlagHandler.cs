using UnityEngine;

/// <summary>
/// A flag of the pennon level (flagIndex is 1-based). Once spawned and initialised, the master
/// client (or the only client offline) counts the living fighters within the level's
/// ObstandDistance: a side standing there alone for ObmaxTimeOnStand seconds takes the flag
/// (GameMaster_PennonLevel.RefreshFlagBelong, 2 friends, 1 enemies).
/// </summary>
public class Pennon_FlagHandler : MonoBehaviour {
	public int flagIndex;
	GameMaster_PennonLevel gamemaster;
	GamePlayManager gameplaymanager;

	public void Initial (int flagID) {
		flagIndex = flagID;
		gamemaster = (GameMaster_PennonLevel)FindObjectOfType(typeof(GameMaster_PennonLevel));
		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
	}

	void Update () {
		if (!gamemaster || GamePlaySingleton.b_ConnectNetwork && !PhotonNetwork.isMasterClient) {
			return;
		}
		int friends = 0;
		int enemies = 0;
		if (gameplaymanager.m_actors != null) {
			foreach (Actor a in gameplaymanager.m_actors) {
				if (a && !a.b_IamReallyDead && a.characterstatus != FightingCharacterStatus.DEAD
				    && Vector3.Distance(a.m_Character.position, transform.position) <= gamemaster.ObstandDistance) {
					if (a.playerCamp == PlayerCamp.Friend) friends++;
					else if (a.playerCamp == PlayerCamp.Enemy) enemies++;
				}
			}
		}
		if (gameplaymanager.m_baseRoots != null) {
			foreach (BaseRootManager r in gameplaymanager.m_baseRoots) {
				if (r && !r.b_IamReallyDead && r.characterstatus != FightingCharacterStatus.DEAD
				    && Vector3.Distance(r.m_CharacterMain.position, transform.position) <= gamemaster.ObstandDistance) {
					if (r.playerCamp == PlayerCamp.Friend) friends++;
					else if (r.playerCamp == PlayerCamp.Enemy) enemies++;
				}
			}
		}

		int i = flagIndex - 1;
		if (friends > 0 && enemies == 0 && gamemaster.ObflagBlongFriend[i] != 2) {
			gamemaster.ObenmyOnTimer[i] = 0f;
			gamemaster.ObfriendOnTimer[i] += Time.deltaTime;
			if (gamemaster.ObfriendOnTimer[i] >= gamemaster.ObmaxTimeOnStand) {
				gamemaster.ObfriendOnTimer[i] = 0f;
				gamemaster.RefreshFlagBelong(flagIndex, 2);
			}
		} else if (enemies > 0 && friends == 0 && gamemaster.ObflagBlongFriend[i] != 1) {
			gamemaster.ObfriendOnTimer[i] = 0f;
			gamemaster.ObenmyOnTimer[i] += Time.deltaTime;
			if (gamemaster.ObenmyOnTimer[i] >= gamemaster.ObmaxTimeOnStand) {
				gamemaster.ObenmyOnTimer[i] = 0f;
				gamemaster.RefreshFlagBelong(flagIndex, 1);
			}
		}
	}
}
