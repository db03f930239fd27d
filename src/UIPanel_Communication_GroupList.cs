/*
 * Fills an EnhancedScroller with one row per entry in SocialSingleton._friendList, each 122 units
 * tall, using pooled FriendListSlotCellView views. Initial stores the game manager and parent
 * panel, becomes the scroller's delegate and calls LoadLargeData. The scroller then pulls the
 * count, sizes and views through the delegate methods. Each view handed out is appended to cells,
 * which LoadLargeData resets before every reload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class UIPanel_Communication_GroupList : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    private CC_GameManager gamemanager;
    private List<FriendListSlotCellView> cells;

    private FriendDataBase m_crrtChattingFriendDatabase;

    private UIPanel_Communication panel_main;

    public void Initial(UIPanel_Communication panelmain, CC_GameManager gamemanagr)
    {

        gamemanager = gamemanagr;
        m_crrtChattingFriendDatabase = null;

        panel_main = panelmain;

        // Set before LoadLargeData so that ReloadData can query this delegate.
        scroller.Delegate = this;


        LoadLargeData();


    }

    public void OnButtonClick_OpenChatPanel(FriendDataBase frienddatabase)
    {
        m_crrtChattingFriendDatabase = frienddatabase;
        panel_main.OnButtonClick_OpenChatPanel(frienddatabase);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CreateGroup()
    {

    }

    public void LoadLargeData()
    {
        // With no friend list, the scroller is left as it was and cells is not created.
        if (SocialSingleton._friendList == null)
        {
            return;
        }
        cells = new List<FriendListSlotCellView>();

        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return SocialSingleton._friendList == null ? 0 : SocialSingleton._friendList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 122f;
    }

    public EnhancedScrollerCellView GetCellView(
        EnhancedScroller scroller,
        int dataIndex,
        int cellIndex)
    {
        FriendListSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as FriendListSlotCellView;
        cellView.name = "Friend " + cellIndex;
        cellView.transform.localPosition = Vector3.zero;
        cells.Add(cellView);
        return cellView;
    }
}
