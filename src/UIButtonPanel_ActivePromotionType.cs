/*
 * Builds one button per promotion type in ActiveEventSingleton.activePromotionList by cloning a
 * template, then selects the first type. Selecting a type highlights its button and asks the main
 * panel to rebuild the event buttons for that type, so Initial must run before RefreshTip or
 * OnButtonClick_OpenType.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIButtonPanel_ActivePromotionType : MonoBehaviour {

    public UIButton_ActiveType uiButton_copy;
    private UIPanel_ActivePromotion m_panelMain;
    List<UIButton_ActiveType> buttonitems;
    
    public void Initial(UIPanel_ActivePromotion panelmain)
    {
        m_panelMain = panelmain;
        buttonitems = new List<UIButton_ActiveType>();
        if (ActiveEventSingleton.activePromotionList != null && ActiveEventSingleton.activePromotionList.Count > 0)
        {
            for (int i = 0; i < ActiveEventSingleton.activePromotionList.Count; i++)
            {
                
                UIButton_ActiveType item = Instantiate(uiButton_copy, uiButton_copy.transform.position, uiButton_copy.transform.rotation) as UIButton_ActiveType;
                item.transform.SetParent(uiButton_copy.transform.parent);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.name = "Button_ActiveType_" + ActiveEventSingleton.activePromotionList[i].sharedType;
                item.Initial(i, this);
                buttonitems.Add(item);
            }
        }   
        // Runs even when the list is null or empty, so the main panel is always asked for type 0.
        OnButtonClick_OpenType(0);
    }

    public void RefreshTip(int typeindex)
    {
        buttonitems[typeindex].RefreshTips();
    }

    public void OnButtonClick_OpenType(int typeindex)
    {
        for (int i = 0; i < buttonitems.Count; i++)
        {
            // Comparison is by index: selecting type 2 of 4 lights only the third button.
            buttonitems[i].panel_OnSelected.SetActive(typeindex == i);
        }

        m_panelMain.RefreshEvents_OnSelectType(typeindex);
        
    }
}
