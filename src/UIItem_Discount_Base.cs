using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card of the discount shop. Each product kind has its own subclass, which fills the name,
/// icon, amount and card status and then calls this Initial for the price, the discount, the
/// bought mark and the time left.
/// </summary>
public class UIItem_Discount_Base : MonoBehaviour
{
	public Text txt_Name;
	public Text txt_Num;
	public Image img_Icon;
	public Slider slider_Status;
	public Text txt_Status;

	public Text txt_Cost;
	public Text txt_PersentOff;
	public Text txt_TimeLeft;
	public GameObject panel_Purchased;

	protected ServeData_AntiDiscountProduct m_product;

	public virtual void Initial(ServeData_AntiDiscountProduct product, UIPanel_Shop_Discount panelmain)
	{
		m_product = product;
		txt_Cost.text = product.cost.ToString();
		txt_Cost.color = product.costType == DropType.DIAMOND ? CurrencySingleton.ColorIfEnoughDiamond(product.cost) : CurrencySingleton.ColorIfEnoughCoin(product.cost);
		txt_PersentOff.text = product.persentOff + "%";
		panel_Purchased.SetActive(product.b_purchased);
	}

	void Update()
	{
		if (m_product != null)
		{
			// endtimestamp is in seconds, as the server time stamp is.
			int seconds = (int)((long)m_product.endtimestamp - GameTimeSingleton.GetTimeStamp());
			txt_TimeLeft.text = seconds > 0 ? PublicFunctions.Convert_Second_To_String(seconds, true) : string.Empty;
		}
	}
}
