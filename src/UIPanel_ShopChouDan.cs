using UnityEngine;

/// <summary>
/// The slot-machine shop page that holds the machines (UIPanel_Shop_ChouDan_1) and their draw
/// buttons. A machine calls ShowButtons once its draw is scored, so the buttons come back.
/// </summary>
public class UIPanel_ShopChouDan : MonoBehaviour
{
	public GameObject panel_Buttons;

	public void ShowButtons()
	{
		panel_Buttons.SetActive(true);
	}
}
