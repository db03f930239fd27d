/*
 * Scroller cell that shows one guide entry's title and content, with a button that opens the
 * entry's target popup.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Iwant : EnhancedScrollerCellView
{
    public Text txt_title;
    public Text txt_content;
    public GameObject buttonGoesTo;
    private BaseGuide m_data;
    
    public void SetData(BaseGuide data, CC_GameManager gamemanager)
    {
        this.m_data = data;
        this.txt_title.text = data.title;
        this.txt_content.text = data.content;
        // The button shows only when the guide has a target prefab.
        this.buttonGoesTo.SetActive(this.m_data.goesTo_prefab != null);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_GoesTo()
    {
        if (this.m_data.goesTo_prefab != null)
        {
            GameObject popup = UIMethods.OpenPopUp(this.m_data.goesTo_prefab, null, true);
            // A negative shop index opens the popup as it is; otherwise ForceOpen on its
            // UIPanel_ShopMain receives that index.
            if (this.m_data.goesTo_ShopIndex >= 0)
            {
                popup.GetComponent<UIPanel_ShopMain>().ForceOpen(this.m_data.goesTo_ShopIndex, 0);
            }
        }
    }
}
