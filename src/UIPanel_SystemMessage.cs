/*
 * Lists system emails from ActiveEventSingleton in an EnhancedScroller and acts as its data
 * delegate. Start registers the panel as delegate, finds the game manager, toggles the empty-list
 * tip and reloads. The scroller then asks for the count, a fixed cell size and each cell, and each
 * cell receives its email, the manager and this panel.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class UIPanel_SystemMessage : MonoBehaviour, IEnhancedScrollerDelegate
{
    public UIPanel_Email panel_emailMain;
    public EnhancedScrollerCellView uiitem;

    public EnhancedScroller scroller;

    public GameObject tips_NoMessage;

    private CC_GameManager gamemanager;

    void Start()
    {
        scroller.Delegate = this;
        if (FindObjectOfType(typeof(CC_GameManager)))
        {
            gamemanager = (CC_GameManager)(FindObjectOfType(typeof(CC_GameManager)));
        }

        tips_NoMessage.SetActive(ActiveEventSingleton.SystemEmailList == null || ActiveEventSingleton.SystemEmailList.Count == 0);

        scroller.ReloadData();
    }

    /// <summary>
    /// Forwards to the main email panel's RefreshTips; cells receive this panel through SetData.
    /// </summary>
    public void RefreshPanelEmailMainTips()
    {
        panel_emailMain.RefreshTips();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (ActiveEventSingleton.SystemEmailList != null)
            return ActiveEventSingleton.SystemEmailList.Count;
        else
            return 0;
    }


    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell has the same size of 328 units along the scroll axis.
        return 328;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        UIItem_SystemMessage cellView = null;
        // A data index past the end of the list yields a null cell view.
        if (ActiveEventSingleton.SystemEmailList.Count > dataIndex)
        {
            cellView = scroller.GetCellView(uiitem) as UIItem_SystemMessage;
            cellView.name = "Message_" + dataIndex.ToString();
            cellView.transform.localPosition = Vector3.zero;
            cellView.transform.localScale = Vector3.one;

            cellView.dataIndex = dataIndex;
            cellView.SetData(ActiveEventSingleton.SystemEmailList[dataIndex], gamemanager, this);
        }
        return cellView;
    }
}
