using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The discount tab of the shop: one card per product of ActiveEventSingleton.discountProductList,
/// cloned from the template of its kind. The list is rebuilt each time the tab opens and when the
/// server answers a write of event states (RabbitMQMessageDistributor).
/// </summary>
public class UIPanel_Shop_Discount : MonoBehaviour
{
	[HideInInspector]
	public CC_GameManager gamemanager;

	public UIItem_Discount_Base item_Hero;
	public UIItem_Discount_Base item_Weapon;
	public UIItem_Discount_Base item_Skin;
	public UIItem_Discount_Base item_RandomEgg;
	public GameObject tips_NoProduct;

	private List<UIItem_Discount_Base> items = new List<UIItem_Discount_Base>();
	private bool b_started;

	void Start()
	{
		b_started = true;
		Refresh();
	}

	void OnEnable()
	{
		if (b_started)
		{
			Refresh();
		}
	}

	public void Refresh()
	{
		if (!gamemanager)
		{
			gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		}
		for (int i = 0; i < items.Count; i++)
		{
			Destroy(items[i].gameObject);
		}
		items.Clear();

		if (ActiveEventSingleton.discountProductList != null)
		{
			for (int i = 0; i < ActiveEventSingleton.discountProductList.Count; i++)
			{
				ServeData_AntiDiscountProduct product = ActiveEventSingleton.discountProductList[i];
				UIItem_Discount_Base copy = ItemCopyOf(product.productType);
				// A product of a kind the shop has no card for is left out.
				if (copy == null)
				{
					continue;
				}
				UIItem_Discount_Base item = Instantiate(copy, copy.transform.parent, false);
				item.gameObject.SetActive(true);
				item.Initial(product, this);
				items.Add(item);
			}
		}
		tips_NoProduct.SetActive(items.Count == 0);
	}

	UIItem_Discount_Base ItemCopyOf(DropType type)
	{
		switch (type)
		{
			case DropType.HERO:
				return item_Hero;
			case DropType.WEAPON:
				return item_Weapon;
			case DropType.HERO_OUTLOOK:
				return item_Skin;
			case DropType.RandomEGG:
				return item_RandomEgg;
		}
		return null;
	}
}
