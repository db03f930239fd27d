/*
 * Drives the hero-selection step of a panel flow: it builds one list item per character that has a
 * prefab, tracks which hero is current, and shows that hero's icon, level color, skin name, rent
 * state and a spinning 3D model. Inz runs once from Initial and creates the items. Creating the
 * current hero's item calls BttnClick_SelectHero, which writes the choice into PUNSingleton and
 * calls ShowHeroModel, which in turn rebuilds the skin items through RefreshHeroOutlook. Skin IDs
 * encode their hero as ID / 100, so hero 3's first skin is 301. BttnClick_NextToSelectWeapon
 * checks rent and coins, fills PUNSingleton.takingHeroAttribute and hands off to the weapon panel.
 */
using System;
using System.Collections.Generic;
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_GO_SelectHero : MonoBehaviour
{
	/// <summary>
	/// Owning panel, stored by Initial on every call and used for all gamemanager lookups and for
	/// moving on to the weapon panel. It must be set before Inz runs.
	/// </summary>
	private UIPanel_GO panelmain;

	public UIPanel_SelectedHeroAttribute panel_SelectedHeroAttribute;
	public Transform tips_SelectingHero;
	public UIPanel_HeroSpin Model_HeroSpin;
	public UIScrollItem_SelectWeapon heroitemcopy;
	/// <summary>
	/// Transform of the hero item last selected. Update moves tips_SelectingHero onto it every
	/// frame, and it stays null until a selection happens.
	/// </summary>
	private Transform crrtHeroItem;
	/// <summary>
	/// Character index, not list index, of the hero whose details are shown. It is converted to
	/// list and array indices through gamemanager before each data lookup.
	/// </summary>
	private int crrtHeroID;
	/// <summary>
	/// Skin ID last shown or picked, in the heroID * 100 + n form. BttnClick_PurchaseOutlook passes
	/// it to the confirm popup, so a purchase refers to the skin most recently previewed.
	/// </summary>
	private int tmpCrrtSkinid;

	/// <summary>
	/// Optional. When set, its child particle systems are collected once in Inz, stopped on hero
	/// selection and replayed on each skin switch.
	/// </summary>
	[SerializeField, Header("------------------ 英雄换服装特效---------------")]
	public GameObject VFX_ChangeSkin;
	private ParticleSystem[] ChangeSkinParticles;

	public Image heroFullbodyIcon;
	public Image heroColor;

	public GameObject ButtonNext, TipsSelectHero, buttonPurchaseSkin;
	public Text txt_SkinCost;

	public GameObject panel_ConfirmPurchaseSkin;
	public Text txt_CrrtSkinName;

	public GameObject g_Next, g_Rent;

	public Text txt_RentCost;

	public GameObject panel_GuideRentable;

	/// <summary>
	/// Stores the panel on every call but builds the item list only the first time, so reopening
	/// the panel does not duplicate items. Later calls leave the existing selection and items as
	/// they are.
	/// </summary>
	public void Initial(UIPanel_GO panel)
	{
		panelmain = panel;
		if (!initialized)
		{
			initialized = true;
			Inz();
		}
	}


	private bool initialized = false; //初始化一次
	private Vector2 contentSize;
	/// <summary>
	/// Runs every frame so the selection marker follows the chosen item even while its scroll view
	/// moves.
	/// </summary>
	void Update()
	{
		if (crrtHeroItem)
		{
			tips_SelectingHero.position = crrtHeroItem.position;
		}
	}

	/// <summary>
	/// One entry per created hero item, in creation order. BttnClick_SelectHero walks it to raise
	/// the chosen item's upgrade marker.
	/// </summary>
	private List<UIScrollItem_SelectWeapon> heroitemlist;

	private void Inz()
	{

		// Opens the rent guide popup only while achievement 1's current progress is zero.
		if ((int)AchievementSingleton.achievement.achievements[1].progress.crrt == 0)
		{
			UIMethods.OpenPopUp_Tips(panel_GuideRentable,null);
		}

		// Must exist before the item loop, because creating the current hero's item calls
		// BttnClick_SelectHero, which iterates this list. At that moment it holds only the items
		// made so far.
		heroitemlist = new List<UIScrollItem_SelectWeapon>();
		crrtHeroID = (int) PUNSingleton.ObtakingHero;

		TipsSelectHero.SetActive(false);
		g_Next.SetActive(true);
		g_Rent.SetActive(false);
		ButtonNext.SetActive(true);

		if (VFX_ChangeSkin)
		{
			ChangeSkinParticles = VFX_ChangeSkin.GetComponentsInChildren<ParticleSystem>();
		}
		// Stays -1 when there is no claim info or its freeId is 0, so no item matches it.
		// Otherwise it is a list index into characters, the same kind of index as the loop
		// variable i it is later compared with.
		int tmpFreeAvatarIndex = -1;
		if (PlayerGameDataSingleton.antiUserClaimInfo != null && PlayerGameDataSingleton.antiUserClaimInfo.freeId != 0) {
			tmpFreeAvatarIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex((int)PlayerGameDataSingleton.antiUserClaimInfo.freeId);
		}

		// Characters without a prefab get no item.
		for (int i = 0; i < panelmain.gamemanager.characters.Count; i++)
		{
			if (panelmain.gamemanager.characters[i]._characterBase.prefab != null)
				InitialHeroItems(tmpFreeAvatarIndex,i);
		}

		// Both lookups return -1 for an unknown hero; only the list index is checked here.
		int tmpCrrtListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
		int tmpCrrtArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
		if (tmpCrrtListIndex != -1)
		{
			heroFullbodyIcon.sprite = panelmain.gamemanager.characters[tmpCrrtListIndex]._characterBase.FullBodyIcon;
			if (heroColor)
			{
				heroColor.color =
					GamePlaySingleton.color_level[
						(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].clvl];
			}

			tmpCrrtSkinid = (int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx;
			int tmpCrrtSkinListIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(crrtHeroID, tmpCrrtSkinid);
			if (tmpCrrtSkinListIndex != -1)
			{
				txt_CrrtSkinName.text = StrUtil.GetText(FileType.HeroIntro,
					panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[tmpCrrtSkinListIndex].FormalName);
			}
			else
			{
				// The stored skin is not one of this hero's skins, so it is reset to the hero's
				// first skin ID (hero 3 becomes 301) and looked up again so a name can be shown.
				PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx = (crrtHeroID*100+1);
				tmpCrrtSkinid = crrtHeroID * 100 + 1;
				tmpCrrtSkinListIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(crrtHeroID,tmpCrrtSkinid);
				txt_CrrtSkinName.text = StrUtil.GetText(FileType.HeroIntro,
					panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[tmpCrrtSkinListIndex].FormalName);
			}

			buttonPurchaseSkin.SetActive(false);

			ShowHeroModel(crrtHeroID);
		}
	}

	/// <summary>
	/// Clones the template item heroitemcopy for characters[i] under the same parent. i is a list
	/// index into characters, while the player's hero record is found separately through
	/// CharacterIndex_To_ArrayListIndex.
	/// </summary>
	private void InitialHeroItems(int freeheroindex, int i)
	{
		//物品item
		GameObject weaponitem = (GameObject)Instantiate(heroitemcopy.gameObject, heroitemcopy.transform.position, Quaternion.identity);
		weaponitem.SetActive(true);
		weaponitem.transform.SetParent(heroitemcopy.transform.parent);
		weaponitem.transform.localScale = Vector3.one;
		weaponitem.transform.name = "item_" + panelmain.gamemanager.characters[i]._characterIndex.ToString();

		UIScrollItem_SelectWeapon uiscrollitem_Selecthero = weaponitem.GetComponent<UIScrollItem_SelectWeapon>();
		uiscrollitem_Selecthero.ID = panelmain.gamemanager.characters[i]._characterIndex;
		
		
		uiscrollitem_Selecthero.img_Icon.sprite = panelmain.gamemanager.characters[i]._characterBase.FullBodyIcon;
		uiscrollitem_Selecthero.select.GetComponent<Image>().sprite = panelmain.gamemanager.characters[i]._characterBase.FullBodyIcon;
		int tmpListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(panelmain.gamemanager.characters[i]._characterIndex);
		// The rent label's parent shows only while the hero's unlckd flag is false. Its text
		// depends on _characterRentable.
		uiscrollitem_Selecthero.txt_Rentable.transform.parent.gameObject.SetActive(!PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].unlckd);
		uiscrollitem_Selecthero.txt_Rentable.text = panelmain.gamemanager.characters[i]._characterRentable
			? "可租借"
			: "不可租借";
		// The lock overlay shows for a hero that is not unlckd or lacks a prefab, except the
		// free-claim hero. Example: freeheroindex 2, i 2, hero not unlckd, so the overlay stays
		// hidden.
		uiscrollitem_Selecthero.locked.SetActive(((!PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].unlckd ||
		                                          panelmain.gamemanager.characters[i]._characterBase.prefab == null))
		                                          && !(freeheroindex == i));

		
		// Needs a child named IconColor on the item. color_level is indexed by the stored clvl.
		if (GamePlaySingleton.color_level != null)
			uiscrollitem_Selecthero.transform.Find("IconColor").GetComponent<Image>().color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].clvl];
		if (uiscrollitem_Selecthero.txt_Level)
		{
			// The level is shown one-based, so clvl 0 displays "1". Heroes that are not unlckd get
			// an empty label.
			uiscrollitem_Selecthero.txt_Level.text = PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].unlckd
					? ((int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].clvl + 1).ToString()
					: String.Empty;
		}

		// The Free badge appears only for the free-claim hero while it is still not unlckd.
		uiscrollitem_Selecthero.transform.Find("Free").gameObject.SetActive(PlayerGameDataSingleton.antiUserClaimInfo != null && !PlayerGameDataSingleton.antiplayergamedata_hero[tmpListIndex].unlckd && freeheroindex == i);
		
		if(uiscrollitem_Selecthero.block)	uiscrollitem_Selecthero.block.SetActive(MenuTips.ShowHeroTip(uiscrollitem_Selecthero.ID, panelmain.gamemanager));

		//指定crrtHeroID为选中状态
		uiscrollitem_Selecthero.upgrade.transform.localPosition = new Vector3(0, -51, 0);
		// Every item starts with its upgrade marker at y -51; the current hero's is raised to -21
		// and selected here. This item joins heroitemlist only after BttnClick_SelectHero returns,
		// so that method's loop cannot reach it, which is why the position is set directly.
		if (uiscrollitem_Selecthero.ID == crrtHeroID)
		{
			uiscrollitem_Selecthero.m_toggle.isOn = true;
			uiscrollitem_Selecthero.upgrade.transform.localPosition = new Vector3(0, -21, 0);

			BttnClick_SelectHero(uiscrollitem_Selecthero);
		}
		heroitemlist.Add(uiscrollitem_Selecthero);
	}

	/// <summary>
	/// Final check before leaving this step, keyed on PUNSingleton.ObtakingHero. It returns early
	/// with a tip when the hero is neither unlckd nor rentable, or when coins are below the rent
	/// cost. Otherwise it copies the stored skin and the level stats into PUNSingleton and opens
	/// the weapon panel.
	/// </summary>
	[SkipRename]
	public void BttnClick_NextToSelectWeapon()
	{
		int tmpCrrtListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex((int) PUNSingleton.ObtakingHero);
		int tmpCrrtArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex((int) PUNSingleton.ObtakingHero);
		if (!PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].unlckd &&
			!panelmain.gamemanager.characters[tmpCrrtListIndex]._characterRentable)
		{
			TipsCenterManager.instance.ShowTips("抱歉，该英雄不可租借");
			return;
		}
		if (!PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].unlckd &&
			(PlayerGameDataSingleton.antiUserClaimInfo == null || (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId!=crrtHeroID))
		{
			// Rent cost is charged only when the hero is locked and is not the free-claim hero.
			// Otherwise no rent is charged.
			PUNSingleton.sumRentCost_Hero =
				panelmain.gamemanager.characters[tmpCrrtListIndex]._characterRentCost;
		}
		else
		{
			PUNSingleton.sumRentCost_Hero = 0;
		}
		// Example: cost 500 and coin 300 turn the label red, show the tip and change nothing else.
		if ((int)CurrencySingleton.antyScurrency.coin < PUNSingleton.sumRentCost_Hero)
		{
			txt_RentCost.color = Color.red;
			TipsCenterManager.instance.ShowTips("金币不足");
			return;
		}

		PUNSingleton.ObtakingHeroOutlookId =
			PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx;
		// A new attribute object is made each time, so earlier picks don't carry over. Stats come
		// from _characterLevel indexed by the stored clvl.
		PUNSingleton.takingHeroAttribute = new TakingHeroAttribute();
		int tmpCrrtLevel = (int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].clvl;
		PUNSingleton.takingHeroAttribute.ObHeroLevel = tmpCrrtLevel;
		PUNSingleton.takingHeroAttribute.ObHP = panelmain.gamemanager.characters[tmpCrrtListIndex]._characterLevel[tmpCrrtLevel].HP;
		// The level table holds move speed scaled by ten, so 55 becomes 5.5f.
		PUNSingleton.takingHeroAttribute.ObMoveSpeed =
			((float) panelmain.gamemanager.characters[tmpCrrtListIndex]._characterLevel[tmpCrrtLevel].MoveSpeed) /
			10.0f;
		PUNSingleton.takingHeroAttribute.ObSkillBasePoint =
			panelmain.gamemanager.characters[tmpCrrtListIndex]._characterLevel[tmpCrrtLevel].SkillBasePoint;

		panelmain.ShowWeaponPanel();
	}

	/// <summary>
	/// Steps PUNSingleton.ObtakingHero to the next character index gamemanager knows, skipping
	/// gaps. Example: indices 1, 2, 5 and current 2, so it tries 3 and 4 (both -1) and stops at 5.
	/// From 5 it tries 6, passes the last index and stops, and since 6 is unknown the hero stays 5.
	/// The icon, color and model are then refreshed; crrtHeroID is not changed.
	/// </summary>
	[SkipRename]
	public void BttnClick_NextHero()
	{
		int heroid = (int) PUNSingleton.ObtakingHero;

		do
		{
			heroid++;

		} while (panelmain.gamemanager.CharacterIndex_To_ListIndex(heroid) == -1
					&& heroid <= panelmain.gamemanager.characters[panelmain.gamemanager.characters.Count - 1]._characterIndex);

		if (panelmain.gamemanager.CharacterIndex_To_ListIndex(heroid) != -1)
		{
			PUNSingleton.ObtakingHero = heroid;
		}

		heroFullbodyIcon.sprite = panelmain.gamemanager.characters[panelmain.gamemanager.CharacterIndex_To_ListIndex((int) PUNSingleton.ObtakingHero)]._characterBase.FullBodyIcon;
		if (heroColor)
		{
			int tmpArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex((int) PUNSingleton.ObtakingHero);
			heroColor.color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].clvl];
		}

		ShowHeroModel((int) PUNSingleton.ObtakingHero);
	}

	/// <summary>
	/// Mirror of BttnClick_NextHero, stepping down and bounded by the first character's index. With
	/// nothing below, the current hero is kept.
	/// </summary>
	[SkipRename]
	public void BttnClick_PreviousHero()
	{
		int heroid = (int) PUNSingleton.ObtakingHero;
		do
		{
			heroid--;
		} while (panelmain.gamemanager.CharacterIndex_To_ListIndex(heroid) == -1
					&& heroid >= panelmain.gamemanager.characters[0]._characterIndex);

        if (panelmain.gamemanager.CharacterIndex_To_ListIndex(heroid)!=-1)
        {
            PUNSingleton.ObtakingHero = heroid;
        }

		heroFullbodyIcon.sprite = panelmain.gamemanager.characters[panelmain.gamemanager.CharacterIndex_To_ListIndex((int) PUNSingleton.ObtakingHero)]._characterBase.FullBodyIcon;
		if (heroColor)
		{
			int tmpArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex((int) PUNSingleton.ObtakingHero);
			heroColor.color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].clvl];
		}

		ShowHeroModel((int) PUNSingleton.ObtakingHero);
	}


	/// <summary>
	/// Does nothing without a spin view. The model under Model_HeroSpin.target carries a
	/// UIScrollItem_SelectWeapon whose ID marks which hero it shows, and that ID decides between
	/// reuse and rebuild.
	/// </summary>
	public void ShowHeroModel(int showheroid)
	{
		if (Model_HeroSpin == null)
		{
			return;
		}
		panel_SelectedHeroAttribute.gameObject.SetActive(true);
		panel_SelectedHeroAttribute.Show(panelmain.gamemanager, showheroid);

		Model_HeroSpin.InitialRot(true);
		if (Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>())
		{
			UIScrollItem_SelectWeapon item = Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>();
			// Same hero already shown: keep the model and only refresh the lock overlays on its
			// skin items (those whose ID / 100 equals the hero), then stop. An overlay shows when
			// the skin's lkd is 0.
			if (item.ID == showheroid)
			{
				if (outlookitemlist != null)
				{
					for (int i = 0; i < outlookitemlist.Count; i++)
					{
						if (outlookitemlist[i].ID / 100 == showheroid)
						{
							int tmpOutlookArrayItemIndex = panelmain.gamemanager.OutlookIndex_To_ArrayListIndex(outlookitemlist[i].ID);
							if (tmpOutlookArrayItemIndex != -1)
							{
								outlookitemlist[i].locked.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[tmpOutlookArrayItemIndex].lkd == 0);
							}
						}
					}
				}
				return;
			}

			// A different hero's model is removed before the new one is created.
			DestroyObject(item.gameObject);
		}

		// No model is created when the hero has no prefab, and the old one is already gone.
		if (panelmain.gamemanager.characters[panelmain.gamemanager.CharacterIndex_To_ListIndex(showheroid)]._characterBase.prefab != null)
		{
			GameObject hero = (GameObject) Instantiate(panelmain.gamemanager.characters[panelmain.gamemanager.CharacterIndex_To_ListIndex(showheroid)]._characterBase.prefab, Model_HeroSpin.target.position, Model_HeroSpin.target.rotation);
			hero.transform.parent = Model_HeroSpin.target;
			hero.transform.localScale=Vector3.one;
			hero.transform.localPosition=Vector3.one;

			Model_HeroSpin.crrtHeroModel = hero.transform;

			int tmpArrayLIstIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(showheroid);
			int skinid = (int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayLIstIndex].cOlkIdx;

			if (Outlook_Manager.instance)
			{
				Outlook_Manager.instance.Change(showheroid, skinid, hero.transform, formattedPath: "MESH_Player_");
			}

			// Tags the model so the next call can recognise it; the prefab must carry this
			// component.
			hero.GetComponent<UIScrollItem_SelectWeapon>().ID = showheroid;

			// Rebuilds the skin list for crrtHeroID, which need not equal showheroid.
			RefreshHeroOutlook();
		}
	}

	/// <summary>
	/// Replaces all skin items: old ones are destroyed and a fresh list is filled from the current
	/// hero's _characterOutlook. Does nothing when no template is set.
	/// </summary>
	private void RefreshHeroOutlook()
	{
		if (outlookItem == null)
		{
			return;
		}

		if (outlookitemlist != null)
		{
			for (int i = 0; i < outlookitemlist.Count; i++)
			{
				Destroy(outlookitemlist[i].gameObject);
			}
		}
		outlookitemlist = new List<UIScrollItem_SelectWeapon>();

		int tmpCrrtListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
		if (tmpCrrtListIndex!=-1 && panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook != null
		    && panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook.Length != 0)
		{
			for (int i = 0; i < panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook.Length; i++)
			{
				int avatarid = panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[i].ID;
				int tmpArrayListIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(crrtHeroID, avatarid);
				// Only skins whose ID resolves for this hero get an item.
				if (avatarid != -1 && tmpArrayListIndex != -1)
				{
					//物品item
					GameObject weaponitem = (GameObject)Instantiate(outlookItem, outlookItem.transform.position, outlookItem.transform.rotation);
					weaponitem.SetActive(true);
					weaponitem.transform.SetParent(outlookItem.transform.parent);
					weaponitem.transform.localScale = Vector3.one;

					weaponitem.transform.Find("icon").GetComponent<Image>().sprite =
						panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[i].Avatar;
					UIScrollItem_SelectWeapon uiscrollitem_Selecthero = weaponitem.GetComponent<UIScrollItem_SelectWeapon>();
					uiscrollitem_Selecthero.ID = avatarid;
					int tmpItemListIndex = panelmain.gamemanager.OutlookIndex_To_ArrayListIndex(avatarid);
					// The lock overlay shows when the player's skin record has lkd 0.
					uiscrollitem_Selecthero.locked.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[tmpItemListIndex].lkd == 0);

					outlookitemlist.Add(uiscrollitem_Selecthero);
				}
			}
		}
	}

	/// <summary>
	/// Handler for a skin item. The hero is recovered as ID / 100, so skin 302 maps to hero 3.
	/// </summary>
	[SkipRename]
	public void BttnClick_SwitchHeroOutlook(UIScrollItem_SelectWeapon outlookitem)
	{
		// Recorded before any check, so a later purchase uses this skin even when it is locked.
		tmpCrrtSkinid = outlookitem.ID;
		int tmpListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(outlookitem.ID / 100);
		int tmpSkinListIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(outlookitem.ID / 100, outlookitem.ID);
		int tmpArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(outlookitem.ID / 100);
		int tmpSkinArrayListIndex = panelmain.gamemanager.OutlookIndex_To_ArrayListIndex(outlookitem.ID);

		// Name and button state update only when hero and skin resolve; the effect and model
		// change below run either way.
		if (tmpListIndex != -1 && tmpSkinListIndex!=-1)
		{
			txt_CrrtSkinName.text = StrUtil.GetText(FileType.HeroIntro,
				panelmain.gamemanager.characters[tmpListIndex]._characterOutlook[tmpSkinListIndex].FormalName);
			//皮肤是否解锁
			if (PlayerGameDataSingleton.antiplayergamedata_heroskin[tmpSkinArrayListIndex].lkd == 1)
			{
				// Skin has lkd 1, so it can be worn: it is stored on the hero record and sent
				// through WriteHeroInfo, but only when it differs from
				// PUNSingleton.ObtakingHeroOutlookId, which avoids a repeated write.
				buttonPurchaseSkin.SetActive(false);

				//变更当前英雄
				if ((int) PUNSingleton.ObtakingHeroOutlookId != outlookitem.ID)
				{
					PUNSingleton.ObtakingHeroOutlookId = outlookitem.ID;
					PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].cOlkIdx =
						PUNSingleton.ObtakingHeroOutlookId;
					panelmain.gamemanager.rabbitmqclientmanager.WriteHeroInfo(
						(int) PUNSingleton.ObtakingHero,
						(bool) PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].unlckd,
						(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].clvl,
						(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].cfgm,
						(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].cOlkIdx,
						(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayListIndex].usdN);
				}
			}
			else
			{
				//购买皮肤
				buttonPurchaseSkin.SetActive(tmpSkinListIndex!=0);

				// Locked skin: the purchase button shows unless it is the first _characterOutlook
				// entry, and the diamond price comes from the outlooklists entry for the skin's
				// rarity.
				OutlookRarity tmpOutlookRarity = panelmain.gamemanager.characters[tmpListIndex]._characterOutlook[tmpSkinListIndex].outlookRarity;
				if (txt_SkinCost)
				{
					txt_SkinCost.text =
						panelmain.gamemanager
							.outlooklists[panelmain.gamemanager.OutlookRarity_To_ListIndex(tmpOutlookRarity)]
							.unlockCost.diamondCost.ToString();
				}
			}
		}
		

		//播放切换动画
		if (VFX_ChangeSkin)
		{
			// The effect plays and the skin is applied to the shown model whether or not it is
			// owned, so locked skins can be previewed; only owned ones are saved.
			VFX_ChangeSkin.SetActive(true);
		}

		if (ChangeSkinParticles!=null)
		{
			for (int i = 0; i < ChangeSkinParticles.Length; i++)
			{
				ChangeSkinParticles[i].Play();
			}
		}

		//显示头像和模型
		if (Outlook_Manager.instance)
		{
			Outlook_Manager.instance.Change(outlookitem.ID / 100, outlookitem.ID, Model_HeroSpin.crrtHeroModel, formattedPath: "MESH_Player_");
		}
	}

	/// <summary>
	/// Template for skin items; when null, RefreshHeroOutlook builds nothing.
	/// </summary>
	public GameObject outlookItem;
	/// <summary>
	/// Skin items currently shown; null until the first RefreshHeroOutlook.
	/// </summary>
	private List<UIScrollItem_SelectWeapon> outlookitemlist;

	/// <summary>
	/// Selection handler for hero items, also called from InitialHeroItems. With null it reuses
	/// crrtHeroID; with an item it returns early unless that item's toggle is on.
	/// </summary>
	[SkipRename]
	public void BttnClick_SelectHero(UIScrollItem_SelectWeapon hero)
	{
		//基础测试显示
		if (hero != null)
		{
			if (!hero.m_toggle.isOn)
			{
				return;
			}
			crrtHeroItem = hero.transform;
			crrtHeroID = hero.ID;
		}

		// Hides and stops the skin change effect so it doesn't carry over to the next hero.
		if (VFX_ChangeSkin)
		{
			VFX_ChangeSkin.SetActive(false);
		}
		if (ChangeSkinParticles != null)
		{
			for (int i = 0; i < ChangeSkinParticles.Length; i++)
			{
				ChangeSkinParticles[i].Stop();
			}
		}

		// Raises the marker on items whose ID equals crrtHeroID and lowers all others.
		for (int i = 0; i < heroitemlist.Count; i++)
		{
			if (heroitemlist[i].ID == crrtHeroID)
			{
				heroitemlist[i].upgrade.transform.localPosition = new Vector3(0, -21, 0);
			}
			else
			{
				heroitemlist[i].upgrade.transform.localPosition = new Vector3(0, -51, 0);
			}
		}

		int tmpCrrtListIndex = panelmain.gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
		int tmpCrrtArrayListIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
		if (tmpCrrtListIndex!=-1)
		{
			// Publishes the choice to PUNSingleton, which BttnClick_NextToSelectWeapon later
			// reads.
			PUNSingleton.ObtakingHero = crrtHeroID;
			PUNSingleton.ObtakingHeroOutlookId =
				PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx;
			// Owned or free-claim heroes need no rent: next shows and the cost is 0. Otherwise the
			// rent group shows, next is offered only for a rentable hero, and the cost label turns
			// red when coins are short.
			if (PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].unlckd || 
			    (PlayerGameDataSingleton.antiUserClaimInfo != null && (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId == crrtHeroID))
			{
				TipsSelectHero.SetActive(false);
				g_Next.SetActive(true);
				g_Rent.SetActive(false);
				ButtonNext.SetActive(true);
				
				PUNSingleton.sumRentCost_Hero = 0;
			}
			else
			{
				TipsSelectHero.SetActive(true);
				g_Next.SetActive(false);
				g_Rent.SetActive(true);
				if (panelmain.gamemanager.characters[tmpCrrtListIndex]._characterRentable)
				{
					PUNSingleton.sumRentCost_Hero =
						panelmain.gamemanager.characters[tmpCrrtListIndex]._characterRentCost;
					txt_RentCost.text = PUNSingleton.sumRentCost_Hero.ToString();
					if ((int)CurrencySingleton.antyScurrency.coin < PUNSingleton.sumRentCost_Hero)
					{
						txt_RentCost.color = Color.red;
					}
					ButtonNext.SetActive(true);
				}
				else
				{
					ButtonNext.SetActive(false);
					TipsCenterManager.instance.ShowTips("抱歉，该英雄不可租借");
				}
			}

			heroFullbodyIcon.sprite = panelmain.gamemanager.characters[tmpCrrtListIndex]._characterBase.FullBodyIcon;
			if (heroColor)
			{
				heroColor.color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].clvl];
			}

			tmpCrrtSkinid = (int)PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx;
			buttonPurchaseSkin.SetActive(false);

			// Validates the stored skin: an unknown skin is reset to heroID * 100 + 1 and sent
			// through WriteHeroInfo, while a known skin with lkd 0 is reset on the record and the
			// first outlook entry's name is shown.
			int crrtSkinListIndex = panelmain.gamemanager.OutlookIndex_To_ListIndex(crrtHeroID, tmpCrrtSkinid);
			int crrtSkinArrayListIndex = panelmain.gamemanager.OutlookIndex_To_ArrayListIndex(tmpCrrtSkinid);
			if (crrtSkinListIndex != -1)
			{
				txt_CrrtSkinName.text = StrUtil.GetText(FileType.HeroIntro,
					panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[crrtSkinListIndex].FormalName);
				if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtSkinArrayListIndex].lkd == 0) {
					PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx = (crrtHeroID * 100 + 1);
					txt_CrrtSkinName.text = StrUtil.GetText(FileType.HeroIntro,
						panelmain.gamemanager.characters[tmpCrrtListIndex]._characterOutlook[0].FormalName);
				}
			}
			else
			{
				PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx = (crrtHeroID * 100 + 1);
				panelmain.gamemanager.rabbitmqclientmanager.WriteHeroInfo(
					(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].id,
					(bool) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].unlckd,
					(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].clvl,
					(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cfgm,
					(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].cOlkIdx,
					(int) PlayerGameDataSingleton.antiplayergamedata_hero[tmpCrrtArrayListIndex].usdN);
			}

			// Rebuilds or refreshes the model and skin list for the chosen hero.
			ShowHeroModel(crrtHeroID);
		}

	}

	[SkipRename]
	public void BttnClick_CloseSelectedHeroAttribute()
	{
		panel_SelectedHeroAttribute.gameObject.SetActive(false);
	}

	/// <summary>
	/// The skin purchase opens only for a hero whose unlckd flag is set. The confirm popup receives
	/// tmpCrrtSkinid and this panel.
	/// </summary>
	[SkipRename]
	public void BttnClick_PurchaseOutlook()
	{
		int tmpArrayIndex = panelmain.gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
		
		if (!PlayerGameDataSingleton.antiplayergamedata_hero[tmpArrayIndex].unlckd)
		{
			TipsCenterManager.instance.ShowTips("英雄未解锁");
			return;
		}

		GameObject tmpPopUp = UIMethods.OpenPopUp(panel_ConfirmPurchaseSkin,null,false);
		tmpPopUp.GetComponent<UITips_ConfirmPurchaseSkin>().Initial(panelmain.gamemanager, tmpCrrtSkinid, null, this);
	}
}
