using UnityEngine;

/// <summary>
/// Base of the panels that spend diamonds or coins. A panel passes itself to
/// WritePurchaseInfo_Currency, and the reply comes back through OnWritePurchaseInfo_DiamondCoin_*;
/// by default that answer goes on to OnDiamondCoinCostSuccess/Failed, the hooks the confirm and
/// not-enough tips also call. OnOpenShop takes the player to the currency tab of the shop.
/// </summary>
public class CurrencyChangeBase : MonoBehaviour
{
	/// <summary>
	/// The shop prefab, opened when no shop is up yet.
	/// </summary>
	public GameObject panel_Shop;

	public virtual void OnOpenShop()
	{
		UIPanel_ShopMain shop = (UIPanel_ShopMain)FindObjectOfType(typeof(UIPanel_ShopMain));
		if (!shop)
		{
			shop = UIMethods.OpenPopUp(panel_Shop, transform.parent, false).GetComponent<UIPanel_ShopMain>();
		}
		shop.ForceOpenDiamondShop();
	}

	public virtual void OnCloseNotEnoughCoinPanel()
	{
	}

	public virtual void OnDiamondCoinCostSuccess()
	{
	}

	public virtual void OnDiamondCoinCostFailed()
	{
	}

	public virtual void OnWritePurchaseInfo_DiamondCoin_Success()
	{
		OnDiamondCoinCostSuccess();
	}

	public virtual void OnWritePurchaseInfo_DiamondCoin_Failed()
	{
		OnDiamondCoinCostFailed();
	}

	/// <summary>
	/// Called once the player's own base info (and so the balance) has been read again.
	/// </summary>
	public virtual void OnReadBaseInfo()
	{
	}
}
