using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "Spend this many coins?" for a panel that pays in coins. Confirming sends the spend with this
/// tip as the listener; its answer goes on to the panel as OnDiamondCoinCostSuccess / Failed, and
/// the tip closes then, so it is still there when the answer comes. Cancelling tells the panel
/// through OnCloseNotEnoughCoinPanel.
/// </summary>
public class UITips_ConfirmCost : CurrencyChangeBase
{
	public Text txt_Cost;

	private CC_GameManager gamemanager;
	private CurrencyChangeBase m_panel;
	private int m_cost;
	private int m_num;
	private string m_productid;

	public void Initial_CostCoin(int cost, int num, string productid, CC_GameManager gamemanager, CurrencyChangeBase panel)
	{
		this.gamemanager = gamemanager;
		m_panel = panel;
		m_cost = cost;
		m_num = num;
		m_productid = productid;
		txt_Cost.text = cost.ToString();
	}

	[SkipRename]
	public void BttnClick_Confirm()
	{
		gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this, m_cost, m_num, m_productid, PayChannel.Coin);
	}

	[SkipRename]
	public void BttnClick_Cancel()
	{
		m_panel.OnCloseNotEnoughCoinPanel();
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Success()
	{
		m_panel.OnDiamondCoinCostSuccess();
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Failed()
	{
		m_panel.OnDiamondCoinCostFailed();
		GetComponent<Popup>().Close();
	}
}
