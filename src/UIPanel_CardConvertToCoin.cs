using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown under a drawn card when the player holds more fragments than the hero, weapon or skin
/// can use: how many fragments are surplus and the coins they are worth.
/// </summary>
public class UIPanel_CardConvertToCoin : MonoBehaviour
{
	public Text txt_Coin;
	public Text txt_CardNum;

	public void Initial(int coin, int cardnum)
	{
		txt_Coin.text = coin.ToString();
		txt_CardNum.text = "x" + cardnum;
	}
}
