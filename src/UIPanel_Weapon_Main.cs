/*
 * Drives the weapon screen by wiring an attribute panel and a weapon list to the game manager and
 * switching between the basic and intro info tabs. Initialisation runs once, guarded by a flag.
 * Afterwards, selections send a weapon id to the attribute panel, and refreshes send it to both
 * the attribute panel and the list.
 */
using UnityEngine;
using UnityEngine.UI;
using MAD.EventDelegator;
using Beebyte.Obfuscator;

public class UIPanel_Weapon_Main : MonoBehaviour {

	[SerializeField][Header("------------------ 英雄底下信息栏---------------")]
	public GameObject panel_Base;
	public GameObject panel_Intro;
	public GameObject button_Base;
	public GameObject button_Intro;

	public Popup m_pop;

	public UIPanel_Weapon_AllWeaponList wp_list;
	public UIPanel_Weapon_BaseAttribute wp_baseAttribute;
	CC_GameManager gamemanager;

	private bool initial;
	// Use this for initialization
	void Start () {
		// Opens on weapon id 11001; if Initial was already called from elsewhere, this call
		// returns early.
		Initial(11001);
	}
	
	public void Initial(int weaponid)
	{
		if(initial)
			return;
		
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		wp_baseAttribute.Initial(gamemanager,this);
		wp_list.InitialList(gamemanager,this,weaponid);
		BttnClick_OpenPanelBasic();
		initial = true;
	}

	public void ForceRefresh(int weaponIndex)
	{
		// weaponIndex is a position in gamemanager.weapons and is turned into that entry's weapon
		// id.
		int weaponid = gamemanager.weapons[weaponIndex]._weaponIndex;
		
		wp_baseAttribute.RefreshAttributes(weaponid);
		wp_list.RefreshList(weaponid);
	}

	public void SelectedAWeapon(int id)
	{
		wp_baseAttribute.RefreshAttributes(id);
	}

	#region BASE
	private void ResetPanels()
	{
		panel_Base.SetActive(false);
		// panel_Intro is optional and is checked before each use.
		if(panel_Intro)
			panel_Intro.SetActive(false);

		button_Base.transform.localScale = Vector3.one*1f;
		button_Intro.transform.localScale = Vector3.one*1f;
	}
	[SkipRename] public void BttnClick_OpenPanelBasic()
	{
		ResetPanels();
		panel_Base.SetActive(true);
		button_Base.transform.localScale = Vector3.one;
		if(panel_Intro)
			panel_Intro.SetActive(false);
	}
	
	[SkipRename] public void BttnClick_OpenPanelIntro()
	{
		ResetPanels();
		if(panel_Intro)
			panel_Intro.SetActive(true);
		button_Intro.transform.localScale = Vector3.one;
	}

	[SkipRename] public void BttnClick_RefreshTips()
	{
		MenuTips.RefreshGuides();
		MenuTips.RefreshTips();
		MenuTips.RefreshFlyingAnim();
	}
	#endregion
}
