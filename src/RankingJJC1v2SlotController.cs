/*
 * Feeds the 1v2 arena ranking held in RankingSingleton into an EnhancedScroller. Start finds the
 * game manager once and registers this component as the scroller's delegate. LoadLargeData then
 * asks the scroller to reload, and the scroller calls back for the cell count, the height and each
 * cell. Every row is a RankingJJCSlotCellView filled with the JJC1v2 type.
 */
using System.Linq;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using TelreviaChatSocket;

public class RankingJJC1v2SlotController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    private CC_GameManager gamemanager;
    private bool b_inz = false;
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

    public void LoadLargeData()
    {
        // With no ranking loaded, the scroller is not reloaded and keeps whatever cells it already
        // had.
        if (RankingSingleton.antiRanking_JJC1v2 == null)
            return;
        scroller.ReloadData();
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // If either the ranking or its list is null, the count is 0, so the scroller builds no
        // rows.
        return RankingSingleton.antiRanking_JJC1v2 == null || RankingSingleton.antiRanking_JJC1v2.list == null ? 0 : RankingSingleton.antiRanking_JJC1v2.list.Count;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height of 80.
        return 80f;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The prefab must carry RankingJJCSlotCellView, because the as cast yields null otherwise.
        RankingJJCSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as RankingJJCSlotCellView;

        cellView.name = "JJCRank_ " + cellIndex.ToString();

        cellView.transform.localPosition = Vector3.zero;

        // The list count is passed along so the cell can turn its rank into a tier for the JJC1v2
        // table.
        cellView.SetData(cellIndex, RankingSingleton.antiRanking_JJC1v2.list[cellIndex], RankingSingleton.antiRanking_JJC1v2.list.Count, JJCType.JJC1v2, gamemanager);

        return cellView;
    }
}
