/*
 * Shows the outcome of a purchase by toggling the complete or failed panel and, on success, the
 * amount received. Closing after a success either has a currency panel animate the diamond gain or
 * spawns a reward animation under the popup's parent. Closing after a failure does nothing in this
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIMsg_Purchase : MonoBehaviour {

	public GameObject panel_complete;
	public GameObject panel_failed;
	public GameObject anim;
	public GameObject panel_PurchasePromotion;
	public Text txt_Get;
	bool success;
	UIPanel_CurrencySt m_panelcurrencyst;
	int m_num;
	public void Initial(bool complete, int num, UIPanel_CurrencySt panelcurrencyst=null)
	{
		m_panelcurrencyst = panelcurrencyst;
		m_num=  num;

		success = complete;
		panel_complete.SetActive(complete);
		panel_failed.SetActive(!complete);
		if(complete)
			txt_Get.text = num.ToString();

	}

	[SkipRename] public void BttnClick_Close()
	{
		if(success)
		{
			if(m_panelcurrencyst!=null)
			{
				CurrencySingleton.tempAnimDiamond = m_num; // anim in currencyst
				// The second argument is the diamond total less m_num: with 500 diamonds and m_num
				// 100 it passes 400.
				m_panelcurrencyst.CheckOnStart(null,(int)CurrencySingleton.antyScurrency.diamond - m_num);
			}
			else
			{
				GameObject temp = Instantiate(anim,transform.parent) as GameObject;
				UITweenAnimGroupControl _anim = temp.GetComponent<UITweenAnimGroupControl>();
				_anim.Initial(transform.parent.GetComponent<RectTransform>(),false);
			}
		}
	}
}
