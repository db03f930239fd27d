using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "Not enough coins" for a panel that pays in coins: shows the price and the coins missing, and
/// offers the shop (the panel's OnOpenShop). Closing tells the panel through
/// OnCloseNotEnoughCoinPanel.
/// </summary>
public class UITips_NotEnoughCoin : MonoBehaviour
{
	public Text txt_Cost;
	public Text txt_Lack;

	private CurrencyChangeBase m_panel;

	/// <summary>
	/// productid and num name what was to be bought (as in the confirm tip); the tip shows only the
	/// price.
	/// </summary>
	public void initials(int cost, string productid, int num, CurrencyChangeBase panel)
	{
		m_panel = panel;
		txt_Cost.text = cost.ToString();
		txt_Lack.text = (cost - (int)CurrencySingleton.antyScurrency.coin).ToString();
	}

	[SkipRename]
	public void BttnClick_OpenShop()
	{
		GetComponent<Popup>().Close();
		m_panel.OnOpenShop();
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		m_panel.OnCloseNotEnoughCoinPanel();
		GetComponent<Popup>().Close();
	}
}
