/*
 * Drives the shared start of a networked battle from the room screen. The master calls
 * SyncStartBattle, which closes the room, fills empty seats with robots and sends StartBattle to
 * every client. Each client then sets startTimer from the server timestamp, and Update loads the
 * chosen map once PhotonNetwork.time reaches it. SyncStartFightJJC2v2 takes another path: every
 * client records the group, leaves the room and loads the next level a second later. The remaining
 * RPCs open popups on every client except the sender.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
public class PhotonManager_BattleMain : Photon.PunBehaviour
{
    public UIPanel_BattleMain panel;

    private bool b_roomOwner;
    private CC_GameManager gamemanager;
    /// <summary>
    /// Holds a server time in seconds at which the map is loaded; zero means no load is pending.
    /// </summary>
    private float startTimer;

    public CC_GameManager gameManager { get { return gamemanager; } }

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        // A fixed view ID lets RPCs sent through this manager reach the matching component on
        // every client, so it must be the same on all clients and differ from the other managers'
        // IDs, such as 102 and 104.
        photonView.viewID = 100;
        // The stored value must be a float, or the cast fails.
        if (PhotonNetwork.room.customProperties["tm"] != null)//房间关闭时的时间戳
            panel.f_roomCloseTimer = (float)PhotonNetwork.room.customProperties["tm"];
    }

    void Update()
    {
        if (startTimer != 0f)
        {
            if (startTimer <= (float)PhotonNetwork.time)
            {
                // Reset before loading, so the level is loaded only once even though Update keeps
                // running.
                startTimer = 0f;
                PhotonNetwork.LoadLevel(PUNSingleton.selectedMapName);
            }
        }
    }

    //----------------------------------RPC----------------
    #region StartBattle
    /// <summary>
    /// 开始战斗一起战斗
    /// </summary>
    public void SyncStartBattle()
    {
        PhotonNetwork.room.open = false;
        gamemanager.GetNextLevelName();
        // The master fills the empty seats with robots: even seats ("id") are team 1, odd seats team 2.
        // The list is made anew here too, as a master that picked nothing before the room's time ran out never pressed GO.
        AIManagerSingleton.AI = new AIManager() { AIs = new List<AIBehaviourBase>() };
        int[] wl = new int[2], num = new int[2];
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            // A player without "id" is counted at index 0; otherwise the seat's parity picks the
            // index, so id 3 counts in num[1] and id 4 in num[0]. Every player must carry an int
            // under "wl", or the cast throws.
            int team = p.customProperties["id"] == null ? 0 : (int)p.customProperties["id"] % 2;
            num[team]++;
            wl[team] += (int)p.customProperties["wl"];
        }
        // Both teams are given the local player's cup tier.
        int cuptier = PlayerSingleton.antiplayerbasedata.crrtcuptie;
        Manager_AIFillRule aifill = (Manager_AIFillRule)FindObjectOfType(typeof(Manager_AIFillRule));
        // The two arena modes use the arena fill, which takes only head counts; every other mode
        // also passes the win totals and cup tiers.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
            aifill.Fill_ArenaAI(num[0], num[1], PhotonNetwork.playerList);
        else
            aifill.Fill_AI(wl[0], wl[1], num[0], num[1], cuptier, cuptier, PhotonNetwork.playerList);
        // Sent only after the robots are filled, so the fill is done before any client begins
        // loading.
        photonView.RPC("StartBattle", PhotonTargets.All, PUNSingleton.selectedMapName);
    }
    [PunRPC]
    public void StartBattle(string name, PhotonMessageInfo info)
    {
        PUNSingleton.selectedMapName = name;
        // Example: an RPC stamped 300.2 sets startTimer to 300.7, Update loads the map once server
        // time reaches it, and the countdown is given 301.7. Because the server stamp is used
        // rather than the local arrival time, all clients load at the same moment.
        startTimer = (float)info.timestamp + 0.5f;//服务器时间戳0.5秒后 执行加载关卡命令  
        panel.AssignTakingHeroAndWeaponIfPlayerNotSelect();
        panel.GetSyncedCountDownTimer(startTimer+1);

        PhotonNetwork.offlineMode = false;
        GamePlaySingleton.b_ConnectNetwork = true; //开始战斗 设置是联网状态
        if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
        {
            // Only the boss mode spends a ticket, and it does so on every client that receives the
            // RPC.
            Manager_JJCRanking_Boss m = (Manager_JJCRanking_Boss)FindObjectOfType(typeof(Manager_JJCRanking_Boss));
            m.Serve_UseATicket(3, 1);//使用门票
        }
    }
    #endregion global data
    #region JJC2v2 Temp
    /// <summary>
    /// 开始战斗一起战斗
    /// </summary>
    public void SyncStartFightJJC2v2() { photonView.RPC("StartFightJJC2v2", PhotonTargets.All); }
    [PunRPC]
    public void StartFightJJC2v2(PhotonMessageInfo info)
    {
        // The player count, master flag and room name are saved before LeaveRoom, because they are
        // read from the current room.
        PUNSingleton.GrpBttle_pnum = PhotonNetwork.playerList.Length;
        PUNSingleton.GrpBttle_master = PhotonNetwork.isMasterClient;
        PUNSingleton.GrpBttle_nm = PhotonNetwork.room.name;
        string nextlevel =gamemanager.GetNextLevelName(); 
        // With only one player the average is skipped, and GrpBttle_aCup keeps its earlier value.
        if(PUNSingleton.GrpBttle_pnum > 1)
        { 
            int cupavg = 0;
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                cupavg += (int)PhotonNetwork.playerList[i].customProperties["pc"];
            }
            // Integer division: cups of 1500 and 1601 give 3101 / 2 = 1550. Every player must
            // carry an int under "pc".
            PUNSingleton.GrpBttle_aCup =cupavg/ PhotonNetwork.playerList.Length;      
        }
        panel.AssignTakingHeroAndWeaponIfPlayerNotSelect();
        PhotonNetwork.offlineMode = false;
        GamePlaySingleton.b_ConnectNetwork = true; //开始战斗 设置是联网状态
        PhotonNetwork.LeaveRoom();
        panel.OpenPanelLoading();
        // The coroutine is started by its name, so the string must match delayToLoadLevel. Its
        // one-second wait puts the level load after the leave request and after the loading panel
        // opens.
        StartCoroutine("delayToLoadLevel", nextlevel);
    }
    IEnumerator delayToLoadLevel(string nextlevel)
    {
        yield return new WaitForSeconds(1);
        PhotonNetwork.LoadLevel(nextlevel);
    }
    #endregion
    #region
    /// <summary>本地账号，无门票弹窗</summary>
    public void SyncNoTicketAnyMore(string name, int noticket) { photonView.RPC("NoTicketAnyMore", PhotonTargets.All, name, noticket); }
    [PunRPC]
    public void NoTicketAnyMore(string name, int noticket, PhotonMessageInfo info)
    {
        // The RPC goes to all clients, so the sender filters itself out, and only the other
        // players see the popup.
        if (info.sender != PhotonNetwork.player) //不是本地发送的
        {
            panel.OpenNoTicketAnyMore(name, noticket);
        }
    }
    #endregion
    #region
    /// <summary>开局，游戏数据版本不一致。比如：有的玩家游戏数据没初始化完成，弹窗提示</summary>
    public void TSyncGameVersionNotEqual() { photonView.RPC("TGameVersionNotEqual", PhotonTargets.All,ServerSingleton.m_versionId); }
    [PunRPC]
    public void TGameVersionNotEqual(int versionid, PhotonMessageInfo info)
    {
        // As with the ticket popup, the sending client skips itself and only other players are
        // shown the version mismatch.
        if (info.sender != PhotonNetwork.player) //不是本地发送的
        {
            panel.OpenGameVersionNotEqual(versionid);
        }
    }
    #endregion




    #region 玩家中途进入游戏
    /// <summary>
    /// 玩家中途进入游戏，生成的Tank
    /// </summary>
    public void AddNewAI(int num)
    {
        // Only the master sends this, and every client, the master included, then runs
        // AddAILocally.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("AddAI", PhotonTargets.All, num); 
        }
    }
    [PunRPC]
    public void AddAI(int num, PhotonMessageInfo info)
    {
        AddAILocally(num);
    }

    public void AddAILocally(int num)
    {
        print("我还没做，等等吧");
    }

    #endregion
}
