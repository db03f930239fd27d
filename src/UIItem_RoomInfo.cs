/*
 * Lists one Photon room and lets the player join it as a viewer. InitialRoom keeps the RoomInfo
 * and copies its name and its "ty", "tm" and "mn" custom properties into texts and the map name.
 * BttnClick_Watch writes watch mode, room name, map and game-play settings into PUNSingleton, tags
 * the local player as a viewer and loads the map scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine.SceneManagement;
using Beebyte.Obfuscator;
//================各項房間
//點擊房間資訊，進入該房間的觀察模式
public class UIItem_RoomInfo:MonoBehaviour
{
    public Text txt_RoomName;
    public Text txt_RoomMode;
    public Text txt_EndTime;

    RoomInfo m_room;
    string mapname;

    /// <summary>
    /// A missing property leaves its text as it was.
    /// </summary>
    public void InitialRoom(RoomInfo roominfo)
    {
        m_room = roominfo;
        txt_RoomName.text = roominfo.name;
        if (roominfo.customProperties["ty"]!=null)
        {
            txt_RoomMode.text = roominfo.customProperties["ty"].ToString();
        }

        if (roominfo.customProperties["tm"] != null)
        {
            txt_EndTime.text = roominfo.customProperties["tm"].ToString();
        }

        if (roominfo.customProperties["mn"] != null)
        {
            mapname = roominfo.customProperties["mn"].ToString();
        }
    }

    [SkipRename]
    public void BttnClick_Watch()
    {
        PUNSingleton.b_WatchBattleMode = true;
        PUNSingleton.WatchBattleRoomName = m_room.name;

        PUNSingleton.selectedMapName = mapname;
        if (m_room.customProperties["ty"]!=null)
        {
            // The game-play types and the max player count are copied only when the room has a
            // "ty" property.
            PUNSingleton.selectedGamePlay.battlenameType =  (BattleNameType)m_room.customProperties["ty"];

            if (m_room.customProperties["gt"] != null)
                PUNSingleton.selectedGamePlay.gameplayType = (GamePlayType)m_room.customProperties["gt"];

            if (m_room.customProperties["mp"] != null)
                PUNSingleton.selectedGamePlay.multiPlayerType = (MultiplePlayerType)m_room.customProperties["mp"];

            PUNSingleton.maxPlayer = m_room.maxPlayers;
        }
        
        PhotonPlayer playerSelfPP = PhotonNetwork.player;
        Hashtable setValue = new Hashtable();
        setValue.Add("pn", PlayerSingleton.player_NickName);
        setValue.Add("pid", PlayerSingleton.player_UID);
        // Photon shares player custom properties with the room; "vw" marks this player as a
        // viewer.
        setValue.Add("vw", "viewer");
        playerSelfPP.SetCustomProperties(setValue);
        PhotonNetwork.offlineMode = false;
        GamePlaySingleton.b_ConnectNetwork = true;


        // Loads the scene named by the room's "mn" property, which mapname holds only if
        // InitialRoom found it.
        SceneManager.LoadScene(PUNSingleton.selectedMapName);
    }
}
