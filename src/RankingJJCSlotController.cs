/*
 * Drives one EnhancedScroller for any arena ranking type. LoadLargeData stores the chosen JJCType,
 * picks the matching list from RankingSingleton into antiRanking_JJC, and reloads the scroller.
 * The scroller's callbacks then read the count and rows from that field and pass the stored type
 * to each cell so tiers match the table. Start must run first, since it sets the scroller's
 * delegate and finds the game manager that the cells need.
 */
using System.Linq;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using TelreviaChatSocket;

public class RankingJJCSlotController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    private CC_GameManager gamemanager;
    private bool b_inz = false;
    /// <summary>
    /// Holds the list currently on display, or null until LoadLargeData selects one.
    /// </summary>
    public AntiJJCRankingBase antiRanking_JJC;
    /// <summary>
    /// Kept so GetCellView can pass the same type that chose the list.
    /// </summary>
    JJCType m_jjctype;
    // Use this for initialization
    void Start () {
        if (!b_inz)
        {
            Initial();
        }
    }
    void Initial()
    {
        gamemanager = (CC_GameManager)GameObject.FindObjectOfType(typeof(CC_GameManager));
        b_inz = true;
        scroller.Delegate = this;

    }

    public void LoadLargeData(JJCType type)
    {
        m_jjctype = type;

        // A type with no branch here keeps the previously selected list, while m_jjctype still
        // takes the new type.
        if (type == JJCType.JJC1v1)
            antiRanking_JJC = RankingSingleton.antiRanking_JJC1v1;
        else if (type == JJCType.JJC1v2)
            antiRanking_JJC = RankingSingleton.antiRanking_JJC1v2;
        else if (type == JJCType.JJC2v2)
            antiRanking_JJC = RankingSingleton.antiRanking_JJC2v2;
        else if (type == JJCType.JJCBoss)
            antiRanking_JJC = RankingSingleton.antiRanking_JJCBoss;

        // A null list for the chosen type still reloads the scroller, so it shows no cells.
        if (antiRanking_JJC == null)
        {
            scroller.ReloadData();
            return;
        }
        scroller.ReloadData();
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // A missing ranking or list gives 0 rows, so the scroller shows an empty table.
        return antiRanking_JJC == null || antiRanking_JJC.list == null ? 0 : antiRanking_JJC.list.Count;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Rows are a fixed 80 high, whatever the ranking type.
        return 80f;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        RankingJJCSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as RankingJJCSlotCellView;

        cellView.name = "JJCRank_ " + cellIndex.ToString();

        cellView.transform.localPosition = Vector3.zero;

        // cellIndex indexes the list directly, and the list count lets the cell work out tiers.
        cellView.SetData(cellIndex, antiRanking_JJC.list[cellIndex], antiRanking_JJC.list.Count, m_jjctype, gamemanager);

        return cellView;
    }
}
