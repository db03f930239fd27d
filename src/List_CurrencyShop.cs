using UnityEngine;

/// <summary>
/// The products of the currency shop; entries from 10 on are the random skin shop's.
/// </summary>
public class List_CurrencyShop : MonoBehaviour {
	public CurrencyShopExchangeBase[] currencyShopProducts;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.currencyShopProducts = this.currencyShopProducts;
	}
}
