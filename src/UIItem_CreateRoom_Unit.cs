using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// One seat of the room (UIMod_PlayerPosition): the player in it, the hero they picked and
/// whether they are ready. itemIndex is the seat's place among the seats. An empty seat offers
/// switchPosButton, which moves the local player there.
/// </summary>
public class UIItem_CreateRoom_Unit : MonoBehaviour
{
	public int itemIndex;

	public Text txt_PlayerName;
	public Image img_Avatar;
	public Image img_Hero;
	public Text txt_HeroLevel;
	public GameObject panel_Ready;
	public GameObject switchPosButton;

	[HideInInspector]
	public RoomBattlePlayerBase m_player = new RoomBattlePlayerBase();
	[HideInInspector]
	public bool b_IamTook;
	[HideInInspector]
	public bool b_IamReady;
	[HideInInspector]
	public bool b_IamFilledHero;

	private UIMod_PlayerPosition m_panel;

	public void Update_PlayerInfo(RoomBattlePlayerBase player, UIMod_PlayerPosition panel, CC_GameManager gamemanager)
	{
		m_player = player;
		m_panel = panel;
		b_IamTook = true;
		txt_PlayerName.text = player.playername;
		// An avatar id is a skin id (its hero in the hundreds), as the profile's avatar is.
		int listIndex = gamemanager.CharacterIndex_To_ListIndex(player.avatarindex / 100);
		int outlookIndex = gamemanager.OutlookIndex_To_ListIndex(player.avatarindex / 100, player.avatarindex);
		if (listIndex != -1 && outlookIndex != -1)
		{
			img_Avatar.sprite = gamemanager.characters[listIndex]._characterOutlook[outlookIndex].Avatar;
		}
		switchPosButton.SetActive(false);
	}

	public void Update_HeroInfo(int heroid, int herolevel, CC_GameManager gamemanager)
	{
		int listIndex = gamemanager.CharacterIndex_To_ListIndex(heroid);
		if (listIndex == -1)
		{
			return;
		}
		b_IamFilledHero = true;
		img_Hero.gameObject.SetActive(true);
		img_Hero.sprite = gamemanager.characters[listIndex]._characterBase.Icon;
		// Hero levels count from 0.
		txt_HeroLevel.text = (herolevel + 1).ToString();
	}

	public void Update_PlayerReady()
	{
		b_IamReady = true;
		panel_Ready.SetActive(true);
	}

	/// <summary>
	/// Empties the seat. m_player stays an object (with no name), since the seat list is read by
	/// name.
	/// </summary>
	public void Reset()
	{
		m_player = new RoomBattlePlayerBase();
		b_IamTook = false;
		b_IamReady = false;
		b_IamFilledHero = false;
		txt_PlayerName.text = string.Empty;
		txt_HeroLevel.text = string.Empty;
		img_Hero.gameObject.SetActive(false);
		panel_Ready.SetActive(false);
		switchPosButton.SetActive(true);
	}

	/// <summary>
	/// The seat's own button: on the local player's seat it opens the hero and weapon picker.
	/// </summary>
	[SkipRename]
	public void BttnClick_SelectHero()
	{
		if (m_panel)
		{
			m_panel.SelectHeroAndWeapon(itemIndex);
		}
	}
}
