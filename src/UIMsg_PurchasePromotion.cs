/*
 * Shows one promotion card, chosen by product id. All three cards are hidden first. The New Year
 * or first-charge card is then filled from the game manager's matching promotion, and for the
 * three diamond promotion ids a card is built from secondaryid. Closing asks the scene's diamond
 * promotion main object, if there is one, to recheck its promotion.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIMsg_PurchasePromotion : MonoBehaviour
{
	public UIItem_Promotion item_NewYear;
	public UIItem_Promotion item_FirstCharge;
	public UIItem_Promotion item_RandomCharge;
	CC_GameManager gamemanager;
	public void Initial(CC_GameManager gamemanager,string productid, string secondaryid=null)
	{
		this.gamemanager = gamemanager;
		item_NewYear.gameObject.SetActive(false);
		item_FirstCharge.gameObject.SetActive(false);
		item_RandomCharge.gameObject.SetActive(false);

		if(productid=="qualara.happychineseyear")
		{
			item_NewYear.gameObject.SetActive(true);
			item_NewYear.Refresh(gamemanager,gamemanager.promotions.newYearPromotions,null);
		}
		else if(productid=="firstcharge")
		{
			item_FirstCharge.gameObject.SetActive(true);
			item_FirstCharge.Refresh(gamemanager,gamemanager.promotions.firstChargePromotions,null);
		}
		else if(productid=="qualara.promotion_D1" ||productid=="qualara.promotion_D2" || productid=="qualara.promotion_D3")
		{

			// With an empty or null secondaryid, no card is shown.
			if(!string.IsNullOrEmpty(secondaryid))
			{
				// secondaryid holds four underscore-separated integers: promotion index, hero id,
				// weapon id and outlook id. For example, "2_101_11001_5" reads
				// diamondPromotions[2] and uses hero 101, weapon 11001 and outlook 5.
				string[] splitids=secondaryid.Split("_".ToCharArray());
				int promotionindex = int.Parse(splitids[0]);
				int heroid = int.Parse(splitids[1]);
				int weaponid = int.Parse(splitids[2]);
				int outlookid = int.Parse(splitids[3]);
				// Ids come from secondaryid, while the counts and diamondGet are copied from the
				// indexed diamond promotion.
				NumberBase [] _outlook = 	{new NumberBase(){ID = outlookid,Num = gamemanager.promotions.diamondPromotions[promotionindex].houtlook.Num}};
				PromotionBase testprom = 	new PromotionBase()
					{
						hero=new NumberBase(){ID = heroid,Num=gamemanager.promotions.diamondPromotions[promotionindex].hero.Num},
						weapon=new NumberBase(){ID = weaponid,Num=gamemanager.promotions.diamondPromotions[promotionindex].weapon.Num},
						houtlook=_outlook,
						diamondGet=gamemanager.promotions.diamondPromotions[promotionindex].diamondGet
					};

				item_RandomCharge.gameObject.SetActive(true);
				item_RandomCharge.Refresh(gamemanager,testprom,null);
			}
		}
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		if(FindObjectOfType(typeof(UIItem_PromotionDiamond_Main)))
		{
			UIItem_PromotionDiamond_Main promotion = (UIItem_PromotionDiamond_Main)FindObjectOfType(typeof(UIItem_PromotionDiamond_Main));
			promotion.CheckPromotionStart();
		}
		
	}
}
