using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Master of the boss level, on the GamePlayManager object: the stars (share of the boss's HP
/// taken), how many deaths a player may have, and the boss, spawned at the start of the level
/// (online by the master client, for every client).
/// </summary>
public class GameMaster_CoorperateLevel : MonoBehaviour {
	[SerializeField][Header("----------------一星：打掉Boss血量的比例")]
	public ObscuredFloat ObdamageRate_1star = 0.3f;
	[SerializeField][Header("----------------二星：打掉Boss血量的比例")]
	public ObscuredFloat ObdamageRate_2star = 0.6f;
	[SerializeField][Header("----------------玩家最多死亡次数")]
	public ObscuredInt ObmaxPlayerDeath = 3;

	public GameObject bossPrefab;
	public Transform bossSpawnPoint;
	public int bossID = 10101;

	[HideInInspector] public ROOTBossManager[] bosses;
	[HideInInspector] public BaseRootManager[] baseBossManagers;

	void Start () {
		GamePlayManager gameplaymanager = transform.GetComponent<GamePlayManager>();
		gameplaymanager.gamemaster_boss = this;

		if (!GamePlaySingleton.b_ConnectNetwork) {
			SpawnBoss (0, (int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier);
		} else if (PhotonNetwork.isMasterClient) {
			transform.GetComponent<PUNGamePlayManager>().TransmitSpawnBoss (PhotonNetwork.AllocateSceneViewID (), (int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier);
		}
	}

	public void SpawnBoss (int photonviewid, int tier) {
		GameObject boss = (GameObject)Instantiate (bossPrefab, bossSpawnPoint.position, bossSpawnPoint.rotation);
		BaseRootManager root = boss.GetComponent<BaseRootManager>();
		if (GamePlaySingleton.b_ConnectNetwork) {
			boss.GetComponent<PhotonView>().viewID = photonviewid;
			root.mainController.InitialPlayer_Online (PlayerCamp.Enemy, ControlType.Robot, 0, "Boss", bossID, 0, tier);
		} else {
			// Offline the boss takes its tier from the saved boss data itself.
			root.mainController.InitialPlayer_Single (PlayerCamp.Enemy, ControlType.Robot, "Boss", bossID, tier, 0, 0, 0f, 0f);
		}
		baseBossManagers = new BaseRootManager[] { root };
	}
}
