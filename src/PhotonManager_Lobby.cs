/*
 * Connects the client to Photon and steers it into a room, reporting each outcome through the
 * lobby panel. Inz clears seat and hero properties left from an earlier session and starts a
 * connection, either from settings or to a configured region. If the client is already connected,
 * it runs the matchmaking callback directly instead. Once the client reaches the master server or
 * the lobby, the same decision runs: open the join-by-name panel, join a random room whose "rm"
 * matches, create a room as owner, or join-or-create the shared room name. OnJoinedRoom copies the
 * room's mode settings into PUNSingleton, and the failure callbacks turn Photon errors into panel
 * messages.
 */
using UnityEngine;
using System;
using System.Collections;

using Newtonsoft.Json.Linq;

public class PhotonManager_Lobby : Photon.PunBehaviour
{
	public UIPanel_Lobby panel;
    /// <summary>
    /// Read by both matchmaking callbacks to choose between creating a room and joining
    /// PUNSingleton.customRoomName; only Initial sets it, so it stays false if Inz is called alone.
    /// </summary>
    private bool b_roomOwner;
    public void Inz()
    {
        // Drops the seat index, hero id and hero level kept from a previous room, so the seat
        // logic in the room scene does not reuse stale values.
        PhotonNetwork.RemovePlayerCustomProperties(new string[] { "id", "hi", "hl" });
        PhotonNetwork.autoJoinLobby = true;
        // An existing connection raises no new connect callback, so matchmaking is started here by
        // calling the handler directly.
        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            OnConnectedToMaster();
        }
        else if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
        {
            if (SystemSingleton.b_SelfHost)
            { 
                // A false return only means the request could not be sent; failures that happen
                // later arrive through OnFailedToConnectToPhoton or OnConnectionFail.
                if (!PhotonNetwork.ConnectUsingSettings("1.0"))
                {
                    panel.Show_InitialFailed();
                }
            }
            else
            { 
                if(!PhotonNetwork.ConnectToRegion(SystemSingleton.m_Region, "1.0"))
                {
                    panel.Show_InitialFailed();
                }
            }
        }

