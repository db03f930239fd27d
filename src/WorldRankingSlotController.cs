/*
 * Feeds the world ranking held in RankingSingleton into an EnhancedScroller. Start finds the game
 * manager once and makes this component the scroller's delegate. LoadLargeData triggers a reload,
 * and the scroller's callbacks supply the row count, a fixed row height and each
 * RankingSlotCellView. Each cell receives its list entry, this controller and the game manager.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using TelreviaChatSocket;

public class WorldRankingSlotController : MonoBehaviour, IEnhancedScrollerDelegate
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
        // With no ranking loaded, the reload is skipped and any earlier rows stay on screen.
        if (RankingSingleton.worldRankingList == null)
            return;
        scroller.ReloadData();
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // A null ranking or list yields 0 rows.
        return RankingSingleton.worldRankingList == null || RankingSingleton.worldRankingList.list == null ? 0 : RankingSingleton.worldRankingList.list.Count;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // World ranking rows are a fixed 100 high, taller than the 80 used by the arena tables.
        return 100f;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The prefab must carry RankingSlotCellView, because the as cast yields null otherwise.
        RankingSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as RankingSlotCellView;

        cellView.name = "WorldRank_ " + cellIndex.ToString();
        
        cellView.transform.localPosition = Vector3.zero;

        // cellIndex indexes the list directly and also becomes the shown rank (cellIndex + 1)
        // inside the cell.
        cellView.SetData(cellIndex, RankingSingleton.worldRankingList.list[cellIndex], this, gamemanager);

        return cellView;
    }
}
