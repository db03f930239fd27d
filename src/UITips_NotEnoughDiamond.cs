using UnityEngine;
using Beebyte.Obfuscator;

/// <summary>
/// "Not enough diamonds" for a shop that pays in diamonds; it offers the diamond shop (the panel's
/// OnOpenShop).
/// </summary>
public class UITips_NotEnoughDiamond : MonoBehaviour
{
	private CurrencyChangeBase m_panel;

	public void Initial(CurrencyChangeBase panel)
	{
		m_panel = panel;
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
		GetComponent<Popup>().Close();
	}
}
