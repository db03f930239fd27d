using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "Buy this many coins for that many diamonds?" in the currency shop. Confirming spends the
/// diamonds (GameProductId.PurchaseCoin) with this tip as the listener; once paid, the coins are
/// added (UpdateBaseInfo_Currency) and the shop plays the coin count (ConfirmPurchasedCoin).
/// </summary>
public class UITips_ConfirmPurchaseCoin : CurrencyChangeBase
{
	public Text txt_GetNum;
	public Text txt_Cost;

	private CC_GameManager gamemanager;
	private UIPanel_CurrencyShop m_shop;
	private int m_getNum;
	private int m_cost;

	public void Initial(int getnum, int cost, UIPanel_CurrencyShop shop)
	{
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		m_shop = shop;
		m_getNum = getnum;
		m_cost = cost;
		txt_GetNum.text = getnum.ToString();
		txt_Cost.text = cost.ToString();
		txt_Cost.color = CurrencySingleton.ColorIfEnoughDiamond(cost);
	}

	[SkipRename]
	public void BttnClick_Confirm()
	{
		if (!CurrencySingleton.IfEnoughDiamond(m_cost))
		{
			TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "钻石不足"));
			return;
		}
		gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this, m_cost, m_getNum, GameProductId.PurchaseCoin.ToString(), PayChannel.Diamond);
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Success()
	{
		gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 0, m_getNum, "钻石兑换");
		m_shop.ConfirmPurchasedCoin(m_cost, m_getNum);
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Failed()
	{
		TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "钻石不足"));
		GetComponent<Popup>().Close();
	}
}
