/*
 * Drives the cup arena panel. It shows either the previous round's result and reward claim or the
 * current round's status, reward coins and tier, and lists the matching ranking in an
 * EnhancedScroller. Initial stores the manager and the parent cup panel, then calls Refresh, which
 * chooses the previous round whenever its status is past registration and not yet rewarded. Each
 * server request goes through gamemanager.rabbitmqclientmanager: this panel is set as the callback
 * target, and panel_loading stays visible until a reply arrives. Success replies call Refresh
 * again, so the view is always rebuilt from PlayerGameDataSingleton. Update watches the current
 * round's countdown and asks for a new ranking when it expires.
 */
using System;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Beebyte.Obfuscator;

public class UIPanel_ArenaSortList_Cup : MonoBehaviour, IEnhancedScrollerDelegate, IStartUserSort, IReadUserSortInfo, IWriteUserArenaInfo, IUpdateBaseInfo
{
    public Popup m_pop;
    public GameObject panel_GetCoin;
    #region IUpdateBaseInfo



    /// <summary>
    /// Reply to the coin grant sent by BttnClick_GetReward.
    /// </summary>
    public void OnUpdateBaseInfo_Success()
    {
        // Unity's bool conversion is false once the component is destroyed, so a reply that
        // arrives after the panel has closed is ignored; every callback here does the same.
        if (!this) return;

        panel_loading.SetActive(false);
        Refresh();
        // Opens the purchase popup, set up to show the granted coin amount as a COIN drop.
        UIMethods.OpenPopUp(panel_GetCoin,null,false).GetComponent<UIMsg_PurchaseSkin>().Initial(gamemanager, updatebaseinfo_coinget, 0, DropType.COIN, "竞技场奖励");

    }

    /// <summary>
    /// Returns true after asking the client to retry the grant with the same amount, and false only
    /// when the panel is already destroyed.
    /// </summary>
    public bool OnUpdateBaseInfo_Failed()
    {
        if (!this) return false;

       

        // Sends the same label and coin amount as the original request.
        gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(0, null, updatebaseinfo_coinget, "杯赛竞技场奖励");

        return true;
    }
    #endregion

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    public Text txt_Ticket;
    public Text txt_CountDown;

    public Text txt_Reward_Up;
    public Text txt_Reward_Mid;
    public Text txt_Reward_Dwn;

    public Text txt_CrrtRankResult;
    public Text txt_CrrtArenaTier;
    public Image img_CrrtArenaTier;

    public Text txt_lastArenaTierResult;
    public Text txt_lastRankResult;



    public GameObject panel_Started;
    public GameObject panel_Status_NotStart;
    public GameObject panel_Status_Progressing;
    public GameObject panel_Status_Finished;
    public GameObject panel_Status_CanGetReward;
    public GameObject panel_Status;

    public GameObject panel_Rule;
    public GameObject panel_loading;

    private List<ServeData_AntiUserSortDtoRet> m_sortList;
    private List<UIitem_ArenaInfo> cells;
    private float timer_ReadUserSortInfo;

    private CC_GameManager gamemanager;

    /// <summary>
    /// Set in BttnClick_GetReward before the grant is sent, and read again by both base-info
    /// callbacks.
    /// </summary>
    private int updatebaseinfo_coinget;

    /// <summary>
    /// Refreshed after registration and after a successful arena write, so the parent cup view
    /// stays in step.
    /// </summary>
    private UIPanel_CupMatch m_cupPanel;

    public void Initial(CC_GameManager gamemanagr, UIPanel_CupMatch cuppanel)
    {
        gamemanager = gamemanagr;

        m_cupPanel = cuppanel;

        panel_loading.SetActive(false);

        panel_Rule.SetActive(false);

        // Created here as well as in LoadLargeData, because GetCellView appends to it.
        cells = new List<UIitem_ArenaInfo>();

        scroller.Delegate = this;

        Refresh();
    }

