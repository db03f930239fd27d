/*
 * Lists the player's friends in an EnhancedScroller and marks rows when chat arrives. Initial
 * registers the panel as chat listener and scroller delegate, pings each friend, then calls
 * LoadLargeData, which copies SocialSingleton._friendList online-first and reloads the scroller.
 * The scroller pulls counts and views through the delegate methods, and each view built is kept in
 * cells so NewMessageComming can find a row by uid.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using ApexLiveFootball;

public class UIPanel_Communication_FriendList
    : MonoBehaviour, IEnhancedScrollerDelegate, IGetChatMessage
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    private CC_GameManager gamemanager;
    private List<FriendListSlotCellView> cells;

    private FriendDataBase m_crrtChattingFriendDatabase;

    private UIPanel_Communication panel_main;
    private List<FriendDataBase> m_FriendDataBaseList;

    public void Initial(UIPanel_Communication panelmain, CC_GameManager gamemanagr)
    {
        m_FriendDataBaseList = new List<FriendDataBase>();
        gamemanager = gamemanagr;
        gamemanagr.rabbitmqclientmanager.iGetChatMessage = this;
        m_crrtChattingFriendDatabase = null;

        panel_main = panelmain;

        // Must come before LoadLargeData, whose ReloadData asks this delegate for the count and
        // views.
        scroller.Delegate = this;
        if (SocialSingleton._friendList != null)
        {
            for (int i = 0; i < SocialSingleton._friendList.Count; i++)
            {
                // Every friend is reset to offline, then each is echoed at its deviceid and uid
                // joined by a dot.
                SocialSingleton._friendList[i].b_online = false;
                gamemanager.rabbitmqclientmanager.FriendCommunication_Echo(
                            SocialSingleton._friendList[i].friendBaseData.deviceid + "." + SocialSingleton._friendList[i].friendBaseData.uid,
                            "\\\\hello\\\\");
            }
        }
        // Reads base info again only when more uids are known than friends loaded; a null
        // _friendList counts as no friends loaded.
        if ((SocialSingleton._friendUidList != null) && (SocialSingleton._friendUidList.Count > (SocialSingleton._friendList == null ? 0 : SocialSingleton._friendList.Count)))
        {
            gamemanager.rabbitmqclientmanager.ReadFriendListWithBaseInfo();
        }
        LoadLargeData();


    }

    public void OnButtonClick_OpenChatPanel(FriendDataBase frienddatabase)
    {
        m_crrtChattingFriendDatabase = frienddatabase;
        panel_main.OnButtonClick_OpenChatPanel(frienddatabase);
    }

    public void NewMessageComming(UserInteractionDto dto)
    {
        // Unity's bool test on panel_main fails once that panel is destroyed. A message from the
        // friend whose chat is open refreshes that chat instead of marking a row.
        if ((m_crrtChattingFriendDatabase != null) && (dto.uid == m_crrtChattingFriendDatabase.friendBaseData.uid) && panel_main)
        {
            panel_main.OnButtonClick_OpenChatPanel(m_crrtChattingFriendDatabase);
            return;
        }

        for (int i = 0; cells != null && i < cells.Count; i++)
        {
            // Every recorded row for the sender gets its tweener enabled. cells is null until a
            // load has run.
            if (cells[i].m_frienddata.friendBaseData.uid == dto.uid)
            {
                cells[i].tweener.enabled = true;
            }
        }
    }

    public void LoadLargeData()
    {
        if (SocialSingleton._friendList == null)
        {
            return;
        }
        // OrderByDescending on a bool is stable and puts true first, so A(off), B(on), C(on)
        // becomes B, C, A.
        m_FriendDataBaseList = SocialSingleton._friendList.OrderByDescending(e => e.b_online).ToList();
        cells = new List<FriendListSlotCellView>();

        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_FriendDataBaseList == null ? 0 : m_FriendDataBaseList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 131f;
    }

    public EnhancedScrollerCellView GetCellView(
        EnhancedScroller scroller,
        int dataIndex,
        int cellIndex)
    {
        FriendListSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as FriendListSlotCellView;
        cellView.name = "Friend " + cellIndex;
        cellView.transform.localPosition = Vector3.zero;
        // The row's data is taken from the sorted list at cellIndex.
        cellView.SetData(m_FriendDataBaseList[cellIndex], gamemanager, this);
        cells.Add(cellView);
        return cellView;
    }

    public void OnGetChatMessage(UserInteractionDto dto, bool newmsg)
    {
        // This is false once the component is destroyed, so a listener still registered on the
        // manager skips the reload.
        if (this)
        {
            LoadLargeData();
        }
    }
}
