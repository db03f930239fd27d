using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Shows the period, content, time left and a reward list for one selected activity.
/// </summary>
public class UIPanel_ActivePromotionEvent_N : MonoBehaviour, IEnhancedScrollerDelegate {

    public Text txt_PeriodFrom;
    public Text txt_PeriodTo;
    public Text txt_Content;
    public Text txt_timeLeft;
    public EnhancedScrollerCellView uiitem;
    public EnhancedScroller scroller;
    public CC_GameManager gamemanager;
    public UIPanel_ActivePromotion m_panelMain;
    int typeindex = 0;
    int eventindex = 0;
    ServeData_ActiveEvent m_activeEvent;

	// Use this for initialization
	void Start () {
        scroller.Delegate = this;
        if(FindObjectOfType(typeof(CC_GameManager)))
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
	}

    public void Refresh(int typeindex, int eventindex, UIPanel_ActivePromotion panelmain)
    {
        m_panelMain = panelmain;
        this.typeindex = typeindex;
        this.eventindex = eventindex;
        txt_Content.text = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].content;
        // A periodFrom of 0 marks a permanent activity: both dates read "永久", and the time-left
        // and end-date rows are hidden.
        txt_timeLeft.transform.parent.gameObject.SetActive(ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodFrom == 0 ? false : true);
        m_activeEvent = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex];
        txt_PeriodFrom.text = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodFrom == 0 ? "永久" : GameTimeSingleton.GetTheDatetime(ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodFrom).ToString("yyyy-MM-dd");
        txt_PeriodTo.text = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodTo == 0 ? "永久" : GameTimeSingleton.GetTheDatetime(ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodTo).ToString("yyyy-MM-dd");
        txt_PeriodTo.transform.parent.gameObject.SetActive(ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodFrom == 0 ? false : true);
        scroller.ReloadData();

        
    }

    /// <summary>
    /// Redraws this activity from the shared data, then updates the tip markers on the type and
    /// event buttons.
    /// </summary>
    public void RefreshActiveNum()
    {
        Refresh(typeindex, eventindex, m_panelMain);
        m_panelMain.RefreshTips(typeindex, eventindex);
    }

    void Update()
    {
        // Counts down only for activities that have an end time, using the game server timestamp.
        if(txt_timeLeft && ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodTo != 0)
        {
            // Seconds until the end; for example, periodTo 1000 at timestamp 940 leaves 60.
            int refreshtime = (int)(ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].periodTo - GameTimeSingleton.GetTimeStamp());
            if (refreshtime > 0)
            {
                txt_timeLeft.text = PublicFunctions.Convert_Second_To_String(refreshtime, true);
            }
            else
            {
                // Once the activity ends, every entry is set to status 10 just one time. Checking
                // the first entry keeps the type list from rebuilding on every frame, and this
                // needs at least one entry in activeEvents.
                if (ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents[0].status!= 10)
                {
                    for (int i = 0; i < ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents.Count; i++)
                    {
                        ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents[i].status = 10;
                    }
                    m_panelMain.RefreshEvents_OnSelectType(typeindex);
                }
            }
        }
    }

    #region EnhancedScroller Handlers
        /// <summary>
        /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the data size</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // in this example, we just pass the number of our data elements
            if (ActiveEventSingleton.activePromotionList != null && 
                ActiveEventSingleton.activePromotionList[typeindex] != null && 
                ActiveEventSingleton.activePromotionList[typeindex].activities != null &&
                ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex] != null && 
                ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents != null)
                return ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents.Count;
            else
                return 0;
        }

        /// <summary>
        /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
        /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
        /// cell size will be the width.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // in this example, all cells are the same size
            return 180f;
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
            // first, we get a cell from the scroller by passing a prefab.
            // if the scroller finds one it can recycle it will do so, otherwise
            // it will create a new cell.
        UIItem_ActiveEventReward cellView = null;
        cellView = scroller.GetCellView(uiitem)as UIItem_ActiveEventReward;
            cellView.transform.localPosition = Vector3.zero;
            cellView.transform.localScale = Vector3.one;

        // Recycled cells must have their data index set again before SetData fills them.
        cellView.dataIndex = dataIndex;

            // in this example, we just pass the data to our cell's view which will update its UI
            cellView.SetData(typeindex,eventindex, dataIndex, this);
            
            return cellView;
        }
    #endregion
}
