using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Master of the escort (tug) level, on the GamePlayManager object. The escorted thing sits on a
/// path at ObinitialDistance; while fighting, the master client moves it toward the side of the
/// team that outnumbers the other around it (team 0 toward the start of the path, team 1 toward
/// its end), and gives every player the farthest distance its team has reached.
/// </summary>
public class GameMaster_EscortLevel : MonoBehaviour {
	[SerializeField][Header("----------------星级距离")]
	public ObscuredFloat Obdis_Star_1 = 10f;
	public ObscuredFloat Obdis_Star_2 = 20f;
	public ObscuredFloat Obdis_Star_3 = 30f;
	[SerializeField][Header("----------------多近才能推动")]
	public float distance_ToMove = 5f;
	[SerializeField][Header("----------------推动速度")]
	public float moveSpeed = 1f;

	public CydaLin.MoveAlongPath moveAlongPath;

	[HideInInspector] public ObscuredFloat ObinitialDistance;
	[HideInInspector] public ObscuredFloat ObcrrtDistance;
	[HideInInspector] public PlayerAroundStatus arroundstatus;
	[HideInInspector] public GamePlayManager gameplayManager;

	// The farthest each team (0, 1) has pushed from the start point.
	float[] maxDistance = new float[2];

	void Start () {
		gameplayManager = transform.GetComponent<GamePlayManager>();
		gameplayManager.gamemaster_tug = this;
		ObinitialDistance = moveAlongPath.distance;
		ObcrrtDistance = moveAlongPath.distance;
	}

	void Update () {
		// Other clients get the distance from the escorted thing's stream.
		if (GamePlaySingleton.b_ConnectNetwork && !PhotonNetwork.isMasterClient) {
			return;
		}

		int myteam = (int)PUNSingleton.OblocalPlayerTeamIndex % 2;
		float speed = 0f;
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting || PUNSingleton.multipleGameStatus == FightingGameStatus.OVERTIME) {
			if (arroundstatus == PlayerAroundStatus.Friend) {
				speed = myteam == 0 ? -moveSpeed : moveSpeed;
			} else if (arroundstatus == PlayerAroundStatus.Enemy) {
				speed = myteam == 0 ? moveSpeed : -moveSpeed;
			}
		}
		moveAlongPath.speed = speed;
		ObcrrtDistance = moveAlongPath.distance;

		float[] pushed = { (float)ObinitialDistance - (float)ObcrrtDistance, (float)ObcrrtDistance - (float)ObinitialDistance };
		for (int team = 0; team < 2; team++) {
			if (pushed [team] > maxDistance [team]) {
				maxDistance [team] = pushed [team];
				SendMaxDistance (team == myteam ? "Friend" : "Enemy", maxDistance [team]);
			}
		}
	}

	// Every player whose root carries the tag gets the distance.
	void SendMaxDistance (string roottag, float dis) {
		if (gameplayManager.m_actors != null) {
			for (int i = 0; i < gameplayManager.m_actors.Count; i++) {
				if (gameplayManager.m_actors [i] != null && gameplayManager.m_actors [i].tag == roottag) {
					gameplayManager.m_actors [i].TransmitSyncEscortMaxDistance (dis);
				}
			}
		}
		if (gameplayManager.m_baseRoots != null) {
			for (int i = 0; i < gameplayManager.m_baseRoots.Count; i++) {
				if (gameplayManager.m_baseRoots [i] != null && gameplayManager.m_baseRoots [i].tag == roottag) {
					gameplayManager.m_baseRoots [i].transmitController.TransmitSyncEscortMaxDistance (dis);
				}
			}
		}
	}
}
