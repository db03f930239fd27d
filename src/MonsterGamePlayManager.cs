using UnityEngine;

/// <summary>
/// Spawns the level's monsters, on the GamePlayManager object: each at the spawn point posindex,
/// with the scene view id the master client gave it.
/// </summary>
public class MonsterGamePlayManager : MonoBehaviour {
	public GameObject monsterPrefab;
	public Transform[] monsterSpawnPoints;

	public void SpawnMonster (int photonviewid, int posindex) {
		GameObject monster = (GameObject)Instantiate (monsterPrefab, monsterSpawnPoints [posindex].position, monsterSpawnPoints [posindex].rotation);
		monster.GetComponent<PhotonView>().viewID = photonviewid;
	}
}
