/*
 * Runs a three-flag capture mode: the base holds the stand distance and stand time settings plus
 * each flag's owner and timers, and the level class spawns the flags. On start the master client
 * sends a buffered spawn RPC for each spawn point, and every client hides the spawn points.
 * RefreshFlagBelong records a flag's new owner and sends the whole table once.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.WebRequest;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameMaster_FlagBase : MonoBehaviour {
	[SerializeField][Header("----------------距离旗子多远")]
	public ObscuredFloat ObstandDistance = 5.0f;
	[SerializeField] [Header("----------------站在旗子多久")]
	public ObscuredFloat ObmaxTimeOnStand = 5.0f;
    [SerializeField] [Header("----------------旗子UI颜色")]
    public Color flagColor_enemy = Color.red;
    public Color flagColor_friend = Color.blue;

    /// <summary>
    /// Slot is the flag number minus one, as RefreshFlagBelong reads it.
    /// </summary>
    public ObscuredInt[] ObflagBlongFriend = new ObscuredInt[3];  //0 中立  1敌人 2友方
    public ObscuredFloat[] ObenmyOnTimer = new ObscuredFloat[3];//表示累计了多久计时器
    public ObscuredFloat[] ObfriendOnTimer = new ObscuredFloat[3];//表示累计了多久计时器
}

public class GameMaster_PennonLevel : GameMaster_FlagBase {
	public GameObject flagPrefab;  //令牌

	public Pennon_FlagHandler[] spawnPoint;  //令牌生成点

    GamePlayManager gameplaymanager;
    
	// Use this for initialization
    void Start() {

        gameplaymanager = transform.GetComponent<GamePlayManager>();
        gameplaymanager.gamemastger_Pennon = this;

        foreach (Pennon_FlagHandler sp in this.spawnPoint) {
            if (PhotonNetwork.isMasterClient) {
                // A scene view ID is not tied to a player, so every client can give its copy of
                // the same flag this one ID.
                int id = PhotonNetwork.AllocateSceneViewID();
                PhotonView photon = PhotonView.Get(this);
                photon.RPC("TransmitSpawnFlagOnNetwork", PhotonTargets.AllBuffered, sp.transform.position, sp.transform.rotation, id, sp.flagIndex, PhotonNetwork.player);
            }

            //设置旗子触发器禁用
            sp.gameObject.SetActive(false);
		}
	}

    public void SpawnFlagsLocally(Vector3 pos, Quaternion rot, int id, int flagID) {

        GameObject flag = Instantiate(this.flagPrefab,
                                          pos,
                                          rot);

        PhotonView flagPhotonView = flag.GetComponent<PhotonView>();

        // With the received ID, every client's copy of this flag answers to the same network view.
        flagPhotonView.viewID = id;

        Pennon_FlagHandler fh = flag.GetComponent<Pennon_FlagHandler>();
        fh.Initial(flagID);  //初始化旗子信息
    }

    //刷新阵营验证
    public void RefreshFlagBelong(int index, int result) {
        // index is 1-based: index 2 with result 1 checks slot 1, and if it already holds 1 nothing
        // is written or sent.
        bool changed = ObflagBlongFriend[index - 1] != result;
        //刷新玩家
        if (gameplaymanager.m_actors != null) {
            for (int i = 0; i < gameplaymanager.m_actors.Count; i++) {
                if (changed) {

                    ObflagBlongFriend[index - 1] = result;

                    if (gameplaymanager.m_actors[i] != null) {
                        // The obscured values are copied into plain ints for sending, such as {0,
                        // 1, 2}.
                        int[] outs = new int[ObflagBlongFriend.Length];
                        for (int j = 0; j < outs.Length; j++) {
                            outs[j] = ObflagBlongFriend[j];
                        }
                        gameplaymanager.m_actors[i].TransmitSyncPennonFlagBelong(outs);
                        // One send sets the shared table and reaches every client.
                        return;
                    }
                }
            }
        }
        //刷新阵营建筑！
        if (gameplaymanager.m_baseRoots != null) {
            // Reached only when no non-null actor sent the table; the first non-null base root
            // sends it instead.
            for (int i = 0; i < gameplaymanager.m_baseRoots.Count; i++) {

                if (changed) {

                    ObflagBlongFriend[index - 1] = result;

                    if (gameplaymanager.m_baseRoots[i] != null) {
                        int[] outs = new int[ObflagBlongFriend.Length];
                        for (int j = 0; j < outs.Length; j++) {
                            outs[j] = ObflagBlongFriend[j];
                        }
                        gameplaymanager.m_baseRoots[i].transmitController.TransmitSyncPennonFlagBelong(outs);
                        return;
                    }
                }
            }
        }
    }
}
