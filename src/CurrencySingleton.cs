using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's currencies and shop state, held in anti-cheat copies. GetDataToServe_* fill them
/// from the plain records of a save, SetDataToServe_* give the plain records back, and
/// RefreshServeDataFromUserDto_* take what the server sent.
/// </summary>
public class CurrencySingleton
{
	public static ServeData_AntiCurrency antyScurrency = new ServeData_AntiCurrency();
	public static ServeData_AntiRandomProduct antiRandomProducts = new ServeData_AntiRandomProduct();
	public static ServeData_AntiRandomSkinProduct antiRandomSkinProducts = new ServeData_AntiRandomSkinProduct();
	public static ServeData_AntiDiamondPromotion AntiDiamondPromotion = new ServeData_AntiDiamondPromotion();

	public static ServeData_ValidatedProduct validatedProduct;
	public static ServeData_ValidateProduct validateProduct;
	public static PurchasePendingData purchasePendingData;

	/// <summary>
	/// Coins paid for one surplus card when it is recycled.
	/// </summary>
	public static RecycleSystem recycleSystem = new RecycleSystem();

	public const int DiamondCostForceWorldChat = 10;

	/// <summary>
	/// Stars of the battle being summed up.
	/// </summary>
	public static int tempStar;
	/// <summary>
	/// Experience gained since the header last showed it; kept across sessions by SetTempExp.
	/// </summary>
	public static int tempExp = PlayerPrefs.GetInt("tempExp", 0);
	public static int tempCoin;
	public static int tempAnimCoin;
	public static int tempAnimDiamond;
	public static bool b_InPurchasing;

	/// <summary>
	/// A new player's empty currencies and shops.
	/// </summary>
	public static void Initial()
	{
		antyScurrency = new ServeData_AntiCurrency();
		antiRandomProducts = new ServeData_AntiRandomProduct();
		antiRandomProducts.randomProduct = new List<RandomProducts>();
		antiRandomSkinProducts = new ServeData_AntiRandomSkinProduct();
		antiRandomSkinProducts.randomProduct = new List<AntiRandomSkinProduct>();
		AntiDiamondPromotion = new ServeData_AntiDiamondPromotion();
	}

	public static void SetTempExp()
	{
		PlayerPrefs.SetInt("tempExp", tempExp);
	}

	public static bool IfEnoughCoin(int cost)
	{
		return (int)antyScurrency.coin >= cost;
	}

	public static bool IfEnoughDiamond(int cost)
	{
		return (int)antyScurrency.diamond >= cost;
	}

	/// <summary>
	/// White when the player can pay, red when not.
	/// </summary>
	public static Color ColorIfEnoughCoin(int cost)
	{
		return IfEnoughCoin(cost) ? Color.white : Color.red;
	}

	public static Color ColorIfEnoughDiamond(int cost)
	{
		return IfEnoughDiamond(cost) ? Color.white : Color.red;
	}

	/// <summary>
	/// Takes coin, diamond and the new-year charge flag from the base info the server last sent
	/// (PlayerSingleton.originalPlayerBaseInfo); a missing value counts as 0.
	/// </summary>
	public static void RefreshServeDataFromUserDto_Currency()
	{
		antyScurrency = new ServeData_AntiCurrency()
		{
			coin = PlayerSingleton.originalPlayerBaseInfo.coin ?? 0,
			diamond = PlayerSingleton.originalPlayerBaseInfo.diamond ?? 0,
			nychrgd = PlayerSingleton.originalPlayerBaseInfo.nychrd ?? 0,
		};
	}

	/// <summary>
	/// Each shop record carries one shop as JSON in content: shoptype 1 is the random card shop
	/// (a ServeData_RandomProduct), shoptype 2 the random skin shop (a ServeData_RandomSkinProduct).
	/// </summary>
	public static void RefreshServeDataFromUserDto_Shop(List<UserShopDto> shoplist)
	{
		for (int i = 0; i < shoplist.Count; i++)
		{
			if (shoplist[i].shoptype == 1)
			{
				GetDataToServe_RandomProduct(JsonUtility.FromJson<ServeData_RandomProduct>(shoplist[i].content));
			}
			else if (shoplist[i].shoptype == 2)
			{
				GetDataToServe_RandomSkinProduct(JsonUtility.FromJson<ServeData_RandomSkinProduct>(shoplist[i].content));
			}
		}
	}

