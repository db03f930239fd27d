/*
 * Shows one group of career levels as a row of selectable items and lets the player start the
 * chosen level. The group is 100, 200 or 300, picked by levelGroupIndex. Inz binds that group's
 * level table and the player's saved progress, clamps the unlock count, and fills each item's
 * name, stars and lock. It then moves the start marker to the latest unlocked level.
 * RefreshLevelGet shows that level's hero or weapon reward and whether its fragments are already
 * collected. Clicks select only unlocked levels, and starting writes the group-based level number
 * into PUNSingleton.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using CydaLin;

public class UIPanel_CareerLevel : MonoBehaviour {
	public GameObject startPanel;
	public GameObject selectWeaponPanel;
	public Scrollbar scrollbar;
	
	public Tweener tweener_GetInfo;

	public Text txt_CanGet;
    public Text txt_CanGetNum;
	public Text txt_Got;
    public Text txt_GotNum;
	public Image img_LevelGet_Hero;
	public Image img_LevelGet_Weapon;
	
	private CC_GameManager gamemanager;
	public UIScrollItem_SelectWeapon[] items;
	private UI_CareerLevels[] ui_careerlevels;
	public int crrtSelectLevelNum;
	private ServeData_AntiGameData_CareerLevel crrtCareerLevelData;
	private CareerLevelBase[] crrtCareerLevel;

    /// <summary>
    /// Group base and offset for item IDs. Inz knows only 100, 200 and 300; any other value keeps
    /// group 100's tables.
    /// </summary>
    public int levelGroupIndex = 100;

	void Start() {
		Inz((CC_GameManager)FindObjectOfType(typeof(CC_GameManager)));
	}

	public void Inz(CC_GameManager gmg) {

		gamemanager = gmg;

        crrtCareerLevel = gamemanager.battlefieldBase.careerlevels_100.levelbase;
        crrtCareerLevelData = PlayerGameDataSingleton.playergamedata_careerlvl_100;

        // The saved unlock count never exceeds the number of levels in the table, so it can be
        // used as a 1-based level index below.
        if(PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl > gamemanager.battlefieldBase.careerlevels_100.levelbase.Length) 
            PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl = gamemanager.battlefieldBase.careerlevels_100.levelbase.Length;

        if(levelGroupIndex == 200) {
            // The first level of group 200 opens once group 100 is fully unlocked. For example, if
            // group 100 has 12 levels and its count is 12, group 200's count goes from 0 to 1.
            // Group 300 follows the same rule below.
            if(PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl == gamemanager.battlefieldBase.careerlevels_100.levelbase.Length && PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl == 0) {
                PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl = 1;
            }

            if(PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl > gamemanager.battlefieldBase.careerlevels_200.levelbase.Length) 
                PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl = gamemanager.battlefieldBase.careerlevels_200.levelbase.Length;

            crrtCareerLevel = gamemanager.battlefieldBase.careerlevels_200.levelbase;
            crrtCareerLevelData = PlayerGameDataSingleton.playergamedata_careerlvl_200;
        }
        else if(levelGroupIndex == 300) {
            if(PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl == gamemanager.battlefieldBase.careerlevels_200.levelbase.Length && PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl == 0) {
                PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl = 1;
            }

            if(PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl > gamemanager.battlefieldBase.careerlevels_300.levelbase.Length) 
                PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl = gamemanager.battlefieldBase.careerlevels_300.levelbase.Length;
        
            crrtCareerLevel = gamemanager.battlefieldBase.careerlevels_300.levelbase;
            crrtCareerLevelData = PlayerGameDataSingleton.playergamedata_careerlvl_300;
        }

		items = transform.GetComponentsInChildren<UIScrollItem_SelectWeapon>();

		ui_careerlevels = new UI_CareerLevels[items.Length];

		for(int a=0; a<items.Length; a++) {
			// IDs combine the group and the 1-based position; for example, the third item of group
			// 200 gets 203.
			items[a].ID = a+1 + levelGroupIndex;
			items[a].block = items[a].transform.Find("img_LevelLocked").gameObject;
			ui_careerlevels[a] = new UI_CareerLevels();
			ui_careerlevels[a].img_LevelLocked = items[a].transform.Find("img_LevelLocked").GetComponent<Image>();
			ui_careerlevels[a].txt_LevelName = items[a].transform.Find("txt_LevelName").GetComponent<Text>();
			// Stars come from the saved strget flags, where 1 means earned. The saved data and the
			// level table must hold at least as many levels as there are items.
			for(int b=0; b<3; b++) {
				ui_careerlevels[a].img_Stars[b] = items[a].transform.Find("img_StarB_" + b + "/img_Star").GetComponent<Image>();
				if(crrtCareerLevelData.lvl[a].strget[b] == 1) {
					ui_careerlevels[a].img_Stars[b].enabled = true;
				}
				else {
					ui_careerlevels[a].img_Stars[b].enabled = false;
				}
			}

			ui_careerlevels[a].txt_LevelName.text = StrUtil.GetText(FileType.LevelText, crrtCareerLevel[a].levelName);

			// A level is open when its 0-based index is below the unlock count; for example, a
			// count of 3 opens items 0 to 2. The first level of group 100 is open even with a
			// count of 0.
			if(a < crrtCareerLevelData.ulcklvl || (levelGroupIndex == 100 && a == 0)) {
				ui_careerlevels[a].img_LevelLocked.enabled = false;
			}
			else {
				ui_careerlevels[a].img_LevelLocked.enabled = true;
			}
		}

		// The unlock count doubles as the 1-based number of the latest open level, which becomes
		// the default selection.
		crrtSelectLevelNum = (int)crrtCareerLevelData.ulcklvl;

        if(levelGroupIndex == 100 && crrtSelectLevelNum == 0) {
            crrtSelectLevelNum = 1;
        }

		// Levels past the sixth start out of view, so the scrollbar jumps to the end in that case.
		scrollbar.value = crrtSelectLevelNum > 6 ? 1 : 0;

		txt_CanGet.transform.parent.gameObject.SetActive(false);
		txt_Got.transform.parent.gameObject.SetActive(false);
		// A count of 0 in group 200 or 300 means nothing is open yet, so the marker and the reward
		// view stay hidden.
		if(crrtSelectLevelNum == 0) {
			img_LevelGet_Hero.transform.parent.gameObject.SetActive(false);
			startPanel.SetActive(false);
		}
		else {
			startPanel.transform.localPosition = items[crrtSelectLevelNum-1].transform.localPosition;
			img_LevelGet_Hero.transform.parent.gameObject.SetActive(true);
			RefreshLevelGet();
		}
	}
	
	private void RefreshLevelGet() {
		tweener_GetInfo.enabled = true;

		string str = string.Empty;

		// LevelHeroID is tried first as a character and then as a weapon. If it matches neither,
		// the text stays empty and both images keep their last state.
		if(gamemanager.CharacterIndex_To_ListIndex(crrtCareerLevel[crrtSelectLevelNum-1].LevelHeroID) != -1) {
			int characterIndexBaseList = gamemanager.CharacterIndex_To_ListIndex(crrtCareerLevel[crrtSelectLevelNum-1].LevelHeroID);
			str = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[characterIndexBaseList]._characterBase.FormalName);
			img_LevelGet_Hero.gameObject.SetActive(true);
			img_LevelGet_Hero.sprite = gamemanager.characters[characterIndexBaseList]._characterBase.FullBodyIcon;
			img_LevelGet_Weapon.gameObject.SetActive(false);
		}
		else if(gamemanager.WeaponIndex_To_ListIndex(crrtCareerLevel[crrtSelectLevelNum-1].LevelHeroID) != -1) {
			int weaponIndexBaseList = gamemanager.WeaponIndex_To_ListIndex(crrtCareerLevel[crrtSelectLevelNum-1].LevelHeroID);
			str = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[weaponIndexBaseList]._weaponBase.FormalName);
			img_LevelGet_Weapon.gameObject.SetActive(true);
			img_LevelGet_Weapon.sprite = gamemanager.weapons[weaponIndexBaseList]._weaponBase.FullBodyIcon;
			img_LevelGet_Hero.gameObject.SetActive(false);
		}

		// A frgmget of 0 means this level's fragments are not yet collected and picks the can-get
		// view; any other value shows the got view. Both views show fragmentNum, for example "x5".
		if(crrtCareerLevelData.lvl[crrtSelectLevelNum-1].frgmget == 0) {
			txt_CanGet.transform.parent.gameObject.SetActive(true);
			txt_Got.transform.parent.gameObject.SetActive(false);
			txt_CanGet.text = str;
            if(txt_CanGetNum) txt_CanGetNum.text = "x" + crrtCareerLevel[crrtSelectLevelNum-1].fragmentNum;
		}
		else {
			txt_Got.transform.parent.gameObject.SetActive(true);
			txt_CanGet.transform.parent.gameObject.SetActive(false);
			txt_Got.text = str;
            if(txt_GotNum) txt_GotNum.text = "x" + crrtCareerLevel[crrtSelectLevelNum-1].fragmentNum;
		}
	}

	[SkipRename]
	public void BttnClick_LevelSelect(UIScrollItem_SelectWeapon item) {
		// The modulo turns an item ID back into its 1-based position; for example, 203 % 200 gives
		// 3. Positions past the unlock count are ignored. This only works while a group has fewer
		// than levelGroupIndex items.
		if(item.ID%levelGroupIndex > crrtCareerLevelData.ulcklvl) {
			return;
		}
		crrtSelectLevelNum = item.ID%levelGroupIndex;
		startPanel.transform.localPosition = item.transform.localPosition;
		RefreshLevelGet();
	}

	[SkipRename]
	public void BttnClick_StartCareer() {
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Casual_Career;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.CAREER;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;

        // Rebuilds the same group-plus-position form used for item IDs; for example, group 300
        // level 4 gives 304.
        PUNSingleton.crrtSelectCareerLevelIndex = crrtSelectLevelNum + levelGroupIndex;
		UIMethods.OpenPopUp(selectWeaponPanel, null, true);
	}
}
