using UnityEngine;

/// <summary>
/// Hands the outcome of a purchase to the shop: a delivered product opens its popup (a currency
/// shop product shows the diamonds it gives, any other product is a promotion), a failed one the
/// validation-failed panel.
/// </summary>
public class Manager_PurchaseValidation : MonoBehaviour {

	CC_GameManager gamemanager;

	public CC_GameManager gameManager { get { return gamemanager; } }

	void Start () {
		gamemanager = (CC_GameManager)FindObjectOfType (typeof(CC_GameManager));
	}

	public void DeliverPurchaseResult (string productid, string secondaryid) {
		UIPanel_ShopProcessing panel = (UIPanel_ShopProcessing)FindObjectOfType (typeof(UIPanel_ShopProcessing));
		if (!panel) {
			return;
		}
		for (int i = 0; i < gamemanager.currencyShopProducts.Length; i++) {
			if (gamemanager.currencyShopProducts [i].uniqueID == productid) {
				panel.OnDeliverPurchaseResult_Diamond (gamemanager.currencyShopProducts [i].getNum);
				return;
			}
		}
		panel.OnDeliverPurchaseResult_Promotion (productid, secondaryid);
	}

	public void ValidationFailed () {
		UIPanel_ShopProcessing panel = (UIPanel_ShopProcessing)FindObjectOfType (typeof(UIPanel_ShopProcessing));
		if (panel) {
			panel.OnValidationFailed ();
		}
	}
}
