using UnityEngine;

/// <summary>
/// The slot-machine shop page that holds the machines (UIPanel_Shop_ChouDan_1) and their draw
/// buttons. A button starts its machine's draw, from the common pool or the diamond pool, and hides
/// the buttons while the machine spins; the machine calls ShowButtons once its draw is scored.
/// </summary>
public class UIPanel_ShopChouDan : MonoBehaviour
{
	public GameObject panel_Buttons;

	public UIPanel_Shop_ChouDan_1 machine_1;

	public UIPanel_Shop_ChouDan_1 machine_6;

	public void ShowButtons()
	{
		panel_Buttons.SetActive(true);
	}

	public void BttnClick_DropOne()
	{
		Drop(machine_1, false);
	}

	public void BttnClick_DropOne_Diamond()
	{
		Drop(machine_1, true);
	}

	public void BttnClick_DropSix()
	{
		Drop(machine_6, false);
	}

	public void BttnClick_DropSix_Diamond()
	{
		Drop(machine_6, true);
	}

	void Drop(UIPanel_Shop_ChouDan_1 machine, bool costdiamond)
	{
		machine.StartToDrop((CC_GameManager)FindObjectOfType(typeof(CC_GameManager)), costdiamond);
		// A machine that starts no draw (no network) leaves the buttons up.
		if (machine._gameState == UIPanel_Shop_ChouDan_1.GameStateEnum.InsertCoin)
		{
			panel_Buttons.SetActive(false);
		}
	}
}
