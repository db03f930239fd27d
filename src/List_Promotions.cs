using UnityEngine;

/// <summary>
/// The promotions of the currency shop.
/// </summary>
public class List_Promotions : MonoBehaviour {
	public PromotionListBase promotions;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.promotions = this.promotions;
	}
}
