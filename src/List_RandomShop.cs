using UnityEngine;

/// <summary>
/// The random card shop.
/// </summary>
public class List_RandomShop : MonoBehaviour {
	public RandomShopListBase randomshop;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.randomshop = this.randomshop;
	}
}
