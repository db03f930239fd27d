/*
 * Shows one arena leaderboard, taking its data from PlayerGameDataSingleton according to
 * m_SortType, and lists the shared user sort list in an EnhancedScroller. Initial must run first.
 * It sets the scroller delegate, caches the current and previous-round records and the read timer,
 * may request a ranking through the messaging client, and then calls Refresh. Refresh turns the
 * status panels on or off from rewardsstatus and reloads the list. The button handlers send
 * register and reward requests through the same client, and Update only counts a timer down on
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Beebyte.Obfuscator;

/// <summary>
/// The start, read and write result callbacks at the end have empty bodies, so no server reply ever
/// redraws this panel on its own.
/// </summary>
public class UIPanel_ArenaSortList : MonoBehaviour, IEnhancedScrollerDelegate, IStartUserSort, IReadUserSortInfo, IWriteUserArenaInfo
{
    public Popup m_pop;

    /// <summary>
    /// Decides which PlayerGameDataSingleton records Initial copies. A value outside the five
    /// handled cases leaves m_sortData null, and Refresh reads m_sortData.value with no null check.
    /// </summary>
    public UserSortTypeEnum m_SortType;
    /// <summary>
    /// Only passed to each cell's SetData.
    /// </summary>
    public JJCType m_JJCType;

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    public Text txt_Ticket;
    public Text txt_CountDown;

    public Text txt_Reward_Up;
    public Text txt_Reward_Mid;
    public Text txt_Reward_Dwn;

    public Text txt_CrrtRankResult;

    public GameObject panel_Started;
    public GameObject panel_Status_NotStart;
    public GameObject panel_Status_Progressing;
    public GameObject panel_Status_Finished;
    public GameObject panel_Status_CanGetReward;

    public GameObject panel_Rule;
    

    private List<UIitem_ArenaInfo> cells;
    /// <summary>
    /// The current round and the previous round for m_SortType. m_lastSortData may be null when no
    /// previous round is cached, and every use checks for that.
    /// </summary>
    private ServeData_AntiUserSortDtoRet m_sortData, m_lastSortData;
    /// <summary>
    /// A copy of the per-type float in PlayerGameDataSingleton, measured against Time.time in
    /// seconds. Changing it here does not change the singleton's value, and zero turns off both
    /// checks in Update.
    /// </summary>
    private float timer_ReadUserSortInfo;

    private CC_GameManager gamemanager;



    public void Initial(CC_GameManager gamemanagr)
    {
        scroller.Delegate = this;
        gamemanager = gamemanagr;

        // Each case reads its own trio of singleton fields; only the source differs, and the later
        // logic is shared.
        switch (m_SortType)
        {
            case UserSortTypeEnum.Cup:
                m_sortData = PlayerGameDataSingleton.playergamedata_arena_cup;
                m_lastSortData = PlayerGameDataSingleton.lastplayergamedata_arena_cup;
                timer_ReadUserSortInfo = PlayerGameDataSingleton.timer_ReadUserSortInfo_Cup;
                break;
            case UserSortTypeEnum.Boss:
                m_sortData = PlayerGameDataSingleton.playergamedata_arena_boss;
                m_lastSortData = PlayerGameDataSingleton.lastplayergamedata_arena_boss;
                timer_ReadUserSortInfo = PlayerGameDataSingleton.timer_ReadUserSortInfo_Boss;
                break;
            case UserSortTypeEnum.Lord:
                m_sortData = PlayerGameDataSingleton.playergamedata_arena_landlord;
                m_lastSortData = PlayerGameDataSingleton.lastplayergamedata_arena_landlord;
                timer_ReadUserSortInfo = PlayerGameDataSingleton.timer_ReadUserSortInfo_Landlord;
                break;
            case UserSortTypeEnum.Flag:
                m_sortData = PlayerGameDataSingleton.playergamedata_arena_pennon;
                m_lastSortData = PlayerGameDataSingleton.lastplayergamedata_arena_pennon;
                timer_ReadUserSortInfo = PlayerGameDataSingleton.timer_ReadUserSortInfo_Pennon;
                break;
            case UserSortTypeEnum.River:
                m_sortData = PlayerGameDataSingleton.playergamedata_arena_tug;
                m_lastSortData = PlayerGameDataSingleton.lastplayergamedata_arena_tug;
                timer_ReadUserSortInfo = PlayerGameDataSingleton.timer_ReadUserSortInfo_Tug;
                break;
        }

        

        // No previous round is cached, so this asks for yesterday's ranking with group id 0.
        if (m_lastSortData == null)
        {
            gamemanagr.rabbitmqclientmanager.ReadUserSort(m_SortType, GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()), 0);
        }
        else if (m_lastSortData != null)
        {
            // Asks again for today's ranking in the previous round's group, only while that
            // round's status is notRegister or the raw value 5.
            if (m_lastSortData.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister || m_lastSortData.value.rewardsstatus == 5)
            {
                // The request goes out only while the cached timer is at or after the current
                // Time.time.
                if (timer_ReadUserSortInfo >= Time.time)
                {
                    gamemanagr.rabbitmqclientmanager.ReadUserSort(m_SortType, GameTimeSingleton.DateOfYear(GameTimeSingleton.today()), m_lastSortData.groupid);
                }
            }
        }
        
        



        // Runs last so the panels reflect whatever records were cached above; replies to the
        // requests do not call it again.
        Refresh();
    }

    void Update()
    {
        // Whole seconds left are shown with truncation: a timer of 130.7 at Time.time 100.2 shows
        // 30.
        if (timer_ReadUserSortInfo != 0 && Time.time < timer_ReadUserSortInfo) {

            int cdt = (int)(timer_ReadUserSortInfo - Time.time);
            txt_CountDown.text = cdt.ToString();

        }

        // When the timer runs out it is moved 600 seconds past now so the countdown starts again;
        // no read is sent from here.
        if (timer_ReadUserSortInfo != 0 && timer_ReadUserSortInfo <= Time.time)
        {
            timer_ReadUserSortInfo = Time.time + 600;
        }
    }

    public void Refresh()
    {
        // The started panel shows for every status except notRegister.
        panel_Started.SetActive(m_sortData.value.rewardsstatus != (int)ArenaRewardsStatus.notRegister);

        // The rules panel shows when not yet registered, or when the previous round has reached
        // byeBye.
        panel_Rule.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister || (m_lastSortData != null && m_lastSortData.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye));

        
        
        panel_Status_NotStart.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister || m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.register);
        panel_Status_Progressing.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle);
        panel_Status_Finished.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye);

        // The reward claim depends only on the previous round, not on the current one.
        panel_Status_CanGetReward.SetActive(m_lastSortData != null && m_lastSortData.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye);

        LoadLargeData();
    }

    #region ButtonClicks
    [SkipRename]
    public void BttnClick_Rule()
    {
        // Sets the status panels again with the same rules as Refresh before the rules panel
        // opens.
        panel_Status_NotStart.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister || m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.register);
        panel_Status_Progressing.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle);
        panel_Status_Finished.SetActive(m_sortData.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye);

        // Clears the rank result text while a finished previous round is waiting to be claimed.
        if (m_lastSortData != null && m_lastSortData.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye)
        {
            txt_CrrtRankResult.text = string.Empty;
        }

        panel_Rule.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_CloseRule()
    {
        panel_Rule.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_Register()
    {
        // Registration is allowed only from notRegister; null data or any other status returns
        // without a request.
        if (m_sortData == null || m_sortData.value == null || m_sortData.value.rewardsstatus != (int)ArenaRewardsStatus.notRegister)
        {
            return;
        }

        gamemanager.rabbitmqclientmanager.UserSortStart(m_SortType, m_sortData);
    }

    [SkipRename]
    public void BttnClick_GetReward()
    {
        // Returns early once the previous round is marked rewarded, so repeat clicks send nothing.
        if (m_lastSortData == null || m_lastSortData.value == null || m_lastSortData.value.rewardsstatus == (int)ArenaRewardsStatus.rewarded)
        {
            return;
        }

        // The status is changed locally before the write, so it stays rewarded whatever the reply
        // is.
        m_lastSortData.value.rewardsstatus = (int)ArenaRewardsStatus.rewarded;
        gamemanager.rabbitmqclientmanager.WriteUserArenaInfo(m_SortType, m_lastSortData);
    }

    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close();
    }
    #endregion

    


    


    #region EnhancedDelegate
    /// <summary>
    /// Without the shared list the scroller keeps its old content.
    /// </summary>
    public void LoadLargeData()
    {
        if(PlayerGameDataSingleton.playergamedata_arena_usersortlist == null)
        {
            return;
        }

        // Reset before ReloadData because GetCellView adds every cell it builds to this list.
        cells = new List<UIitem_ArenaInfo>();

        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // A null list counts as zero cells, so the scroller shows nothing instead of throwing.
        return PlayerGameDataSingleton.playergamedata_arena_usersortlist == null ? 0 : PlayerGameDataSingleton.playergamedata_arena_usersortlist.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height of 131.
        return 131;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The row data is looked up by cellIndex, and the cell is named "Friend " plus that index.
        UIitem_ArenaInfo cell = scroller.GetCellView(cellViewPrefab) as UIitem_ArenaInfo;
        cell.name = "Friend " + cellIndex.ToString();
        cell.transform.localPosition = Vector3.zero;

        // Also passes the list size, together with m_JJCType and the manager, to the cell.
        cell.SetData(PlayerGameDataSingleton.playergamedata_arena_usersortlist[cellIndex], PlayerGameDataSingleton.playergamedata_arena_usersortlist.Count, m_JJCType, gamemanager);

        cells.Add(cell);
        return cell;
    }
    #endregion

    #region IStartUserSort
    public void OnStartUserSort_Success()
    {
    }

    public void OnStartUserSort_Failed()
    {
    }
    #endregion

    #region IReadUserSortInfo
    public void OnReadUserSortInfo_Success()
    {
    }

    public void OnReadUserSortInfo_Failed()
    {
    }
    #endregion

    #region IWriteUserArenaInfo
    public void OnWriteUserArenaInfo_Success()
    {
    }

    public void OnWriteUserArenaInfo_Failed()
    {
    }
    #endregion
}
