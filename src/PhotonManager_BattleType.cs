/*
 * Keeps the game mode in step across everyone in a room. On start, each client shows the mode held
 * in PUNSingleton.selectedGamePlay, and the master also picks the map and publishes it as the room
 * property "mn". When the master picks a new mode, SendBattleType sends it to all clients through
 * SyncBattleType and stores it as the room property "gt". SyncBattleType sets the mode on each
 * client and refreshes that client's panel.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class PhotonManager_BattleType : Photon.PunBehaviour
{
    public UIMod_BattleType panel;
    void Start()
    {
        photonView.viewID = 102;
        InitialRoom();
    }
    /// <summary>
    /// 父类添加的星際爭霸選地圖步驟；
    /// </summary>
    private void InitialRoom()
    {
        // The boss and Cup_3v3 modes skip both the mode display and the map pick.
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
        {
            return;
        }
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            return;
        }
        int dropvalue = 0;
        // Uses the same numbering that SyncBattleType decodes: PENNON is 1, TUG is 2, and any
        // other mode is 0.
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.PENNON)
            dropvalue = 1;
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG)
            dropvalue = 2;
        panel.RefreshBattleType(dropvalue);//master、slave玩家，都要刷新文本和image，替换血条
        if (PhotonNetwork.isMasterClient)
        {
            panel.SelectBattleMap();//master玩家看选地图随机过程
            Room room = PhotonNetwork.room;
            Hashtable roomproperyies = new Hashtable();
            // This is read after SelectBattleMap runs, so it carries whatever that call left in
            // selectedMapName.
            roomproperyies.Add("mn", PUNSingleton.selectedMapName);
            room.SetCustomProperties(roomproperyies);                           
        }
        base.OnJoinedRoom();
    }
    public void SendBattleType(int dropdownvalud)
    {
        if (PhotonNetwork.isMasterClient)
        {
            // PhotonTargets.All runs the RPC on this client immediately, so the "gt" written below
            // already holds the new mode.
            photonView.RPC("SyncBattleType", PhotonTargets.All, dropdownvalud);          
            Room room = PhotonNetwork.room;
            Hashtable roomproperyies = new Hashtable();
            roomproperyies.Add("gt", (int)PUNSingleton.selectedGamePlay.gameplayType);      //房间属性，玩法类型
            room.SetCustomProperties(roomproperyies);        
        }
    }
    [PunRPC]
    public void SyncBattleType(int dropdownvalue)
    {
        // A value outside 0 to 2 leaves the mode unchanged but still refreshes the panel.
        if (dropdownvalue == 0)
        {
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;
        }
        else if (dropdownvalue == 1)
        {
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.PENNON;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;//星际
        }
        else if (dropdownvalue == 2)
        {
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TUG;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;//突击
        }
        panel.RefreshBattleType(dropdownvalue);//刷新所有客户端的UI、Master客户端的随机地图
    }
}
