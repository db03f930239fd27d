/*
 * Fills a discount-shop entry for a weapon product by mapping productID to the weapons list. That
 * entry supplies the localized name, icon and card status.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Discount_Weapon : UIItem_Discount_Base
{
    public override void Initial(ServeData_AntiDiscountProduct product, UIPanel_Shop_Discount panelmain)
    {
        int i_weaponIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex((int)product.productID);
        // An ID with no list entry leaves name, icon and status as they were, but the count and
        // base setup still run.
        if (i_weaponIndex >= 0)
        {
            this.txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[i_weaponIndex]._weaponBase.FormalName);
            this.img_Icon.sprite = panelmain.gamemanager.weapons[i_weaponIndex]._weaponBase.Icon;
            CardStatus cardstatus = panelmain.gamemanager.GetCardStatus((int)product.productID);
            this.slider_Status.value = cardstatus.sliderStatus;
            this.txt_Status.text = cardstatus.textStatus;
        }
        this.txt_Num.text = "x" + product.productNum;
        base.Initial(product, panelmain);
    }
}