    public void Refresh()
    {
        // Cleared first because only some branches below fill these texts, which would otherwise
        // keep older values.
        txt_CrrtRankResult.text = string.Empty;
        txt_lastRankResult.text = string.Empty;
        txt_lastArenaTierResult.text = string.Empty;

        // The previous round takes priority when it is cached and its status is anything other
        // than rewarded, notRegister or register.
        if (PlayerGameDataSingleton.lastplayergamedata_arena_cup != null 
            && (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.rewarded
            && (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.notRegister
            && (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.register)
        {
            // Shows 5 minus battletimes, so battletimes 2 shows 3.
            txt_Ticket.text = (5 - (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.battletimes).ToString();

            panel_Started.SetActive(true);

            
            panel_Status.SetActive(true);
            panel_Status_NotStart.SetActive(false);
            panel_Status_Progressing.SetActive(false);
            panel_Status_Finished.SetActive(false);

            // The claim appears only once countdowntimer is zero, which the block below sets when
            // it asks for a fresh ranking.
            panel_Status_CanGetReward.SetActive(PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.countdowntimer == 0);

            // Reads the previous ranking again when no list is cached, the list is empty, or a
            // nonzero countdown is earlier than the current timestamp.
            if(
                PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist == null 
                || PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist.Count == 0
                || (PlayerGameDataSingleton.lastplayergamedata_arena_cup!=null
                    &&PlayerGameDataSingleton.lastplayergamedata_arena_cup.value!=null
                    && PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.countdowntimer < GameTimeSingleton.GetTimeStamp()
                    &&PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.countdowntimer != 0)
                )
            {
                // Zeroing the countdown keeps the third condition from firing again. After
                // OnReadUserSortInfo_Success calls Refresh with a non-empty list, control takes
                // the else branch, which fills in the results.
                PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.countdowntimer = 0;
                gamemanager.rabbitmqclientmanager.iReadUserSortInfo = this;
                gamemanager.rabbitmqclientmanager.ReadUserSort(UserSortTypeEnum.Cup, PlayerGameDataSingleton.lastplayergamedata_arena_cup.sortdate, PlayerGameDataSingleton.lastplayergamedata_arena_cup.groupid);
            }
            else if (PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist != null)
            {
                // Sorts the list, then finds the player's row by uid and copies its m_rank. If the
                // player is not in the list, the cached m_rank is kept.
                PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist = PlayerGameDataSingleton.SortArenaListToList(PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist);

                for (int i = 0; i < PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist.Count; i++)
                {
                    if (PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist[i].uid == PlayerSingleton.player_UID)
                    {
                        PlayerGameDataSingleton.lastplayergamedata_arena_cup.m_rank = PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist[i].m_rank;
                        break;
                    }
                }



                m_sortList = PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist;
                // m_rank starts at zero, so adding 1 gives the place shown. For example, m_rank 0
                // in a list of 20 is place 1 of 20, which is turned into a list position and then
                // into a tier index.
                float JJCRankId_To_Score = gamemanager.JJCRankId_To_ListPosition((int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.m_rank + 1, PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist.Count);
                int nextTierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJCCup, JJCRankId_To_Score);
                // Tier index 0 picks the first label, 1 the second, and any other index the third.
                txt_lastArenaTierResult.text = (nextTierIndex == 0 ? "进级" : nextTierIndex == 1 ? "保级" : "降级");

                txt_lastRankResult.text = ((int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.m_rank + 1).ToString();
            }
        }
        else
        {
            // Current-round path, taken when the previous round is missing, already rewarded, or
            // still in registration.
            if(PlayerGameDataSingleton.playergamedata_arena_cup != null)
            {
                if (PlayerGameDataSingleton.playergamedata_arena_usersortlist != null)
                {
                    PlayerGameDataSingleton.playergamedata_arena_usersortlist = PlayerGameDataSingleton.SortArenaListToList(PlayerGameDataSingleton.playergamedata_arena_usersortlist);

                    for (int i = 0; i < PlayerGameDataSingleton.playergamedata_arena_usersortlist.Count; i++)
                    {
                        if (PlayerGameDataSingleton.playergamedata_arena_usersortlist[i].uid == PlayerSingleton.player_UID)
                        {
                            PlayerGameDataSingleton.playergamedata_arena_cup.m_rank = PlayerGameDataSingleton.playergamedata_arena_usersortlist[i].m_rank;
                            break;
                        }
                    }

                    m_sortList = PlayerGameDataSingleton.playergamedata_arena_usersortlist;
                    float JJCRankId_To_Score = gamemanager.JJCRankId_To_ListPosition((int)PlayerGameDataSingleton.playergamedata_arena_cup.m_rank + 1, PlayerGameDataSingleton.playergamedata_arena_usersortlist.Count);
                    int nextTierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJCCup, JJCRankId_To_Score);

                    txt_CrrtRankResult.text = ((int)PlayerGameDataSingleton.playergamedata_arena_cup.m_rank + 1).ToString();
                }
                else
                {
                    // With no ranking list, a zero countdown makes Update's expiry check send a
                    // read on the next frame, once the status is past registration.
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer = 0;
                }

                // The status decides which panels show. A status that matches none of the three
                // checks leaves the panels as they were.
                if ((int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister
                    || (int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.register)
                {
                    panel_Started.SetActive(false);
                 
                    
                    panel_Status.SetActive(true);
                    panel_Status_NotStart.SetActive(true);
                    panel_Status_Progressing.SetActive(false);
                    panel_Status_Finished.SetActive(false);

                    panel_Status_CanGetReward.SetActive(false);
                }
                else if ((int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle)
                {
                    txt_Ticket.text = (5 - (int)PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes).ToString();
                    panel_Started.SetActive(true);

                    
                    panel_Status.SetActive(false);
                    panel_Status_NotStart.SetActive(false);
                    panel_Status_Progressing.SetActive(true);
                    panel_Status_Finished.SetActive(false);

                    panel_Status_CanGetReward.SetActive(false);
                }
                else if ((int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye)
                {
                    txt_Ticket.text = (5 - (int)PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes).ToString();
                    panel_Started.SetActive(true);

                    
                    panel_Status.SetActive(false);
                    panel_Status_NotStart.SetActive(false);
                    panel_Status_Progressing.SetActive(false);
                    panel_Status_Finished.SetActive(true);

                    panel_Status_CanGetReward.SetActive(false);
                }

                // m_sortList is set to the current list even when it is null; LoadLargeData then
                // skips the reload.
                m_sortList = PlayerGameDataSingleton.playergamedata_arena_usersortlist;


                // Finds the cup entry in the rewards table. arenatier indexes both its arenaTier
                // array and JJCTier.JJCTiers, and reward_Coin indexes 0, 1 and 2 fill the top,
                // middle and bottom texts.
                for (int i = 0; i < gamemanager.JJcRewards.JJCRewards.Length; i++)
                {
                    if (gamemanager.JJcRewards.JJCRewards[i].JJCType == JJCType.JJCCup)
                    {
                        txt_Reward_Dwn.text = gamemanager.JJcRewards.JJCRewards[i].arenaTier[(int)PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier].reward_Coin[2].ToString();
                        txt_Reward_Mid.text = gamemanager.JJcRewards.JJCRewards[i].arenaTier[(int)PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier].reward_Coin[1].ToString();
                        txt_Reward_Up.text = gamemanager.JJcRewards.JJCRewards[i].arenaTier[(int)PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier].reward_Coin[0].ToString();

                        img_CrrtArenaTier.sprite = gamemanager.JJCTier.JJCTiers[(int)PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier].tierIcon;
                        txt_CrrtArenaTier.text = gamemanager.JJCTier.JJCTiers[(int)PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier].formalName;
                    }
                }

            }
            else if(PlayerGameDataSingleton.playergamedata_arena_cup == null)
            {
                // With no current record there are no rewards or tier to show, so the texts are
                // cleared and the tier icon is hidden.
                txt_Reward_Dwn.text = string.Empty;
                txt_Reward_Mid.text = string.Empty;
                txt_Reward_Up.text = string.Empty;
                img_CrrtArenaTier.gameObject.SetActive(false);
               
            }
                
        }

        LoadLargeData();
    }

    void Update()
    {
        
        // Runs only while a current cup record exists and its status is past registration.
        if(PlayerGameDataSingleton.playergamedata_arena_cup != null 
            && PlayerGameDataSingleton.playergamedata_arena_cup.value != null 
            && (int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.register 
            && (int)PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.notRegister)
        {
            long timestamp = GameTimeSingleton.GetTimeStamp();
            // The number of seconds left is formatted by Convert_Second_To_String.
            if (PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer >= timestamp)
            {
                int cdt = (int)(PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer - timestamp);
                txt_CountDown.text = PublicFunctions.Convert_Second_To_String(cdt, false, true);
            }

            // On expiry the deadline is moved 600 past the timestamp before the requests go out,
            // so each expiry sends only one write and one read. The write saves the new deadline,
            // and the read fetches the ranking.
            if (PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer < timestamp )
            {
                PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer = timestamp + 600;
                gamemanager.rabbitmqclientmanager.WriteUserArenaInfo(UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup);
                panel_loading.SetActive(true);
                gamemanager.rabbitmqclientmanager.iReadUserSortInfo = this;
                gamemanager.rabbitmqclientmanager.ReadUserSort(UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup.sortdate, PlayerGameDataSingleton.playergamedata_arena_cup.groupid);
            }
        }

        
    }

    #region ButtonClicks
    [SkipRename]
    public void BttnClick_Rule()
    {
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
        // Blocks inbattle, byeBye and rewarded; any other status goes ahead with registration.
        if (PlayerGameDataSingleton.playergamedata_arena_cup == null
            || PlayerGameDataSingleton.playergamedata_arena_cup.value == null
            || PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle
            || PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye
            || PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.rewarded)
        {
            return;
        }

        // The new round starts at the tier the previous round ended on, when that round is cached.
        if (PlayerGameDataSingleton.lastplayergamedata_arena_cup != null
            && PlayerGameDataSingleton.lastplayergamedata_arena_cup.value != null)
        {
            PlayerGameDataSingleton.playergamedata_arena_cup.value.arenatier = PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier;
        }

        // The status is set to inbattle locally before the request; OnStartUserSort_Failed only
        // hides the loading panel.
        PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus = (int)ArenaRewardsStatus.inbattle;
        gamemanager.rabbitmqclientmanager.iStartUserSort = this;
        panel_loading.SetActive(true);
        gamemanager.rabbitmqclientmanager.UserSortStart(UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup);
    }

    [SkipRename]
    public void BttnClick_GetReward()
    {
        if(PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist == null
            || PlayerGameDataSingleton.lastplayergamedata_arena_cup == null 
            || PlayerGameDataSingleton.lastplayergamedata_arena_cup.value == null
            || (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.rewarded)
        {
            return;
        }



        panel_loading.SetActive(true);

        // The previous round's place decides the reward. For example, m_rank 4 gives place 5,
        // which with the list size gives the tier index.
        float JJCRankId_To_Score = gamemanager.JJCRankId_To_ListPosition((int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.m_rank+1, PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist.Count);
        int nextTierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJCCup, JJCRankId_To_Score);
        // The coin amount is read from entry 4 of JJCRewards at the previous round's arenatier,
        // using the tier index as the reward_Coin slot.
        updatebaseinfo_coinget = gamemanager.JJcRewards.JJCRewards[4].arenaTier[(int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier].reward_Coin[nextTierIndex];

        gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;

        // The grant is sent before the tier and status changes below; its reply comes back in the
        // IUpdateBaseInfo callbacks.
        gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 0, updatebaseinfo_coinget,"杯赛竞技场奖励");


        

        // Tier index 0 raises the tier by one, 2 lowers it by one, and 1 keeps it.
        if (nextTierIndex == 0)
        {
            PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier++;
        }
        else if (nextTierIndex == 2)
        {
            PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier--;
        }
        // The clamp keeps the tier inside arenaTier, so raising from the top tier stays at Length
        // - 1 and lowering from 0 stays at 0.
        PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier = Mathf.Clamp((int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.arenatier, 0, gamemanager.JJcRewards.JJCRewards[4].arenaTier.Length - 1);

        // Marked rewarded before the write, so BttnClick_GetReward's guard blocks a second claim.
        PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus = (int)ArenaRewardsStatus.rewarded;

        gamemanager.rabbitmqclientmanager.iStartUserSort = this;
        panel_loading.SetActive(true);

        gamemanager.rabbitmqclientmanager.WriteUserArenaInfo(UserSortTypeEnum.Cup, PlayerGameDataSingleton.lastplayergamedata_arena_cup);
    }

    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close();
    }
    #endregion

    #region EnhancedDelegate
    public void LoadLargeData()
    {
        // Without a list to show, the scroller keeps its previous content.
        if (m_sortList == null)
        {
            return;
        }

        cells = new List<UIitem_ArenaInfo>();

        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_sortList == null ? 0 : m_sortList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height of 80.
        return 80;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        UIitem_ArenaInfo cell = scroller.GetCellView(cellViewPrefab) as UIitem_ArenaInfo;
        cell.name += cellIndex.ToString();
        cell.transform.localPosition = Vector3.zero;

        // Row data is taken by dataIndex, with the list size given for the cell's own use.
        cell.SetData(m_sortList[dataIndex], m_sortList.Count, JJCType.JJCCup, gamemanager);

        cells.Add(cell);
        return cell;
    }
    #endregion

    #region IStartUserSort
    /// <summary>
    /// After registration: shows a tip, rebuilds the view, sets PlayerSingleton.battleWin to 0,
    /// calls SetBattleWinNum, and refreshes the parent cup panel.
    /// </summary>
    public void OnStartUserSort_Success()
    {
        if (!this) return;

        TipsCenterManager.instance.ShowTips("报名成功！");

        panel_loading.SetActive(false);
        Refresh();
        PlayerSingleton.battleWin = 0;
        PlayerSingleton.SetBattleWinNum();
        m_cupPanel.Refresh();
    }

    public void OnStartUserSort_Failed()
    {
        if (!this) return;

        panel_loading.SetActive(false);
    }
    #endregion

    #region IReadUserSortInfo
    /// <summary>
    /// A finished ranking read rebuilds the view; this is the path that lets the zeroed countdown
    /// show the claim panel.
    /// </summary>
    public void OnReadUserSortInfo_Success()
    {
        if (!this) return;

        panel_loading.SetActive(false);
        Refresh();
    }

    public void OnReadUserSortInfo_Failed()
    {
        if (!this) return;

        panel_loading.SetActive(false);
    }
    #endregion

    #region IWriteUserArenaInfo
    /// <summary>
    /// After an arena write, both this panel and the parent cup panel are rebuilt from the updated
    /// singleton data.
    /// </summary>
    public void OnWriteUserArenaInfo_Success()
    {
        if (!this) return;

        panel_loading.SetActive(false);
        Refresh();
        m_cupPanel.Refresh();

        
    }

    public void OnWriteUserArenaInfo_Failed()
    {
        if (!this) return;

        panel_loading.SetActive(false);
    }
    #endregion
}
