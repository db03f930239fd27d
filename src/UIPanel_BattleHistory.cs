/*
 * Lists the battle records held in BattleRecordSingleton in an EnhancedScroller, in reverse order,
 * so the last stored record comes first. Start copies the records into a private list once, so
 * records added later show only after the panel starts again. Each row's height depends on the
 * record's gameplay type and player layout.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanel_BattleHistory : MonoBehaviour, IEnhancedScrollerDelegate {

    public EnhancedScrollerCellView uiitem;
    public EnhancedScroller scroller;
    public GameObject tips_NoRecords;

    private CC_GameManager gamemanager;

    private List<BattleRecordBase> m_recordlist;
	

	void Start () {
        scroller.Delegate = this;

       // If no CC_GameManager is found, gamemanager stays null and is still passed to every cell.
       if( FindObjectOfType(typeof(CC_GameManager)))
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }

        m_recordlist = new List<BattleRecordBase>();
        m_recordlist.AddRange(BattleRecordSingleton.battleRecords.ToArray());
        // m_recordlist was just created, so only its count decides whether the no-records tip
        // shows.
        tips_NoRecords.SetActive(m_recordlist == null || m_recordlist.Count == 0);
        scroller.ReloadData();
	}

    #region IEnhancedDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if(m_recordlist != null)
        return m_recordlist.Count;

        return 0;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {

        // The index is reversed: dataIndex 0 reads the last record, so with 5 records dataIndex 1
        // reads index 3. BOSS rows are always 330.
        if (m_recordlist[m_recordlist.Count-1 - dataIndex].gamePlay.gameplayType == GamePlayType.BOSS)
        {
            return 330;
        }
        else
        {
            if (m_recordlist[m_recordlist.Count - 1 - dataIndex].gamePlay.multiPlayerType == MultiplePlayerType._1vAI || m_recordlist[m_recordlist.Count - 1 - dataIndex].gamePlay.multiPlayerType == MultiplePlayerType._1v1 )
            {
                return 285;
            }

            else if(m_recordlist[m_recordlist.Count - 1 - dataIndex].gamePlay.multiPlayerType == MultiplePlayerType._2V2 || m_recordlist[m_recordlist.Count - 1 - dataIndex].gamePlay.multiPlayerType == MultiplePlayerType._1vX)
            {
                return 375;
            }
            else if(m_recordlist[m_recordlist.Count - 1 - dataIndex].gamePlay.multiPlayerType == MultiplePlayerType._3V3)
            {
                return 485;
            }
        }
        // Reached for any layout other than the four listed, which get 285, 375 or 485.
        return 237;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        UIItem_BattleHistoryMain cell = null;
        cell = scroller.GetCellView(uiitem) as UIItem_BattleHistoryMain;

        cell.name = "battlehistory_" + dataIndex.ToString();
        cell.transform.localPosition = Vector3.zero;
        cell.transform.localScale = Vector3.one;
        cell.dataIndex = dataIndex;
        // The cell gets the scroller's dataIndex, but its data comes from the reversed position
        // used by GetCellViewSize.
        cell.SetData(m_recordlist[m_recordlist.Count -1 - dataIndex], gamemanager);
     
        return cell;
    }
    #endregion

    
	

}
