/*
 * Builds one button per activity of the selected promotion type by cloning a template button, and
 * tracks which of them is highlighted. Refresh destroys the previous clones, rebuilds the list,
 * then selects the first activity, which also asks the main panel to show that activity's content.
 * RefreshTips and OnButtonClick_OpenEvent index into the list Refresh built, so Refresh must run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIButtonPanel_ActivePromotionEvent : MonoBehaviour {

    public UIButton_ActiveEvent uiButton_copy;
    private UIPanel_ActivePromotion m_panelMain;
    List<UIButton_ActiveEvent> buttonitems;
    
    public void Refresh(int typeindex, UIPanel_ActivePromotion panemmain)
    {
        m_panelMain = panemmain;
        if(buttonitems!=null && buttonitems.Count>0)
        {
            foreach(UIButton_ActiveEvent ubat in buttonitems)
            {
                Destroy(ubat.gameObject);
            }
        }
        buttonitems = new List<UIButton_ActiveEvent>();
        // Only a type that is in the list has events to build.
        if (ActiveEventSingleton.activePromotionList != null && ActiveEventSingleton.activePromotionList.Count > typeindex)
        {
            for (int i = 0; i < ActiveEventSingleton.activePromotionList[typeindex].activities.Count; i++)
            {
                // Clones take the template's parent and unit scale; the template itself is never
                // added to the list, so it is never destroyed here.
                UIButton_ActiveEvent item = Instantiate(uiButton_copy, uiButton_copy.transform.position, uiButton_copy.transform.rotation) as UIButton_ActiveEvent;
                item.transform.SetParent(uiButton_copy.transform.parent);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.name = "Button_ActiveType_" + ActiveEventSingleton.activePromotionList[typeindex].sharedType;
                item.Initial(typeindex, i, this);
                buttonitems.Add(item);
            
            }
            // Reached only when the type index is in range, so an out-of-range type leaves the
            // list empty and the main panel is not told to update.
            OnButtonClick_OpenEvent(typeindex, 0);
         }
    }

    public void RefreshTips(int eventindex)
    {
        buttonitems[eventindex].RefreshTips();
    }

    public void OnButtonClick_OpenEvent(int typeindex, int eventindex)
    {
        for (int i = 0; i < buttonitems.Count; i++)
        {
            // Only the clicked index stays highlighted; an index past the end of the list turns
            // every highlight off.
            buttonitems[i].panel_OnSelected.SetActive(eventindex == i);
        }
        m_panelMain.RefreshContent_OnSelectEvent(typeindex, eventindex);
    }
}
