/*
 * Fills a discount-shop entry for a hero skin whose productID carries its hero index in the
 * hundreds. For example, ID 1203 looks up character 12 and then skin 1203 among that hero's
 * outlooks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Discount_Skin : UIItem_Discount_Base
{
    public override void Initial(ServeData_AntiDiscountProduct product, UIPanel_Shop_Discount panelmain)
    {
        int i_characterlistindex = panelmain.gamemanager.CharacterIndex_To_ListIndex((int)product.productID / 100);
        int i_outlooklistindex = panelmain.gamemanager.OutlookIndex_To_ListIndex((int)product.productID / 100, (int)product.productID);
        // Unlike the hero and weapon entries, a failed lookup here skips everything, including the
        // count text and base.Initial.
        if (i_characterlistindex != -1 && i_outlooklistindex != -1)
        {
            this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_characterlistindex]._characterOutlook[i_outlooklistindex].FormalName);
            this.img_Icon.sprite = panelmain.gamemanager.characters[i_characterlistindex]._characterOutlook[i_outlooklistindex].Avatar;
            CardStatus cardstatus = panelmain.gamemanager.GetCardStatus((int)product.productID);
            this.slider_Status.value = cardstatus.sliderStatus;
            this.txt_Status.text = cardstatus.textStatus;
            this.txt_Num.text = "x" + product.productNum;
            base.Initial(product, panelmain);
        }
    }
}
