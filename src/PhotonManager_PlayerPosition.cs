/*
 * Keeps the seating in a room's lobby UI in step across all clients, driven by the master client.
 * Each player's seat is stored in its "id" custom property. When players join or leave, the master
 * assigns free seats, resolves duplicate seats, and builds a seat-to-nickname map as JSON. The
 * master sends this map to everyone through the ShowPlayerUI RPC and also stores it as room
 * property "rp", so a client that starts later can draw it in InitialRoom. Seat swaps and hero
 * readiness are written to the sender's own properties and broadcast by RPC, and receivers check
 * each seat index against panel.uiitems. Non-master clients find players by matching the "pn"
 * nickname.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

[Serializable]
public class RoomBattlePlayerBase
{
    public int posindex;
    public int avatarindex;
    public string playername;
}
public class PhotonManager_PlayerPosition : Photon.PunBehaviour
{
	public UIMod_PlayerPosition panel;
    public UIPanel_Battle_Friend friendpanel;
    void Start()
	{
		// Gives every client the same view ID, so RPCs sent from one instance reach the matching
		// component on the others; it has to be set before the first RPC.
		photonView.viewID = 101;
        InitialRoom();
    }
    void InitialRoom()
    {
        PUNSingleton.maxPlayer = PhotonNetwork.room.maxPlayers;
        // The master seats itself in the lowest free seat. Other clients draw the master's
        // published map if "rp" exists, or else wait for the ShowPlayerUI RPC.
        if (PhotonNetwork.isMasterClient)
        { 
            int posindex = RefreshedPlayerPosindex(PhotonNetwork.player);
            PhotonNetwork.player.customProperties["id"] = posindex;
            PhotonNetwork.player.SetCustomProperties(PhotonNetwork.player.customProperties);
            panel.ShowAnUnit(posindex, PlayerSingleton.player_ShowingUserName, PlayerSingleton.pPlayerBase.avatarid);
        }
        else if (PhotonNetwork.room.customProperties["rp"] != null)
        {
            ShowPlayers((string)PhotonNetwork.room.customProperties["rp"]);
        }
    }
    public void UpdatePlayerPositionIndex(int oldposindex, int newposindex)
    {
        PhotonNetwork.player.customProperties["id"] = newposindex;
        PhotonNetwork.player.SetCustomProperties(PhotonNetwork.player.customProperties);
        photonView.RPC("SwitchPositon", PhotonTargets.All, oldposindex, newposindex);
    }
    [PunRPC]
    public void SwitchPositon(int oldposindex, int newposindex, PhotonMessageInfo info)
    {
        // The sender's own copy of the RPC is dropped, so only the other clients apply the swap to
        // their panels.
        if(info.sender == PhotonNetwork.player)return;
        // Seat indexes received from the network are checked before they are used to index
        // panel.uiitems.
        if (!IsSeatIndex(oldposindex) || !IsSeatIndex(newposindex)) return;
        panel.GetSyncSwitchPos(oldposindex, newposindex);
    }
    private bool IsSeatIndex(int posindex)
    {
        // Also false when the panel or its items are not assigned yet, so RPCs that arrive early
        // are ignored instead of throwing.
        return panel != null && panel.uiitems != null && posindex >= 0 && posindex < panel.uiitems.Length;
    }
    public void SyncPlayerReady(int posindex)
    {
        // The properties keep the hero choice for later seat rebuilds, which read "hi" and "hl".
        // The RPC goes to All, so the sender's panel is updated by the same path; "ho" is stored
        // but not sent.
        PhotonNetwork.player.customProperties["id"] = posindex;
        PhotonNetwork.player.customProperties["hi"] = (int)PUNSingleton.ObtakingHero;
        PhotonNetwork.player.customProperties["hl"] = (int)PUNSingleton.takingHeroAttribute.ObHeroLevel;
        PhotonNetwork.player.customProperties["ho"] = (int)PUNSingleton.ObtakingHeroOutlookId;
        PhotonNetwork.player.SetCustomProperties(PhotonNetwork.player.customProperties);

        photonView.RPC("PlayerReady", PhotonTargets.All, posindex, (int)PUNSingleton.ObtakingHero, (int)PUNSingleton.takingHeroAttribute.ObHeroLevel);
    }
    [PunRPC]
    public void PlayerReady(int playerposindex, int heroid, int herolevel)
    {
        if (!IsSeatIndex(playerposindex)) return;
        panel.GetSyncPlayerReady(playerposindex, heroid, herolevel, PhotonNetwork.isMasterClient);
    }
    public override void OnPhotonPlayerDisconnected(PhotonPlayer disconnetedPlayer)
    {
        // A leaver who was never given a seat has no "id", so there is no seat to clear.
        if (disconnetedPlayer.customProperties["id"] != null)
        {
            // Every client clears the leaver's seat, but only the master goes on to reassign seats
            // and republish the map.
            int leftPosindex = (int)disconnetedPlayer.customProperties["id"];
            panel.RefreshUIItemOnPlayerLeaveRoom(leftPosindex, PhotonNetwork.isMasterClient);
        }
        if (friendpanel)
        {
            friendpanel.OnPlayerJoinOrLeaveRoom();
        }
        if (PhotonNetwork.playerList.Length < PUNSingleton.maxPlayer && friendpanel)
        {
            friendpanel.RoomIsFull(false);
        }

        if (PhotonNetwork.isMasterClient)
        {
            // The room is reopened after someone leaves and closed again only if it is still at
            // capacity.
            PhotonNetwork.room.open = true;
            if (PhotonNetwork.playerList.Length >= PUNSingleton.maxPlayer)
            {
                PhotonNetwork.room.open = false;
                if (friendpanel)
                {
                    friendpanel.RoomIsFull(true);
                }
            }
            // The first player found in a seat keeps it. A later player holding the same seat, or
            // a player with no "id", gets the lowest free seat from RefreshedPlayerPosindex, which
            // reads the panel's taken flags rather than this list.
            List<int> cur_Posindex = new List<int>();

            for(int index = 0;index< PhotonNetwork.playerList.Length;index++)
            {
                int posindex = 0;
                if (PhotonNetwork.playerList[index].customProperties["id"] != null)
                {
                    posindex = (int)PhotonNetwork.playerList[index].customProperties["id"];
                    if (cur_Posindex.Contains(posindex))
                    {
                        posindex = RefreshedPlayerPosindex(PhotonNetwork.playerList[index]);
                        PhotonPlayer player = PhotonNetwork.playerList[index];
                        ExitGames.Client.Photon.Hashtable playerppt = new ExitGames.Client.Photon.Hashtable()
                        { 
                            {"id", posindex}
                        };
                        player.SetCustomProperties(playerppt);
                    }
                }
                else
                {
                    posindex = RefreshedPlayerPosindex(PhotonNetwork.playerList[index]);
                    PhotonPlayer player = PhotonNetwork.playerList[index];
                    ExitGames.Client.Photon.Hashtable playerppt = new ExitGames.Client.Photon.Hashtable()
                    { 
                        {"id", posindex}
                    };
                    player.SetCustomProperties(playerppt);
                }
                cur_Posindex.Add(posindex);
                // Expects "pn" and "pa" to be set, as Inz does for every player before it reaches
                // a room.
                panel.ShowAnUnit(posindex, (string)PhotonNetwork.playerList[index].customProperties["pn"], (int)PhotonNetwork.playerList[index].customProperties["pa"]);

                if (PhotonNetwork.playerList[index].customProperties["hi"] != null)
                { 
                    int heroId = (int)PhotonNetwork.playerList[index].customProperties["hi"];
                    // Expects "hl" whenever "hi" is present; SyncPlayerReady writes the two
                    // together.
                    int heroLevel = (int)PhotonNetwork.playerList[index].customProperties["hl"];
                    panel.UpdateSelectedHeroInfo(posindex, heroId, heroLevel);
                }
            }
            // Keys are seat numbers as strings. With four seats and "A" and "C" in seats 0 and 2,
            // the keys run "0" to "3", and the empty seats carry a JSON null.
            JObject json = new JObject();
            for (int index = 0; index < panel.uiitems.Length; index++)
            {
                json[index.ToString()] = panel.uiitems[index].m_player.playername;
            }
            string jsr = PublicFunctions.SerializeObject(json);
            // Sent to all clients for immediate display and stored in "rp" so a client that
            // initialises later can rebuild the same seating.
            SyncShowPlayerUI(jsr);
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "rp", jsr } });
        }
        TipsCenterManager.instance.ShowTips(disconnetedPlayer.customProperties["pn"]+" 离开房间");
    }
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            // Capacity is checked first, so the room closes as soon as the joining player fills
            // the last slot.
            if (PhotonNetwork.playerList.Length >= PUNSingleton.maxPlayer)
            {
                PhotonNetwork.room.open = false;
                if (friendpanel)
                {
                    friendpanel.RoomIsFull(true);
                }
            }
            string playername = (string)newPlayer.customProperties["pn"];
            int posindex = 0; 
            // A newcomer that already carries a seat keeps it; otherwise it gets the lowest free
            // seat. The seat is shown on the panel before it is written back as "id".
            if (newPlayer.customProperties["id"] == null)
            { 
                posindex = RefreshedPlayerPosindex(newPlayer);
            }
            else
            {
                posindex = (int)newPlayer.customProperties["id"];
            }
            
            panel.ShowAnUnit(posindex, playername, (int)newPlayer.customProperties["pa"]);

            if (newPlayer.customProperties["hi"] != null)
            { 
                int heroId = (int)newPlayer.customProperties["hi"];
                int heroLevel = (int)newPlayer.customProperties["hl"];
                panel.UpdateSelectedHeroInfo(posindex, heroId, heroLevel);
            }
            newPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "id", posindex } });
            JObject json = new JObject();
            for (int index = 0; index < panel.uiitems.Length; index++)
            {
                // Empty seats are sent as empty strings, which match no nickname and so draw
                // nothing on the receiving side.
                json[index.ToString()] = panel.uiitems[index].m_player.playername == null?string.Empty: panel.uiitems[index].m_player.playername;
            }
            string jsr = PublicFunctions.SerializeObject(json);
            SyncShowPlayerUI(jsr);
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "rp", jsr } });
        }
        TipsCenterManager.instance.ShowTips(newPlayer.customProperties["pn"]+" 加入房间");
    }
    public void SyncShowPlayerUI(string ht)
    {
        photonView.RPC("ShowPlayerUI", PhotonTargets.All, ht);
    }
    [PunRPC]
    public void ShowPlayerUI(string ht)
    {
        ShowPlayers(ht);
    }
    void ShowPlayers(string ht)
    {
        // Seats are matched to players by nickname, so if two players share a nickname, both are
        // drawn into that seat.
        JObject json = PublicFunctions.DeserializeObject<JObject>(ht);
        for (int posindex = 0; posindex < panel.uiitems.Length; posindex++)
        {
            if (json[posindex.ToString()] != null)
            { 
                string playername = (string)json[posindex.ToString()];
                for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
                {
                    if ((string)PhotonNetwork.playerList[i].customProperties["pn"] == playername)
                    { 
                        panel.ShowAnUnit(posindex, playername, (int)PhotonNetwork.playerList[i].customProperties["pa"]);

                        if (PhotonNetwork.playerList[i].customProperties["hi"] != null)
                        { 
                            int heroId = (int)PhotonNetwork.playerList[i].customProperties["hi"];
                            int heroLevel = (int)PhotonNetwork.playerList[i].customProperties["hl"];
                            panel.UpdateSelectedHeroInfo(posindex, heroId, heroLevel);
                        }
                    }
                }
            }
        }
        if (friendpanel)
        {
            friendpanel.OnPlayerJoinOrLeaveRoom();
        }
        // The friend panel is told the room is full here; reporting a room that is no longer full
        // happens only in the disconnect handler.
        if (PhotonNetwork.playerList.Length >= PUNSingleton.maxPlayer && friendpanel)
        {
            friendpanel.RoomIsFull(true);
        }
    }
    /// <summary>
    /// Collects the seats marked taken and returns the lowest free index below player.ID, or 0 if
    /// none is found. For example, with seats 0 and 1 taken and player ID 4, it scans 0, 1 and 2
    /// and returns 2; with player ID 1 it scans only seat 0 and returns 0.
    /// </summary>
    int RefreshedPlayerPosindex(PhotonPlayer player)
    {
        List<int> cur_Posindex = new List<int>();
        for(int index = 0; index < panel.uiitems.Length;index++)
        {
            if (panel.uiitems[index].b_IamTook)
            { 
                cur_Posindex.Add(panel.uiitems[index].m_player.posindex);
            }
        }
        int index_return = 0;
        for (int index = 0; index < player.ID; index++)
        {
            if (!cur_Posindex.Contains(index))
            { 
                index_return = index;
                break;
            }
        }
        return index_return;
    }
}
