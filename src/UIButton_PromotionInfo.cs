/*
 * Opens the promotion info popup with the first-charge promotions of the CC_GameManager found in
 * the scene at click time.
 */
using UnityEngine;

public class UIButton_PromotionInfo : MonoBehaviour {

	public GameObject panel_promotioninfo;


	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenPromotionInfo()
	{
		CC_GameManager gamemanager = (CC_GameManager)GameObject.FindObjectOfType(typeof(CC_GameManager));
	  	UIMethods.OpenPopUp (panel_promotioninfo, null, false).GetComponent<UIPanel_PromotionInfo> ().Initial (gamemanager, gamemanager.promotions.firstChargePromotions);
	}


}
