/*
 * Fills a discount-shop entry for a random egg. The icon is the shared egg sprite, the title comes
 * from an optional showcase item, and txt_Num lists each recognised loot as its own line.
 * productShowNameID and each loot productid are classified with ProductID_To_DropType and resolved
 * through the character, weapon or outlook lists; skin IDs are divided by 100 to find their hero.
 * Base setup runs last, after both texts are built.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Discount_RandomEgg : UIItem_Discount_Base
{
    public override void Initial(ServeData_AntiDiscountProduct product, UIPanel_Shop_Discount panelmain)
    {
        this.img_Icon.sprite = panelmain.gamemanager.uiSpriteManager.img_RandomEgg;
        // Both texts are cleared first because everything below appends to them rather than
        // assigning.
        this.txt_Name.text = string.Empty;
        this.txt_Num.text = string.Empty;
        int i_listIndex;
        // A productShowNameID of 0 skips the showcase lookup, leaving the name empty for the
        // fallback title below.
        if (product.productShowNameID != 0)
        {
            DropType droptype = panelmain.gamemanager.ProductID_To_DropType(product.productShowNameID);
            if (droptype == DropType.HERO)
            {
                i_listIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(product.productShowNameID);
                if (i_listIndex != -1)
                {
                    this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_listIndex]._characterBase.FormalName);
                }
            }
            else if (droptype == DropType.WEAPON)
            {
                i_listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex(product.productShowNameID);
                if (i_listIndex != -1)
                {
                    this.txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[i_listIndex]._weaponBase.FormalName);
                }
            }
            else if (droptype == DropType.HERO_OUTLOOK)
            {
                // A skin ID holds its hero index above the last two digits, so 1203 resolves hero
                // 12 and then skin 1203 among that hero's outlooks.
                i_listIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(product.productShowNameID / 100);
                if (i_listIndex != -1)
                {
                    int i_outlookIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(product.productShowNameID / 100, product.productShowNameID);
                    if (i_outlookIndex != -1)
                    {
                        this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_listIndex]._characterOutlook[i_outlookIndex].FormalName);
                    }
                }
            }
        }
        // The name is still empty when there was no showcase ID, its drop type was not hero,
        // weapon or skin, or a lookup returned -1. In that case the first common key alone becomes
        // the title; otherwise the second key is appended after the item name.
        if (string.IsNullOrEmpty(this.txt_Name.text))
        {
            this.txt_Name.text += StrUtil.GetText(FileType.Common, "随机宝箱");
        }
        else
        {
            this.txt_Name.text += StrUtil.GetText(FileType.Common, "宝箱");
        }
        // Reuses i_listIndex as the loot counter. Each loot appends a newline, a label, "x", the
        // count, three spaces, the chance rounded to a whole number and "%". A hero loot of 2 at
        // 33.3 therefore adds its name followed by "x2   33%".
        for (i_listIndex = 0; i_listIndex < product.productLoots.Count; i_listIndex++)
        {
            // Loots of any other drop type, or whose list lookup returns -1, add no line at all.
            DropType droptype = panelmain.gamemanager.ProductID_To_DropType(product.productLoots[i_listIndex].productid);
            if (droptype == DropType.COIN)
            {
                // Coin and diamond lines use a fixed label in the string instead of a list lookup.
                Text txt = this.txt_Num;
                txt.text += "\n金币x" + product.productLoots[i_listIndex].num + "   " + product.productLoots[i_listIndex].loot.ToString("f0") + "%";
            }
            else if (droptype == DropType.DIAMOND)
            {
                Text txt = this.txt_Num;
                txt.text += "\n钻石x" + product.productLoots[i_listIndex].num + "   " + product.productLoots[i_listIndex].loot.ToString("f0") + "%";
            }
            else if (droptype == DropType.HERO)
            {
                int i_heroIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(product.productLoots[i_listIndex].productid);
                if (i_heroIndex != -1)
                {
                    Text txt = this.txt_Num;
                    txt.text = string.Concat(new object[]
                    {
                        txt.text,
                        "\n",
                        StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_heroIndex]._characterBase.FormalName),
                        "x",
                        product.productLoots[i_listIndex].num,
                        "   ",
                        product.productLoots[i_listIndex].loot.ToString("f0"),
                        "%"
                    });
                }
            }
            else if (droptype == DropType.WEAPON)
            {
                int i_weaponIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex(product.productLoots[i_listIndex].productid);
                if (i_weaponIndex != -1)
                {
                    Text txt = this.txt_Num;
                    txt.text = string.Concat(new object[]
                    {
                        txt.text,
                        "\n",
                        StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[i_weaponIndex]._weaponBase.FormalName),
                        "x",
                        product.productLoots[i_listIndex].num,
                        "   ",
                        product.productLoots[i_listIndex].loot.ToString("f0"),
                        "%"
                    });
                }
            }
            else if (droptype == DropType.HERO_OUTLOOK)
            {
                int i_characterIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(product.productLoots[i_listIndex].productid / 100);
                if (i_characterIndex != -1)
                {
                    // Both the hero and the skin must resolve before the line is written; a
                    // missing skin jumps straight to the next loot.
                    int i_outlookIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(product.productLoots[i_listIndex].productid / 100, product.productLoots[i_listIndex].productid);
                    if (i_outlookIndex == -1)
                    {
                        continue;
                    }
                    Text txt = this.txt_Num;
                    txt.text = string.Concat(new object[]
                    {
                        txt.text,
                        "\n",
                        StrUtil.GetText(FileType.HeroIntro, panelmain.gamemanager.characters[i_characterIndex]._characterOutlook[i_outlookIndex].FormalName),
                        "x",
                        product.productLoots[i_listIndex].num,
                        "   ",
                        product.productLoots[i_listIndex].loot.ToString("f0"),
                        "%"
                    });
                }
            }
        }
        base.Initial(product, panelmain);
    }
}
