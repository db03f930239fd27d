using System;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lists friends to invite into the battle room, with online friends first. Initial runs once, from
/// Start or from the first RoomIsFull call, whichever comes first.
/// </summary>
public class UIPanel_Battle_Friend : MonoBehaviour, IEnhancedScrollerDelegate, IGetChatMessage {
    public Button button_Close;
    public GameObject panel_RoomIsFull;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    public bool b_RoomIsFull;
    private CC_GameManager gamemanager;

    private List<FriendListBattleSlotCellView> cells;

    public CC_GameManager GameManager {
        get {return gamemanager;}
    }

    private List<FriendDataBase> m_FriendDataBaseList;

    void Start() {
        if(!b_initial) {
            Initial();
        }
    }

    private bool b_initial;
    private void Initial() {
        m_FriendDataBaseList = new List<FriendDataBase>();

        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        // b_initial is set before RoomIsFull(false) because RoomIsFull calls Initial while
        // b_initial is false; setting it first stops that call from re-entering.
        b_initial = true;
        RoomIsFull(false);
        scroller.Delegate = this;
        // Each incoming chat message now reaches OnGetChatMessage, which re-sorts and reloads the
        // list.
        gamemanager.rabbitmqclientmanager.iGetChatMessage = this;

        if(SocialSingleton._friendList != null) {
            for(int a=0; a<SocialSingleton._friendList.Count; a++) {
                // Every friend starts as offline; this class never sets b_online back to true. The
                // echo goes to a key built as deviceid + "." + uid.
                SocialSingleton._friendList[a].b_online = false;
                gamemanager.rabbitmqclientmanager.FriendCommunication_Echo(SocialSingleton._friendList[a].friendBaseData.deviceid + "." + SocialSingleton._friendList[a].friendBaseData.uid, "\\\\helloBattle\\\\");
            }
        }

        // Base info is fetched only when more friend uids are known than friend entries are
        // loaded.
        if(SocialSingleton._friendUidList != null && SocialSingleton._friendUidList.Count > SocialSingleton._friendList.Count) {
            gamemanager.rabbitmqclientmanager.ReadFriendListWithBaseInfo();
        }

        LoadLargeData();
    }


    private void LoadLargeData() {
        if(SocialSingleton._friendList == null) {
            return;
        }

        // A descending sort on a bool puts true first, and LINQ ordering is stable: [A off, B on,
        // C off] becomes [B, A, C].
        m_FriendDataBaseList = SocialSingleton._friendList.OrderByDescending(e=>e.b_online).ToList();
        // cells is rebuilt on every reload and refilled by GetCellView.
        cells = new List<FriendListBattleSlotCellView>();
        scroller.ReloadData();
    }

    public void RoomIsFull(bool show) {
        if(!b_initial) Initial();
        if(panel_RoomIsFull) panel_RoomIsFull.SetActive(show);
    }

    public void OnPlayerJoinOrLeaveRoom() {
        if(cells != null) {
            for(int a=0; a<cells.Count; a++) {
                cells[a].AmiInTheRoom();
            }
        }
    }

    public void RefreshListAsPlayerInRoom(string friendname) {
        // This local array hides the field and holds only the cell views currently under this
        // transform.
        FriendListBattleSlotCellView[] cells = transform.GetComponentsInChildren<FriendListBattleSlotCellView>();
        foreach (var item in cells) {
            if(item.fiendName.text == friendname) {
                item.b_inRoom = true;
            }
        }
        LoadLargeData();
    }

    public void RefreshListAsPlayerLeaveRoom(string friendname) {
        FriendListBattleSlotCellView[] cells = transform.GetComponentsInChildren<FriendListBattleSlotCellView>();
        foreach (var item in cells) {
            if(item.fiendName.text == friendname) {
                item.b_inRoom = false;
            }
        }
        LoadLargeData();
    }


    #region Enhanced Scroller Handlers

    /// <summary>
    /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_FriendDataBaseList == null ? 0 : m_FriendDataBaseList.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
    /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scroll
    /// views the cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed size of 156.
        return 156f;
    }

    /// <summary>
    /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
    /// Some examples of this would be headers, footers, and other grouping cells.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var cellView = scroller.GetCellView(cellViewPrefab) as FriendListBattleSlotCellView;
        cellView.name = "FriendBattle_" + cellIndex;
        cellView.transform.localPosition = Vector3.zero;
        cellView.SetData(m_FriendDataBaseList[cellIndex], this);

        cells.Add(cellView);

        return cellView;
    }
    #endregion

    public void OnGetChatMessage(UserInteractionDto dto, bool newmsg)
    {
        // A destroyed Unity object compares as false, so a message arriving after the panel is
        // gone does nothing.
        if(this) {
            LoadLargeData();
        }
    }
}
