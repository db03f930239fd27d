using UnityEngine;

/// <summary>
/// Drops random items in the battle, on the GamePlayManager object. From the start of the fight
/// (InitialAllPropControllers, called every frame of the fight's first seconds, arms it once) the
/// master client, or the only client offline, picks an item and a spawn point every spawnInterval
/// seconds; online the pick goes to every client (PUNGamePlayManager.SpawnRandomItem), which spawns
/// it with SpawnItem.
/// </summary>
public class PUNPropsControl : MonoBehaviour {
	public ItemBase[] items;
	public Transform[] spawnPoints;
	public float spawnInterval = 20f;

	bool b_started;
	float nextSpawnTime;

	public void InitialAllPropControllers () {
		if (b_started) {
			return;
		}
		b_started = true;
		nextSpawnTime = Time.time + spawnInterval;
	}

	void Update () {
		if (!b_started || items == null || items.Length == 0 || spawnPoints == null || spawnPoints.Length == 0) {
			return;
		}
		if (GamePlaySingleton.b_ConnectNetwork && !PhotonNetwork.isMasterClient) {
			return;
		}
		if (Time.time < nextSpawnTime) {
			return;
		}
		nextSpawnTime = Time.time + spawnInterval;
		int itemindex = Random.Range(0, items.Length);
		int spawnIndex = Random.Range(0, spawnPoints.Length);
		if (GamePlaySingleton.b_ConnectNetwork) {
			GetComponent<GamePlayManager>().TransmitSpawnItem(itemindex, spawnIndex);
		} else {
			SpawnItem(itemindex, spawnIndex);
		}
	}

	public void SpawnItem (int itemindex, int spawnIndex) {
		GameObject obj = ObjectPoolSingleton.Instantiate(PoolType._Item, items[itemindex].gameObject, spawnPoints[spawnIndex].position, spawnPoints[spawnIndex].rotation);
		GetComponent<GamePlayManager>().SpawnItemLocally(obj.GetComponent<ItemBase>());
	}
}
