/*
 * Shows a promotion in the first-charge item. The shop button opens the shop popup under this
 * panel's parent, calls ForceOpen(1, 0) on it, then closes this popup.
 */
using UnityEngine;

public class UIPanel_PromotionInfo : MonoBehaviour
{
    public GameObject panelShop;
    public UIItem_Promotion item_firstCharge;
    public Popup pop;
    public void Initial(CC_GameManager gamemanager, PromotionBase prom)
    {
        item_firstCharge.Refresh(gamemanager, prom, null);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenShop()
    {
        UIMethods.OpenPopUp(panelShop, transform.parent, true).GetComponent<UIPanel_ShopMain>().ForceOpen(1, 0);
        pop.Close();
    }
}
