/*
 * Fills a discount-shop entry for a hero product by mapping productID to the game manager's
 * character list. The name, avatar and card status come from that entry, and the count and base
 * setup follow.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Discount_Hero : UIItem_Discount_Base
{
    public override void Initial(ServeData_AntiDiscountProduct product, UIPanel_Shop_Discount panelmain)
    {
        int i_characterListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex((int)product.productID);
        // An ID with no list entry leaves name, icon and status as they were, but the count is
        // still written and base.Initial still runs.
        if (i_characterListIndex >= 0)
        {
            this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_characterListIndex]._characterBase.FormalName);
            this.img_Icon.sprite = panelmain.gamemanager.characters[i_characterListIndex]._characterBase.Avatar;
            CardStatus cardstatus = panelmain.gamemanager.GetCardStatus((int)product.productID);
            this.slider_Status.value = cardstatus.sliderStatus;
            this.txt_Status.text = cardstatus.textStatus;
        }
        this.txt_Num.text = "x" + product.productNum;
        base.Initial(product, panelmain);
    }
}