	public static void GetDataToServe_Currency(ServeData_Currency content)
	{
		antyScurrency = new ServeData_AntiCurrency()
		{
			coin = content.coin,
			diamond = content.diamond,
			nychrgd = content.nychrgd,
		};
	}

	public static ServeData_Currency SetDataToServe_Currency()
	{
		return new ServeData_Currency()
		{
			coin = antyScurrency.coin,
			diamond = antyScurrency.diamond,
			nychrgd = antyScurrency.nychrgd,
		};
	}

	public static void GetDataToServe_RandomProduct(ServeData_RandomProduct content)
	{
		antiRandomProducts = new ServeData_AntiRandomProduct()
		{
			randomProduct = content.randomProduct ?? new List<RandomProducts>(),
			rfhnum = content.rfhnum,
			RandomShopRefreshTimeValue = content.RandomShopRefreshTimeValue,
		};
	}

	public static ServeData_RandomProduct SetDataToServe_RandomProduct()
	{
		return new ServeData_RandomProduct()
		{
			randomProduct = antiRandomProducts.randomProduct,
			rfhnum = antiRandomProducts.rfhnum,
			RandomShopRefreshTimeValue = antiRandomProducts.RandomShopRefreshTimeValue,
		};
	}

	public static void GetDataToServe_RandomSkinProduct(ServeData_RandomSkinProduct content)
	{
		antiRandomSkinProducts = new ServeData_AntiRandomSkinProduct();
		antiRandomSkinProducts.randomProduct = new List<AntiRandomSkinProduct>();
		if (content.randomProduct != null)
		{
			for (int i = 0; i < content.randomProduct.Count; i++)
			{
				antiRandomSkinProducts.randomProduct.Add(new AntiRandomSkinProduct()
				{
					productID = content.randomProduct[i].productID,
					b_purchased = content.randomProduct[i].b_purchased,
				});
			}
		}
		antiRandomSkinProducts.rfhnum = content.rfhnum;
		antiRandomSkinProducts.tm = content.tm;
	}

	public static ServeData_RandomSkinProduct SetDataToServe_RandomSkinProduct()
	{
		ServeData_RandomSkinProduct ret = new ServeData_RandomSkinProduct();
		ret.randomProduct = new List<RandomSkinProduct>();
		for (int i = 0; i < antiRandomSkinProducts.randomProduct.Count; i++)
		{
			ret.randomProduct.Add(new RandomSkinProduct()
			{
				productID = antiRandomSkinProducts.randomProduct[i].productID,
				b_purchased = antiRandomSkinProducts.randomProduct[i].b_purchased,
			});
		}
		ret.rfhnum = antiRandomSkinProducts.rfhnum;
		ret.tm = antiRandomSkinProducts.tm;
		return ret;
	}

	public static void GetDataToServe_DiamondPromotion(ServeData_DiamondPromotion content)
	{
		AntiDiamondPromotion = new ServeData_AntiDiamondPromotion()
		{
			id = content.id,
			hi = content.hi,
			wi = content.wi,
			oi = content.oi,
			tm = content.tm,
			b_purchased = content.b_purchased,
		};
	}

	public static ServeData_DiamondPromotion SetDataToServe_DiamondPromotion()
	{
		return new ServeData_DiamondPromotion()
		{
			id = AntiDiamondPromotion.id,
			hi = AntiDiamondPromotion.hi,
			wi = AntiDiamondPromotion.wi,
			oi = AntiDiamondPromotion.oi,
			tm = AntiDiamondPromotion.tm,
			b_purchased = AntiDiamondPromotion.b_purchased,
		};
	}

	public static void GetDataToServe_ValidatedProduct(ServeData_ValidatedProduct content)
	{
		validatedProduct = content;
	}

	public static void GetDataToServe_ValidateProduct(ServeData_ValidateProduct content)
	{
		validateProduct = content;
	}

	public static void GetPurchasePendingData(PurchasePendingData content)
	{
		purchasePendingData = content;
	}

	public class RecycleSystem
	{
		public int equalsCoin_HeroCard = 20;
		public int equalsCoin_HeroOutlookCard = 50;
		public int equasCoin_WeaponCard = 10;
	}
}
