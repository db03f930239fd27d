/*
 * Shows one world ranking row. SetData writes the rank, nickname, uid, level, cup count and level
 * icon, and marks the local player's own row. It also keeps the row's player data and the game
 * manager, so the button handler can open a player info popup for that same player.
 */
using Beebyte.Obfuscator;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class RankingSlotCellView : EnhancedScrollerCellView
{
    public GameObject background_123;
    public GameObject background_N;
    public Text txt_RankNum;
    public Text txt_PlayerUun;
    public Text txt_PlayerUid;
    public Text txt_PlayerLevel;
    public Text txt_PlayerCup;
    public Image img_PlayerLevel;
    public GameObject m_Rank;

    public GameObject playerBaseDataInfo;

    /// <summary>
    /// Stored by SetData for the button handler; it is null until SetData runs.
    /// </summary>
    private ServeData_PlayerBase m_data;
    private WorldRankingSlotController m_panel;
    private CC_GameManager gamemanager;

   public void SetData(int index, ServeData_PlayerBase database, WorldRankingSlotController mainpanel, CC_GameManager gamemanager)
    {
        m_data = database;
        m_panel = mainpanel;
        this.gamemanager = gamemanager;
        // Rows 0 to 2, the top three, use background_123, and every later row uses background_N.
        background_123.SetActive(index < 3);
        background_N.SetActive(index >= 3);
        txt_RankNum.text = (index + 1).ToString();
        txt_PlayerUun.text = string.IsNullOrEmpty(database.nickname)? database.uid.ToString():database.nickname;
        txt_PlayerUid.text = database.uid.ToString();
        // plevel is zero-based, so plevel 0 is shown as level 1.
        txt_PlayerLevel.text = (database.plevel + 1).ToString();
        txt_PlayerCup.text = database.crrtcup.ToString();
        // plevel indexes playerPerLevel directly, so it must be within that array.
        img_PlayerLevel.sprite = gamemanager.expGet.playerPerLevel[database.plevel].levelIcon;

        // m_Rank is shown only on the local player's own row.
        m_Rank.SetActive(database.uid == PlayerSingleton.player_UID);
    }
    #region BUTTONS
    [SkipRename]
    public void BttnClick_OpenPlayerBaseInfo()
    {
        // Without a popup prefab assigned, the click does nothing.
        if (playerBaseDataInfo)
        {
            var popupwindow = UIMethods.OpenPopUp(playerBaseDataInfo);
            // The opened popup must carry UIPanel_PlayerBaseDataInfo, which is given the data
            // stored by SetData.
            popupwindow.GetComponent<UIPanel_PlayerBaseDataInfo>().Initial(m_data, gamemanager);
        }
    }
    #endregion
}
