/*
 * Lists the game manager's guides of one type in an EnhancedScroller. Initial filters
 * gamemanager.guides by baseGuideType, shows the type name and reloads the scroller, which then
 * calls the three delegate methods to count, size and fill cells from uiitems.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPanel_IWant : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView uiitem;
    public EnhancedScroller scroller;
    public Text txt_Type;
    List<BaseGuide> uiitems;
    CC_GameManager gamemanager;

    /// <summary>
    /// guidetypeindex is compared with each guide type's integer value; guides of other types are
    /// left out, and a null guides array gives an empty list.
    /// </summary>
    public void Initial(int guidetypeindex) 
    {
        scroller.Delegate = this;
        uiitems = new List<BaseGuide>();
        if (!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        if (gamemanager.guides != null)
        {
            for (int i = 0; i < gamemanager.guides.Length; i++) 
            {
                if ((int)gamemanager.guides[i].baseGuideType == guidetypeindex) 
                {
                    uiitems.Add(gamemanager.guides[i]);
                }
            }
        }

        // Shows the enum member's name as written, without translation.
        txt_Type.text = ((BaseGuideType)guidetypeindex).ToString();
        scroller.ReloadData();
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Gives zero cells until Initial has built the list.
        return uiitems == null ? 0 : uiitems.Count;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell gets the same fixed size of 200 units.
        return 200f;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        UIItem_Iwant view = null;
        // The scroller supplies a recycled or new copy of uiitem, so position, scale and data are
        // reset each time.
        view = scroller.GetCellView(uiitem) as UIItem_Iwant;
        view.transform.localPosition = Vector3.zero;
        view.transform.localScale = Vector3.one;
        view.dataIndex = dataIndex;
        view.SetData(uiitems[dataIndex], gamemanager);

        return view;
    }
}