        // Published right after the connect request, whether or not it has completed; "pn" and
        // "pa" are later read by the room scene to match players by name and draw avatars.
        ExitGames.Client.Photon.Hashtable playerppt = null;
        playerppt = new ExitGames.Client.Photon.Hashtable{
            { "pn",  PlayerSingleton.player_NickName },
            { "pid",  PlayerSingleton.player_UID },
            { "pa",  PlayerSingleton.pPlayerBase.avatarid },
            { "pc",  (int)PlayerSingleton.antiplayerbasedata.btpwr },
            { "wl",  (int)PlayerSingleton.battleWin }
        };
        PhotonNetwork.player.SetCustomProperties(playerppt);
    }
    /// <summary>
    /// The owner flag has to be stored before Inz, because Inz can reach OnConnectedToMaster
    /// synchronously when already connected.
    /// </summary>
    public void Initial(bool b_roomowner)
    {
        b_roomOwner = b_roomowner;
        Inz();
    }
    //大厅方式匹配对战
    public override void OnJoinedLobby()
	{
        // When the concurrent-user limit is hit, the method returns before any matchmaking and
        // also skips the base call.
        if (ServerTriggerSingleton.CheckMaxCcuReached())
        {
            panel.Show_MaxCcuReached();
            return;
        }
        if (panel.b_JoinRoomWithName)
        {
            panel.ShowPanel_JoinRoomWithName();
        }
        else
        { 
            if (PUNSingleton.GrpBttle_randomMatch)
            {
                // GrpBttle_randomMatch is a bool, so the filter value is the string "True". Only
                // rooms created by CreateRoom with random match on carry that value, and the
                // player count must match as well.
                ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties = new ExitGames.Client.Photon.Hashtable()
                { 
                    { "rm", PUNSingleton.GrpBttle_randomMatch.ToString() }
                };
                PhotonNetwork.JoinRandomRoom(expectedCustomRoomProperties, (byte)PUNSingleton.maxPlayer);
                return;
            }
            else
            { 
                if (b_roomOwner)
                {
                    CreateRoom();
                }
                else
                {
                    // A joiner always expects a 2-player room. If the owner's room does not exist
                    // yet, JoinOrCreateRoom creates a plain room with no "ty". OnJoinedRoom then
                    // takes its failure branch and disconnects.
                    PUNSingleton.maxPlayer = 2;
                    
                    RoomOptions options = new RoomOptions();
                    options.MaxPlayers = (byte)PUNSingleton.maxPlayer;
                    options.IsVisible = true;

                    if (!PhotonNetwork.JoinOrCreateRoom(PUNSingleton.customRoomName, options, TypedLobby.Default))
                    {
                        panel.Show_JoinRoomFailed();
                        PhotonNetwork.Disconnect();
                    }
                }
            }
        }
        base.OnJoinedLobby();
    }
    /// <summary>
    /// Runs the same decision as OnJoinedLobby. Here the random-match branch falls through instead
    /// of returning, and no base call is made.
    /// </summary>
    public override void OnConnectedToMaster()
    {
        if (ServerTriggerSingleton.CheckMaxCcuReached())
        {
            panel.Show_MaxCcuReached();
            return;
        }
        if (panel.b_JoinRoomWithName)
        {
            panel.ShowPanel_JoinRoomWithName();
        }
        else
        {
            if (PUNSingleton.GrpBttle_randomMatch)
            {
                ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties = new ExitGames.Client.Photon.Hashtable()
                { 
                    { "rm", PUNSingleton.GrpBttle_randomMatch.ToString() }
                };
                PhotonNetwork.JoinRandomRoom(expectedCustomRoomProperties, (byte)PUNSingleton.maxPlayer);
            }
            else
            {
                if (b_roomOwner)
                {
                    CreateRoom();
                }
                else
                {
                    PUNSingleton.maxPlayer = 2;
                    

                    RoomOptions options = new RoomOptions();
                    options.MaxPlayers = (byte)PUNSingleton.maxPlayer;
                    options.IsVisible = true;

                    if (!PhotonNetwork.JoinOrCreateRoom(PUNSingleton.customRoomName, options, TypedLobby.Default))
                    {
                        panel.Show_JoinRoomFailed();
                        PhotonNetwork.Disconnect();
                    }
                }
            }
        }
    }

    public void JoinRoomWithName(string name)
    {
        // An immediate false shows the failure here; a rejection from the server comes back later
        // through OnPhotonJoinRoomFailed, which routes it to JoinRoomWithName_Failed.
        if (!PhotonNetwork.JoinRoom(name))
        {
            panel.Show_JoinRoomFailed(); 
        }
    }
    void GetARoomName()
    {
        DateTime cur_time = DateTime.Now;
        // Milliseconds since midnight, reduced modulo 999999. For example, 10:00:00.000 gives
        // 36,000,000 and 36,000,000 − 36 × 999,999 = 36, so the room is named "36". The maximum,
        // 86,399,999, fits in an int. Names can repeat, and a clash surfaces as
        // OnPhotonCreateRoomFailed.
        long all_time = (cur_time.Hour * 60 * 60 * 1000 + cur_time.Minute * 60 * 1000 + cur_time.Second * 1000 + cur_time.Millisecond) % 999999 ;
        PUNSingleton.customRoomName = all_time.ToString();
    }
    /// <summary>
    /// Equivalent to CreateRoom, which already generates a new name on every call.
    /// </summary>
    public void CreateRoomWithNewName()
    {
        CreateRoom();
    }
    public void CreateRoom()
    {
        GetARoomName();

        RoomOptions options = new RoomOptions();
        options.MaxPlayers = (byte)PUNSingleton.maxPlayer;
        options.IsVisible = true;

        // Every key here is also listed in CustomRoomPropertiesForLobby, so lobby listings can
        // filter on mode, map, owner and version. "tm" is added later in OnJoinedRoom.
        options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable()
        {
            {"ty", (int)PUNSingleton.selectedGamePlay.battlenameType},
            {"gt", (int)PUNSingleton.selectedGamePlay.gameplayType},
            {"mp", (int)PUNSingleton.selectedGamePlay.multiPlayerType},
            {"mn", PUNSingleton.selectedMapName},
            {"rm", PUNSingleton.GrpBttle_randomMatch.ToString()},
            {"wd", PlayerSingleton.player_UID.ToString()},
            {"wn", PlayerSingleton.player_NickName},
            {"v", ServerSingleton.m_versionId}
        };
        options.CustomRoomPropertiesForLobby = new[] { "wd", "wn",
            "rm", "ty" , "gt",
            "mp", "mn", "v"};
        if (!PhotonNetwork.CreateRoom(PUNSingleton.customRoomName, options, TypedLobby.Default))
        {
            panel.Show_CreateRoomFailed();
        }
    }
    /// <summary>
    /// A room closed by its master is left at once. The "ty" property serves as the check that the
    /// room was made by CreateRoom; the casts expect the int values CreateRoom stores.
    /// </summary>
    public override void OnJoinedRoom()
    {
        if (!PhotonNetwork.room.open)
        { 
            panel.Show_JoinRoomFailed();
            PhotonNetwork.Disconnect();
            return;
        }
        
        if (PhotonNetwork.room.customProperties["ty"] != null)
        {
            PUNSingleton.selectedGamePlay.battlenameType = (BattleNameType)PhotonNetwork.room.customProperties["ty"];
            if (PhotonNetwork.room.customProperties["gt"] != null)
            {
                PUNSingleton.selectedGamePlay.gameplayType = (GamePlayType)PhotonNetwork.room.customProperties["gt"];
            }
            if (PhotonNetwork.room.customProperties["mp"] != null)
            {
                PUNSingleton.selectedGamePlay.multiPlayerType = (MultiplePlayerType)PhotonNetwork.room.customProperties["mp"];
            }
            // Joiners take the room's real capacity, replacing the 2 set earlier on the
            // join-or-create path.
            PUNSingleton.maxPlayer = PhotonNetwork.room.maxPlayers;
            panel.OpenRoomPanel();
            panel.CloseAllTips();
        }
        else
        {
            panel.Show_JoinRoomFailed();
            PhotonNetwork.Disconnect();
        }
        // Runs after either branch above. The first client to find "tm" missing sets it to server
        // time plus 120 seconds per slot, so a 4-slot room gets a deadline 480 seconds ahead.
        if (PhotonNetwork.room.customProperties["tm"] == null)
        { 
            PhotonNetwork.room.customProperties["tm"] = (float)PhotonNetwork.time + 120f * PUNSingleton.maxPlayer;
            PhotonNetwork.room.SetCustomProperties(PhotonNetwork.room.customProperties);
        }
        
        base.OnJoinedRoom();
    }
    /// <summary>
    /// No open room matched "rm" and the size, so in random-match mode this client creates one that
    /// the next searcher can join.
    /// </summary>
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    { 
        if (PUNSingleton.GrpBttle_randomMatch)
        { 
            CreateRoom();
        }
        base.OnPhotonRandomJoinFailed(codeAndMsg);
    }
    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        // Outside join-by-name mode the failure ends the session. In join-by-name mode the client
        // stays connected so another name can be tried.
        if (!panel.b_JoinRoomWithName)
        {
            panel.Show_JoinRoomFailed(codeAndMsg[0].ToString());
            PhotonNetwork.Disconnect();
        }
        else
        {
            panel.JoinRoomWithName_Failed(codeAndMsg[0].ToString());
        }
        base.OnPhotonJoinRoomFailed(codeAndMsg);
    }
    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        panel.Show_CreateRoomFailed(codeAndMsg[0].ToString());
        base.OnPhotonCreateRoomFailed(codeAndMsg);
    }
    /// <summary>
    /// Both connection-failure callbacks separate the CCU limit from every other cause, so the
    /// panel can show a distinct message.
    /// </summary>
    public override void OnConnectionFail(DisconnectCause cause)
    {
        if (cause == DisconnectCause.MaxCcuReached)
        {
            panel.Show_MaxCcuReached();
        }
        else
        { 
            panel.Show_InitialFailed();
        }
        base.OnConnectionFail(cause);
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        if (cause == DisconnectCause.MaxCcuReached)
        {
            panel.Show_MaxCcuReached();
        }
        else
        {
            panel.Show_InitialFailed();
        }
        base.OnFailedToConnectToPhoton(cause);
    }
    public override void OnPhotonMaxCccuReached()
    {
        panel.Show_MaxCcuReached();
        base.OnPhotonMaxCccuReached();
    }
}
