using UnityEngine.UI;

/// <summary>
/// One player's card on a battle summary: name, kills, deaths, assists, the distance reached (tug
/// only), hero and weapon icons.
/// </summary>
[System.Serializable]
public class UISummaryBase
{
	public Text txt_PlayerName;
	public Text txt_Kills;
	public Text txt_Deaths;
	public Text txt_Helps;
	public Text txt_MaxDistance;
	public Image img_HeroIcon;
	public Image[] imgs_WeaponIcon;
}
