/*
 * Carries the battle's shared events over Photon. Each Transmit method sends an RPC through this
 * object's PhotonView, and the matching PunRPC method runs on the clients and forwards to
 * GamePlayManager or to other components on the same GameObject. Several Transmit methods skip the
 * RPC and call the local handler directly when only one player is in the room. The class also
 * picks a new master client by the lowest "ping" custom property and keeps PUNSingleton's master
 * team index in sync. It ends the fight when a disconnect leaves only one side, and it reacts to
 * joining and connection loss. Awake must cache GamePlayManager, since nearly every handler uses
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;

public class PUNGamePlayManager : Photon.PunBehaviour {

    private NetworkPlayer m_PlayerIsMine;
    /// <summary>
    /// The GamePlayManager on this same GameObject, cached in Awake; ConfirmLoad fetches it again
    /// if it is missing.
    /// </summary>
    private GamePlayManager gameplaymanager;

	/// <summary>
	/// 如果色孔中是PUNPlayerInitial，这里会报错
	/// </summary>
	void Awake(){
        // Each battle starts with the normal finish type; OnPhotonPlayerDisconnected may later
        // switch it to someonedisconnect.
        PUNSingleton.multipleBattleFinishType = BattleFinishType.normal;
        gameplaymanager = this.GetComponent<GamePlayManager>();
	}
	
	public void GameOver_ClosePhotonConnect (){
	}

	//Simulation Room Players Load Completed
	public void TransmitConfirmLoadPlayer(){
		// PhotonTargets.All also runs the RPC on the sender, but only the master client counts it.
		photonView.RPC ("ConfirmLoad", PhotonTargets.All);
	}

	[PunRPC]
	public void ConfirmLoad(){
        // Only the master tallies, so each client's confirmation raises ObloadedPlayers once, on
        // one machine.
        if (!PhotonNetwork.isMasterClient)
            return;
		if(!gameplaymanager)
			gameplaymanager = this.GetComponent<GamePlayManager>();
		gameplaymanager.ObloadedPlayers++;
	}
	
	//Transmit a single player created character
	public void TransmitOnCreateCharacter(int playerTeamId){
        // -1 marks a call from a non-master client. The master sends its own team id, so receivers
        // update ObMasterClientTeamIndex; every call still rebuilds the player list on all
        // clients.
        int mastarclientid = -1;
        if (PhotonNetwork.isMasterClient)
            mastarclientid = playerTeamId;
		photonView.RPC ("ConfirmCreateCharacter", PhotonTargets.All, mastarclientid);
	}
	
	//Transmit a single player created character
	[PunRPC]
	public void ConfirmCreateCharacter(int masterclientid){
        if(masterclientid != -1)
            PUNSingleton.ObMasterClientTeamIndex = (ObscuredInt)masterclientid;
		gameplaymanager.InitialAllPlayerList();
	}


    public void TransmitSpawnAI(int i, int viewid)
    {
        // AllBuffered keeps the call in the room, so players who join later also spawn AI created
        // before they arrived.
        photonView.RPC("SpawnAI", PhotonTargets.AllBuffered, i, viewid);
    }

    [PunRPC]
    public void SpawnAI(int i, int viewid)
    {
        // Clients without an AI manager ignore the spawn.
        if (gameplaymanager.aimanager)
        {
            gameplaymanager.aimanager.SpawnAILocally(i, viewid);
        }
    }

    public void SetNewMasterClient()
    {
        // Starts from the current master. Outside Arena_Boss_2P, the loop keeps the index with the
        // lowest parsed "ping", skipping the local player. Example: pings 80, 50 and 120 at
        // indices 0 to 2 give index 1, because 80 > 50 and 50 > 120 is false. Index 0 is replaced
        // only if it has a ping itself. With one player the loop does not run and the current
        // master stays. Each "ping" must parse as an int, or int.Parse throws.
        int newclientid = PhotonNetwork.masterClient.ID;
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Arena_Boss_2P)
        {
            int newmasterid = 0;
            for (int j = 1; j < PhotonNetwork.playerList.Length; j++)
            {
                if (PhotonNetwork.playerList[j].customProperties["ping"] != null && PhotonNetwork.playerList[j] != PhotonNetwork.player)
                {
                    int nextping = int.Parse(PhotonNetwork.playerList[j].customProperties["ping"].ToString());
                    if (PhotonNetwork.playerList[newmasterid].customProperties["ping"] != null && int.Parse(PhotonNetwork.playerList[newmasterid].customProperties["ping"].ToString()) > nextping)
                    {
                        newmasterid = j;
                    }
                }
                if (PhotonNetwork.playerList[newmasterid].ID != newclientid)
                {
                    newclientid = PhotonNetwork.playerList[newmasterid].ID;
                }
            }
        }

        // Buffered, so players who join later also receive the choice.
        photonView.RPC("SyncNewMasterClient", PhotonTargets.AllBuffered, newclientid);
    }
    [PunRPC]
    public void SyncNewMasterClient(int newmasterid)
    {
        // Only the chosen client, and only if it is not already master, claims mastership.
        if (PhotonNetwork.player.ID == newmasterid && !PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }
    }

    /// <summary>
    /// 通知所有玩家FinishSettleRPC函数
    /// </summary>
    public void TransmitAllPlayerSettled()
    {
		// Stores the current game status in the room property "status" with no expected values, so
		// the write is unconditional, before every client is told that all players have settled.
		Room rroom = PhotonNetwork.room;
		ExitGames.Client.Photon.Hashtable playerStatus = new ExitGames.Client.Photon.Hashtable();
		playerStatus.Add("status", (int)PUNSingleton.multipleGameStatus);
		rroom.SetCustomProperties(playerStatus, null, false);
        // PhotonNetwork.time is the shared network time, so every client receives the same settle
        // time stamp.
        photonView.RPC("AllPlayerSettled", PhotonTargets.All, (float)PhotonNetwork.time);
    }
    [PunRPC]
    public void AllPlayerSettled(float photontime)
    {
        // The master also rebroadcasts its team index; every client then runs
        // GamePlayManager.AllPlayerSettled.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("SyncMasterTeamIndex", PhotonTargets.All, (int)PUNSingleton.OblocalPlayerTeamIndex);
        }
        gameplaymanager.AllPlayerSettled(photontime);
    }
    public void GetBetterMasterClient()
    {
        // Same lowest-ping choice as SetNewMasterClient, but only the master runs it and it does
        // not skip the local player. The result goes out unbuffered, and in Arena_Boss_2P nothing
        // is sent.
        if (PhotonNetwork.isMasterClient)
        {
            int newmasterid = PhotonNetwork.masterClient.ID;
            if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Arena_Boss_2P)
            {
                int newclientid = 0;
                for (int j = 1; j < PhotonNetwork.playerList.Length; j++)
                {
                    if (PhotonNetwork.playerList[j].customProperties["ping"] != null)
                    {
                        int nextping = int.Parse(PhotonNetwork.playerList[j].customProperties["ping"].ToString());
                        if (PhotonNetwork.playerList[newclientid].customProperties["ping"] != null && int.Parse(PhotonNetwork.playerList[newclientid].customProperties["ping"].ToString()) > nextping)
                        {
                            newclientid = j;
                        }
                    }
                    if (PhotonNetwork.playerList[newclientid].ID != newmasterid)
                    {
                        newmasterid = PhotonNetwork.playerList[newclientid].ID;
                    }
                }
                photonView.RPC("GetNewMasterClient", PhotonTargets.All, newmasterid);
            }
        }
    }

    [PunRPC]
    public void GetNewMasterClient(int newmasterid)
    {
        // Same rule as SyncNewMasterClient: only a matching client that is not yet master calls
        // SetMasterClient.
        if (PhotonNetwork.player.ID == newmasterid && !PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }
    }
	
	//Transmit game is over
	public void TransmitGameOverTime(){
        // With other players present, the RPC starts the end countdown on every client; alone, the
        // same three steps run locally.
        if (PhotonNetwork.playerList.Length > 1)
        {
            photonView.RPC("GameOverTime", PhotonTargets.All);
        }
        else
        {
            PUNSingleton.ObtotalTime = 30;
            gameplaymanager.ObstartTime = (float)PhotonNetwork.time;
            gameplaymanager.ReadyToOverTime();
        }
	}

    //Transmit game is over
    [PunRPC]
    private void GameOverTime()
    {
        // Sets total time to 30 and the start time to the current network time before
        // ReadyToOverTime.
        PUNSingleton.ObtotalTime = 30;
        gameplaymanager.ObstartTime = (float)PhotonNetwork.time;
        gameplaymanager.ReadyToOverTime();
    }
	
	//基于系统的自动判断，如果连接不通畅就断开了，那么把断开的原因告诉大家
	public override void OnPhotonPlayerDisconnected(PhotonPlayer disconnetedPlayer){

        // In watch mode, a leaving player with the "vw" property is a spectator and changes
        // nothing.
        if (GamePlaySingleton.b_enableWatchMode && disconnetedPlayer.customProperties["vw"] != null)
            return;

        if (PUNSingleton.multipleGameStatus != FightingGameStatus.Finished)
        {
            // bfight true means the disconnect ends the battle. If more than one player remains,
            // the m_rootTag of every other listed player is compared, matching the leaver by the
            // "pn" name; tags A and A keep it true, while A and B set it false. If only the local
            // player remains, it stays true.
            bool bfight = true;
            if (PhotonNetwork.playerList.Length > 1)
            {
                string rootTag = null;
                if (gameplaymanager.allPlayerList != null)
                {
                    for (int i = 0; i < gameplaymanager.allPlayerList.Length; i++)
                    {
                        if (disconnetedPlayer.customProperties["pn"].ToString() != gameplaymanager.allPlayerStatusList[i].m_PlayerName && gameplaymanager.allPlayerList[i] != null)
                        {
                            if (string.IsNullOrEmpty(rootTag))
                            {
                                rootTag = gameplaymanager.allPlayerList[i].playerstatus.m_rootTag;
                            }
                            else if (rootTag != gameplaymanager.allPlayerList[i].playerstatus.m_rootTag)
                            {
                                bfight = false;
                                break;
                            }
                        }
                    }
                }
                else 
                {
                    for (int i = 0; i < gameplaymanager.m_baseRoots.Count; i++)
                    {
                        if (disconnetedPlayer.customProperties["pn"].ToString() != gameplaymanager.allPlayerStatusList[i].m_PlayerName && gameplaymanager.m_baseRoots[i] != null)
                        {
                            if (string.IsNullOrEmpty(rootTag))
                            {
                                rootTag = gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.m_rootTag;
                            }
                            else if (rootTag != gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.m_rootTag)
                            {
                                bfight = false;
                                break;
                            }
                        }
                    }
                }
            }
            // Any live AI keeps the battle going.
            if (AIManagerSingleton.AI != null && AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0)
            {
                bfight = false;
            }
            // A BOSS battle without Obb_HelpBoss also keeps going.
            if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS && !PUNSingleton.Obb_HelpBoss)
            {
                bfight = false;
            }
            if (bfight)
            {
                if (PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.BOSS)
                {
                    gameplaymanager.UI_Main.ShowMessage("对方激动的掉线了,战斗结束！", 3f);
                }
                // The coroutine is started by name, so it must match the method below. Setting
                // Finished right away makes later disconnects and connection callbacks return
                // early.
                StartCoroutine("delayToShowSum");
                PUNSingleton.multipleGameStatus = FightingGameStatus.Finished;

                PUNSingleton.multipleBattleFinishType = BattleFinishType.someonedisconnect;
            }
            else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
            {
                // In BOSS mode, a disconnect that does not end the battle only shows a notice to
                // the remaining player.
                gameplaymanager.UI_Main.ShowMessage("好友离开了，全靠你自己了！", 3f);
            }
        }
	}

    IEnumerator delayToShowSum()
    {
        // The 3-second wait matches the 3-second message shown before it.
        yield return new WaitForSeconds(3.0f);
        gameplaymanager.gameplayManagerSum.GameComplete_ReadyShowSummary(gameplaymanager);
    }

    #region test pvp

    //Transmit game is over
    public void TransmitGameComplete(bool timeup = false)
    {
        // Same single-player shortcut as TransmitGameOverTime; timeup is stored in
        // ObtimeUpAndGameOver before GameReallyComplete on every path.
        if (PhotonNetwork.playerList.Length > 1)
        {
            photonView.RPC("GameComplete", PhotonTargets.All, timeup);
        }
        else
        {
            PUNSingleton.ObtimeUpAndGameOver = timeup;
            gameplaymanager.GameReallyComplete();
        }
    }

	//Transmit game is over
	[PunRPC]
	public void GameComplete(bool timeup){
        PUNSingleton.ObtimeUpAndGameOver = timeup;
		gameplaymanager.GameReallyComplete ();
	}
	
	
    public void TransmitSpawnBoss(int photonviewid, int tier)
    {
        photonView.RPC("SpawnBoss", PhotonTargets.All, photonviewid, tier);
    }

    [PunRPC]
    public void SpawnBoss(int photonviewid, int tier)
    {
       // Needs a GameMaster_CoorperateLevel on this GameObject. The RPC is not buffered, so
       // players who join later miss the spawn.
       gameObject.transform.GetComponent<GameMaster_CoorperateLevel>().SpawnBoss(photonviewid, tier);
    }

    public void TransmitSpawnMonster(int photonviewid, int posindex)
    {
        photonView.RPC("SpawnMonster", PhotonTargets.All, photonviewid, posindex);
    }

    [PunRPC]
    public void SpawnMonster(int photonviewid, int posindex)
    {
        // Needs a MonsterGamePlayManager on this GameObject.
        gameObject.transform.GetComponent<MonsterGamePlayManager>().SpawnMonster(photonviewid, posindex);
    }

    #endregion

    #region item

    /// <summary>
    /// 传送门道具出现时传输
    /// </summary>
    public void TransmitSpawnItem(int itemindex, int spawnIndex)
    {
        photonView.RPC("SpawnRandomItem", PhotonTargets.All, itemindex, spawnIndex);
    }

    /// <summary>
    /// 传送门道具出现时传输
    /// 同步随机道具的产生以及产生后的道具位置
    /// </summary>
    [PunRPC]
    void SpawnRandomItem(int itemindex, int spawnIndex)
    {
        // Needs a PUNPropsControl on this GameObject; itemindex and spawnIndex pass through
        // unchanged.
        PUNPropsControl propsControl = gameObject.transform.GetComponent<PUNPropsControl>();
        propsControl.SpawnItem(itemindex, spawnIndex);
    }

    #endregion
    #region net
    //Update pennon scene net-working
    [PunRPC]
    public void TransmitSpawnFlagOnNetwork(Vector3 pos, Quaternion rot, int phvId, int flagId, PhotonPlayer php)
    { 
        // Searches the scene for a GameMaster_PennonLevel on every call, and expects one to exist.
        GameMaster_PennonLevel currentGM = (GameMaster_PennonLevel)FindObjectOfType(typeof(GameMaster_PennonLevel));
        currentGM.SpawnFlagsLocally(pos, rot, phvId, flagId);
    }
    #endregion
    #region other
    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        // The new master rebroadcasts its team index, buffered, so later joiners get it too.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("SyncMasterTeamIndex", PhotonTargets.AllBuffered, (int)PUNSingleton.OblocalPlayerTeamIndex);
        }

        if (gameplaymanager.allPlayerList != null)
        {
            for (int i = 0; i < gameplaymanager.allPlayerList.Length; i++)
            {
                // On every client, AI-controlled players in both allPlayerList and m_baseRoots get
                // b_inRolling cleared.
                if (gameplaymanager.allPlayerList[i] != null && gameplaymanager.allPlayerList[i].playerstatus.m_IamAI)
                {
                    ROOTPlayerManager manager = gameplaymanager.allPlayerList[i].GetComponent<ROOTPlayerManager>();
                    if (manager)
                    {
                        manager.b_inRolling = false;
                    }
                }
            }
        }
        if (gameplaymanager.m_baseRoots != null)
        {
            for (int i = 0; i < gameplaymanager.m_baseRoots.Count; i++)
            {
                if (gameplaymanager.m_baseRoots[i] != null && gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.m_IamAI)
                {
                    gameplaymanager.m_baseRoots[i].b_inRolling = false;
                }
            }
        }
        
        base.OnMasterClientSwitched(newMasterClient);
    }

    [PunRPC]
    public void SyncMasterTeamIndex(int masterteamindex)
    {
        // Stored as ObscuredInt from the anti-cheat library.
        PUNSingleton.ObMasterClientTeamIndex = (ObscuredInt)masterteamindex;
    }
    #endregion
    #region cao	
	//used for panic revival PVP mode
	public void TransmitCaoTooken(bool turn, int caoindex, int tookenteamid){

        if (PhotonNetwork.playerList.Length > 1)
        {
            // The bool travels as 1 or 0 and is turned back into a bool in SyncCaoTooken.
            photonView.RPC("SyncCaoTooken", PhotonTargets.All, turn ? 1 : 0, caoindex, tookenteamid);
        }
        else
        {
            gameplaymanager.m_CaoControl[caoindex].Turn(turn, tookenteamid);
        }
	}
	
	[PunRPC]
	public void SyncCaoTooken(int turn, int caoindex, int tookenteamid){
		ICollection caoControls = gameplaymanager.m_CaoControl as ICollection;
		// The cast yields null if m_CaoControl is null or not a collection. Out-of-range indices
		// are dropped; with three entries, caoindex 3 is ignored.
		if (caoControls == null || caoindex < 0 || caoindex >= caoControls.Count)
			return;
		gameplaymanager.m_CaoControl[caoindex].Turn(turn == 1 ? true : false, tookenteamid);
	}
	#endregion
	
	#region compliment other	

	public void TransmitComplimentPlayer(long targetuid, long complimentuid, string complimentnickname){
		// Sent to everyone; only the client whose player_UID equals targetuid reacts.
		photonView.RPC("ComplimentPlayer", PhotonTargets.All, targetuid, complimentuid, complimentnickname);
	}
	
	[PunRPC]
	public void ComplimentPlayer(long targetuid, long complimentuid, string complimentnickname){
        if (PlayerSingleton.player_UID == targetuid)
        {
            UIPanel_Summary_Multipleplayer summaryUI = (UIPanel_Summary_Multipleplayer)FindObjectOfType(typeof(UIPanel_Summary_Multipleplayer));
            // Without an open summary panel, the compliment is dropped.
            if (summaryUI)
            {
                summaryUI.GetCompliment(complimentuid, complimentnickname);
            }
        }
	}
	#endregion
	
	#region PhotonMessages
	public override void OnConnectionFail(DisconnectCause cause){
		// Nothing is shown when not networked or once the battle is finished; otherwise the
		// disconnect tip appears before the base handler runs.
		if(!GamePlaySingleton.b_ConnectNetwork || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
			return;
		if(gameplaymanager)
			gameplaymanager.UI_Main.ShowTipsDisconnected();
		base.OnConnectionFail(cause);
	}
	
	public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
		if(!GamePlaySingleton.b_ConnectNetwork || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
			return;
		if(gameplaymanager)
			gameplaymanager.UI_Main.ShowTipsDisconnected();
		base.OnFailedToConnectToPhoton(cause);
	}
	
	public override void OnDisconnectedFromPhoton()
    {
		if(!GamePlaySingleton.b_ConnectNetwork || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
			return;
		if(gameplaymanager)
			gameplaymanager.UI_Main.ShowTipsDisconnected();
		base.OnDisconnectedFromPhoton();
	}
	
	public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
		base.OnPhotonInstantiate(info);
	}
	
	public override void OnJoinedRoom()
    {
		// The room must hold "st" as a float, or the cast fails. Setting Fighting here enables the
		// per-frame zone checks in CareerZoneController.Update.
		float PUN_StartTime = (float)PhotonNetwork.room.customProperties["st"];
        gameplaymanager.ObstartTime = PUN_StartTime;
		PUNSingleton.multipleGameStatus = FightingGameStatus.Fighting;
		base.OnJoinedRoom();
	}
	#endregion
}
