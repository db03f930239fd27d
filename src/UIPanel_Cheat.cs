/*
 * Debug panel that shows the local player's stored game data in on-screen fields and lets a tester
 * edit that data and send each change to the server. Start locates the CC_GameManager, fills every
 * display from the shared static singletons, and then opens the summary page. Most editors follow
 * one cycle: a Show method serializes singleton state into an input field, and a Write button
 * parses the edited text back into the singleton, calls the client manager to send it, and
 * redisplays. The hero, weapon, skin and career cells instead step single values with plus and
 * minus buttons, and each cell remembers the selected entry's index between clicks. The page
 * buttons control which of eight panels is visible.
 */
#define STUDIO
using Beebyte.Obfuscator;
using CodeStage.AntiCheat.ObscuredTypes;
using Mad.Commons;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the panel pages and data cells assigned in the Unity inspector. None of them is
/// null-checked anywhere in this class, so every field must be set in the scene before Start runs.
/// </summary>
public class UIPanel_Cheat : MonoBehaviour
{
    /// <summary>
    /// 弹窗
    /// </summary>
    public Popup m_pop;

    /// <summary>
    /// 欢迎界面
    /// </summary>
    public GameObject panel_PageSummary;
    /// <summary>
    /// These seven content pages and the summary page form one set. Each BttnClick_PageN method
    /// leaves exactly one of the eight active.
    /// </summary>
    public GameObject panel_Page1;
    public GameObject panel_Page2;
    public GameObject panel_Page3;
    public GameObject panel_Page4;
    public GameObject panel_Page5;
    public GameObject panel_Page6;
    public GameObject panel_Page7;

    /// <summary>
    /// 英雄数据栏
    /// </summary>
    public CheatUIBaseCell cell_hero;
    /// <summary>
    /// The weapon and skin selectors work like cell_hero. The Show method stores the selected id
    /// and a player-data index, and the plus and minus buttons use that index to reach the entry
    /// they change.
    /// </summary>
    public CheatUIBaseCell cell_weapon;
    public CheatUIBaseCell cell_skin;

    /// <summary>
    /// These are JSON editors. Each one shows a single serialized data block and supplies its text
    /// to the matching Write button.
    /// </summary>
    public CheatUIBaseInfoCell cell_hero_all;
    public CheatUIBaseInfoCell cell_weapon_all;
    public CheatUIBaseInfoCell cell_skin_all;
    public CheatUICareerCell cell_career;
    public CheatUIBaseInfoCell cell_careerInfo_100;
    public CheatUIBaseInfoCell cell_careerInfo_200;
    public CheatUIFriendCell cell_friendInfo;
    public CheatUICupCell cell_cup;
    public CheatUIGamePlayCell cell_gameplay;
    public CheatUIBaseInfoCell cell_BaseInfo;
    public CheatUIBaseInfoCell cell_ClaimInfo;
    public CheatUIBaseInfoCell cell_MissionInfo;
    public CheatUIBaseInfoCell cell_AchievementInfo;
    public CheatUIBaseInfoCell cell_RandomShopInfo;
    public CheatUIBaseInfoCell cell_ActivityInfo;
    public CheatUIShopCell cell_shop;
    /// <summary>
    /// This is found once in Start. All lookups, config names and server writes go through it, so
    /// no Show or button method works before Start has run.
    /// </summary>
    CC_GameManager gamemanager;


    // Start is called before the first frame update
    void Start()
    {
        // FindObjectOfType returns the first active CC_GameManager in the scene, or null if there
        // is none; with null, every call below fails. This line must therefore stay ahead of the
        // Show calls.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        //show the base data
        ShowHeroDetail_All();
        ShowWeaponDetail_All();
        ShowSkinDetail_All();
        ShowHeroDetail(1001);
        ShowWeaponDetail(11001);
        ShowSkinDetail(100101);
        ShowFriendUidList();
        ShowFriendBaseInfo();
        ShowCareerInfo(101);
        ShowCupInfo();
        ShowGamePlayInfo();
        ShowBaseInfo();
        ShowClaimInfo();
        ShowMissionInfo();
        ShowAchievementInfo();
        ShowRandomShopInfo();
        ShowActivityInfo();
        ShowAllCareerInfo_100();
        ShowAllCareerInfo_200();
        // Start finishes on the summary page, with all seven content pages hidden.
        BttnClick_Page0();
    }

    /// <summary>
    /// Shows one hero's fragment count, level and name. It needs two lookups: one gives the index
    /// into gamemanager.characters for the config name, and the other gives the index into the
    /// player's hero array for the stored values.
    /// </summary>
    void ShowHeroDetail(int heroid)
    {
        // The id is written before the lookup, so an unknown id stays visible in the box even
        // though nothing else changes.
        cell_hero.input_Id.text = heroid.ToString();
        int _ListCrrt = gamemanager.CharacterIndex_To_ListIndex(heroid);
        int _ArrayListCrrt = gamemanager.CharacterIndex_To_ArrayListIndex(heroid);
        // If either lookup returns -1, the method returns early and leaves crrtId, crrtIndex and
        // the labels of the previous hero in place. The plus and minus buttons then keep acting on
        // that previous hero.
        if (_ArrayListCrrt == -1 || _ListCrrt == -1)
        {
            return;
        }
        cell_hero.crrtId = heroid;
        // crrtIndex holds the player-data array index, not the config list index. All four hero
        // step buttons index antiplayergamedata_hero with it.
        cell_hero.crrtIndex = _ArrayListCrrt;   //the list data index
        cell_hero.txt_CrrtFragment.text = PlayerGameDataSingleton.antiplayergamedata_hero[_ArrayListCrrt].cfgm.ToString();
        cell_hero.txt_CrrtLevel.text = PlayerGameDataSingleton.antiplayergamedata_hero[_ArrayListCrrt].clvl.ToString();
        cell_hero.txt_Name.text = gamemanager.characters[_ListCrrt]._characterBase.FormalName;
    }

    /// <summary>
    /// Builds pretty-printed JSON (the second ToJson argument is true) of the hero records, in the
    /// form SetDataToServe_GameData_Hero creates from the game manager.
    /// </summary>
    void ShowHeroDetail_All()
    {
        cell_hero_all.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_Hero(gamemanager), true); ;
    }

    /// <summary>
    /// Runs the hero editor's round trip. It parses the edited JSON, copies it into the player-data
    /// singleton, sends all hero records, and reserializes so the box shows what was actually
    /// stored. Fields left out of the edited text keep the defaults that JsonUtility.FromJson gives
    /// a new object.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteHeroInfo()
    {
        string _text = cell_hero_all.input_BaseInfo.text;
        ServeData_GameData_Hero _gamegirdinfo = JsonUtility.FromJson<ServeData_GameData_Hero>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_Hero(_gamegirdinfo, gamemanager);
        gamemanager.rabbitmqclientmanager.WriteAllHeroInfo();
        ShowHeroDetail_All();
    }

    /// <summary>
    /// Runs when the id field finishes editing. int.Parse throws FormatException on empty or
    /// non-numeric text, so in that case nothing is redisplayed.
    /// </summary>
    [SkipRename]
    public void OnInputField_FinishEdition_HeroId()
    {
        ShowHeroDetail(int.Parse(cell_hero.input_Id.text));
    }

    /// <summary>
    /// Changes the in-memory value first, so the WriteHeroInfo call below sends the new count.
    /// ShowHeroDetail then redraws from crrtId. All four hero step buttons follow this order and
    /// send the same six fields; no range check is made on the result.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddHeroFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm += 1;
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].usdN);//sync online
        ShowHeroDetail(cell_hero.crrtId);
    }

    /// <summary>
    /// Follows the same order as BttnClick_AddHeroFragment, but decrements the fragment count. This
    /// method applies no lower bound.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusHeroFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm -= 1;
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].usdN);//sync online
        ShowHeroDetail(cell_hero.crrtId);
    }

    /// <summary>
    /// Uses the same change, send, redraw order, this time on the level.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddHeroLevel()
    {
        PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl += 1;
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].usdN);//sync online
        ShowHeroDetail(cell_hero.crrtId);
    }

    /// <summary>
    /// Decrements the level, with no lower bound checked in this method, and then sends and
    /// redraws.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusHeroLevel()
    {
        PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl -= 1;
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_hero[cell_hero.crrtIndex].usdN);//sync online
        ShowHeroDetail(cell_hero.crrtId);
    }

    /// <summary>
    /// 武器详细信息
    /// </summary>
    /// <param name="weaponid"></param>
    void ShowWeaponDetail(int weaponid)
    {
        cell_weapon.input_Id.text = weaponid.ToString();
        int _ListCrrt = gamemanager.WeaponIndex_To_ListIndex(weaponid);
        int _ArrayListCrrt = gamemanager.WeaponIndex_To_ArrayListIndex(weaponid);
        if (_ListCrrt == -1 || _ArrayListCrrt == -1)
        {
            return;
        }
        cell_weapon.crrtId = weaponid;
        cell_weapon.crrtIndex = _ArrayListCrrt;   //the list data index
        cell_weapon.txt_CrrtFragment.text = PlayerGameDataSingleton.antiplayergamedata_weapon[_ArrayListCrrt].cfgm.ToString();
        cell_weapon.txt_CrrtLevel.text = PlayerGameDataSingleton.antiplayergamedata_weapon[_ArrayListCrrt].clvl.ToString();
        cell_weapon.txt_Name.text = gamemanager.weapons[_ListCrrt]._weaponBase.FormalName;
    }

    /// <summary>
    /// Builds pretty-printed JSON of the weapon records, in the same form as the hero editor.
    /// </summary>
    void ShowWeaponDetail_All()
    {
        cell_weapon_all.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_Weapon(gamemanager), true);
    }

    /// <summary>
    /// Weapon round trip: parse the box, store it through GetDataToServe_GameData_Weapon, send all
    /// weapon records, and reserialize.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteWeaponInfo()
    {
        string _text = cell_weapon_all.input_BaseInfo.text;
        ServeData_GameData_Weapon _gamedata = JsonUtility.FromJson<ServeData_GameData_Weapon>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_Weapon(_gamedata, gamemanager);
        gamemanager.rabbitmqclientmanager.WriteAllWeaponInfo();
        ShowWeaponDetail_All();
    }

    /// <summary>
    /// As with heroes, int.Parse throws on empty or non-numeric text.
    /// </summary>
    [SkipRename]
    public void OnInputField_FinishEdition_WeaponId()
    {
        ShowWeaponDetail(int.Parse(cell_weapon.input_Id.text));
    }

    /// <summary>
    /// Raises the weapon fragment count in memory before WriteWeaponInfo, so the six fields sent
    /// already include the change.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddWeaponFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm += 1;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].usdN); //sync online
        ShowWeaponDetail(cell_weapon.crrtId);
    }

    /// <summary>
    /// Lowers the weapon fragment count in the same order, with no bound checked here.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusWeaponFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm -= 1;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].usdN); //sync online
        ShowWeaponDetail(cell_weapon.crrtId);
    }

    /// <summary>
    /// Raises the weapon level, then sends and redraws.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddWeaponLevel()
    {
        PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl += 1;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].usdN); //sync online
        ShowWeaponDetail(cell_weapon.crrtId);
    }

    /// <summary>
    /// Lowers the weapon level, then sends and redraws.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusWeaponLevel()
    {
        PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl -= 1;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].id,
            PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].unlckd,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cfgm,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].cOlkIdx,
             PlayerGameDataSingleton.antiplayergamedata_weapon[cell_weapon.crrtIndex].usdN); //sync online
        ShowWeaponDetail(cell_weapon.crrtId);
    }
    /// <summary>
    /// 皮肤详细信息
    /// </summary>
    /// <param name="skinid"></param>
    void ShowSkinDetail(int skinid)
    {
        cell_skin.input_Id.text = skinid.ToString();
        int _heroindex = skinid / 100;
        int _ListCrrt = gamemanager.CharacterIndex_To_ListIndex(_heroindex); 
        int _ArrayListCrrt = gamemanager.OutlookIndex_To_ArrayListIndex(skinid);
        if (_ListCrrt == -1 || _ArrayListCrrt == -1)
        {
            return;
        }
        // This index is looked up only after both -1 checks pass. It indexes the hero's
        // _characterOutlook list to find the display name.
        int _ListCrrtSkin = gamemanager.OutlookIndex_To_ListIndex(_heroindex, skinid);

        cell_skin.crrtId = skinid;
        // In this cell, unlike the hero and weapon cells, crrtIndex holds the hero's config list
        // index. crrtListIndex holds the player skin array index that the plus and minus buttons
        // use.
        cell_skin.crrtIndex = _ListCrrt;
        cell_skin.crrtListIndex = _ArrayListCrrt;   //the list data index
        cell_skin.txt_CrrtFragment.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[_ArrayListCrrt].cfgm.ToString();
        cell_skin.txt_CrrtLevel.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[_ArrayListCrrt].clvl.ToString();
        cell_skin.txt_Name.text = gamemanager.characters[_ListCrrt]._characterOutlook[_ListCrrtSkin].FormalName;
    }

    /// <summary>
    /// Serializes compactly, because no prettyPrint argument is passed, unlike the hero and weapon
    /// editors.
    /// </summary>
    void ShowSkinDetail_All()
    {
        CurrentInfo _playerInfo = new CurrentInfo();
        cell_skin_all.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_HeroOutlook(gamemanager));
    }

    /// <summary>
    /// Skin round trip. Here the send call, WriteAllSkinInfo, also receives the game manager.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteSkinInfo()
    {
        string _text = cell_skin_all.input_BaseInfo.text;
        ServeData_GameData_HeroOutlook _gamegirdskininfo = JsonUtility.FromJson<ServeData_GameData_HeroOutlook>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_HeroOutlook(_gamegirdskininfo, gamemanager);
        gamemanager.rabbitmqclientmanager.WriteAllSkinInfo(gamemanager);
        ShowSkinDetail_All();
    }

    [SkipRename]
    public void OnInputField_FinishEdition_SkinId()
    {
        ShowSkinDetail(int.Parse(cell_skin.input_Id.text));
    }

    /// <summary>
    /// Changes the fragment count in memory and then sends five fields in the order ID, lkd, clvl,
    /// cbtln, cfgm. This order differs from the six-field hero and weapon calls.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddSkinFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cfgm += 1;
        gamemanager.rabbitmqclientmanager.WriteSkinInfo(
            PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].ID,
            PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].lkd,
            PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].clvl,
             PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cbtln,
              PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cfgm
                 ); //sync online
        ShowSkinDetail(cell_skin.crrtId);
    }

    /// <summary>
    /// Lowers the skin fragment count and sends the same five fields in the same order.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusSkinFragment()
    {
        PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cfgm -= 1;
        gamemanager.rabbitmqclientmanager.WriteSkinInfo(
              PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].ID,
              PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].lkd,
              PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].clvl,
               PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cbtln,
                PlayerGameDataSingleton.antiplayergamedata_heroskin[cell_skin.crrtListIndex].cfgm
                ); //sync online
        ShowSkinDetail(cell_skin.crrtId);
    }

    /// <summary>
    /// Chooses a career table by id range, testing from 300 downward. Ids 300 to 599 use the 300
    /// table, ids 200 to 299 the 200 table (300 to 399 already matched the first test), and ids 100
    /// to 199 the 100 table. Any other id only updates crrtId and the input text. For example, 101
    /// gives 101/300 = 0, then 101/200 = 0, then 101/100 = 1.
    /// </summary>
    void ShowCareerInfo(int careerid)
    {
        cell_career.crrtId = careerid;
        cell_career.input_Id.text = careerid.ToString();
        // The index starts at 0, and the loop keeps the last match it finds. An id missing from
        // its table therefore shows entry 0's values.
        int _ArrayListCrrt = 0;
        if (careerid / 300 == 1)
        {
            for (int t = 0; t < PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl.Count; t++)
            {
                if (PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[t].careerid == careerid)
                {
                    _ArrayListCrrt = t;
                }
            }
            // An entry counts as unlocked when its position is at or below ulcklvl, so ulcklvl
            // acts as the highest unlocked index. The star count is the sum of the three strget
            // values: 3 after BttnClick_AddCareerStar, 0 after BttnClick_MinusCareerStar.
            cell_career.txt_Unlock.text = (_ArrayListCrrt <= PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl) ? "1" : "0";
            cell_career.txt_StarNum.text = (PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[_ArrayListCrrt].strget[0] + PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[_ArrayListCrrt].strget[1] + PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[_ArrayListCrrt].strget[2]).ToString();
        }
        else if (careerid / 200 == 1)
        {
            for (int t = 0; t < PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl.Count; t++)
            {
                if (PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[t].careerid == careerid)
                {
                    _ArrayListCrrt = t;
                }
            }
            cell_career.txt_Unlock.text = (_ArrayListCrrt <= PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl) ? "1" : "0";
            cell_career.txt_StarNum.text = (PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[_ArrayListCrrt].strget[0] + PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[_ArrayListCrrt].strget[1] + PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[_ArrayListCrrt].strget[2]).ToString();
        }
        else if (careerid / 100 == 1)
        {
            for (int t = 0; t < PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl.Count; t++)
            {
                if (PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[t].careerid == careerid)
                {
                    _ArrayListCrrt = t;
                }
            }
            cell_career.txt_Unlock.text = (_ArrayListCrrt <= PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl) ? "1" : "0";
            cell_career.txt_StarNum.text = (PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[_ArrayListCrrt].strget[0] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[_ArrayListCrrt].strget[1] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[_ArrayListCrrt].strget[2]).ToString();
        }
    }

    /// <summary>
    /// Shows the 100 table as compact JSON. Only the 100 and 200 tables have JSON editors on this
    /// panel.
    /// </summary>
    void ShowAllCareerInfo_100()
    {
        cell_careerInfo_100.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_Careerlevel_100()); ;
    }

    /// <summary>
    /// Shows the 200 table as compact JSON for BttnClick_WriteCareer_200.
    /// </summary>
    void ShowAllCareerInfo_200()
    {
        cell_careerInfo_200.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_Careerlevel_200()); ;
    }

    /// <summary>
    /// Only requests a read. The career fields are not redrawn here.
    /// </summary>
    [SkipRename]
    public void BttnClick_ReadCareerinfo()
    {
        gamemanager.rabbitmqclientmanager.ReadCareerInfo();
    }

    /// <summary>
    /// Replaces the whole lvl list and ulcklvl of the 100 table with the parsed values, sends
    /// career data through WriteAllCareerInfo, and reserializes.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteCareer_100()
    {
        string _json = cell_careerInfo_100.input_BaseInfo.text;
        ServeData_GameData_CareerLevel _career = JsonUtility.FromJson<ServeData_GameData_CareerLevel>(_json);
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl = _career.lvl;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl = _career.ulcklvl;
        gamemanager.rabbitmqclientmanager.WriteAllCareerInfo();
        ShowAllCareerInfo_100();
    }

    /// <summary>
    /// Does the same as BttnClick_WriteCareer_100, but for the 200 table and its editor.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteCareer_200()
    {
        string _json = cell_careerInfo_200.input_BaseInfo.text;
        ServeData_GameData_CareerLevel _career = JsonUtility.FromJson<ServeData_GameData_CareerLevel>(_json);
        PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl = _career.lvl;
        PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl = _career.ulcklvl;
        gamemanager.rabbitmqclientmanager.WriteAllCareerInfo();
        ShowAllCareerInfo_200();
    }

    /// <summary>
    /// Toggles the shown flag by parsing "0" or "1", adding one and taking the result mod 2, so 0
    /// becomes 1 and 1 becomes 0. The result goes into the 100 table's ulcklvl whichever table
    /// crrtId came from, and the entry is indexed as crrtId - 100 (101 gives entry 1). With ulcklvl
    /// at 1, ShowCareerInfo then reports entries 0 and 1 as unlocked.
    /// </summary>
    [SkipRename]
    public void BttnClick_CareerUnlock()
    {
        int _ul = int.Parse(cell_career.txt_Unlock.text);
        _ul += 1;
        _ul %= 2;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl = _ul;
        gamemanager.rabbitmqclientmanager.WriteCareerInfo(cell_career.crrtId,
                _ul,
                1, PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[0] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[1] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[2]);

        ShowCareerInfo(cell_career.crrtId);
    }

    /// <summary>
    /// Sets all three star values of entry crrtId - 100 in the 100 table to 1. It then sends that
    /// career with unlock flag 1, the constant 1, and the summed stars, which total 3.
    /// </summary>
    [SkipRename]
    public void BttnClick_AddCareerStar()
    {
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[0] = 1;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[1] = 1;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[2] = 1;
        gamemanager.rabbitmqclientmanager.WriteCareerInfo(cell_career.crrtId,
       1,
       1, PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[0] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[1] + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[2]);
        ShowCareerInfo(cell_career.crrtId);
    }

    /// <summary>
    /// Clears the same three values to 0 and sends 0 stars. The unlock flag sent is still 1.
    /// </summary>
    [SkipRename]
    public void BttnClick_MinusCareerStar()
    {
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[0] = 0;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[1] = 0;
        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[2] = 0;
        gamemanager.rabbitmqclientmanager.WriteCareerInfo(cell_career.crrtId,
            1,
            1,
            PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[0]
            + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[1]
            + PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[cell_career.crrtId - 100].strget[2]
            );
        ShowCareerInfo(cell_career.crrtId);
    }

    /// <summary>
    /// Rebuilds the text from scratch and joins the ids with commas, with no trailing separator;
    /// for example, ["a","b","c"] gives "a,b,c". A null list leaves the field empty.
    /// </summary>
    void ShowFriendUidList()
    {
        cell_friendInfo.input_friendUidList.text = string.Empty;
        if (SocialSingleton._friendUidList != null)
        {
            for (int t = 0; t < SocialSingleton._friendUidList.Count; t++)
            {
                cell_friendInfo.input_friendUidList.text += SocialSingleton._friendUidList[t];
                if (t != (SocialSingleton._friendUidList.Count - 1))
                {
                    cell_friendInfo.input_friendUidList.text += ",";
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern as ShowFriendUidList, writing one serialized friend per line.
    /// </summary>
    void ShowFriendBaseInfo()
    {
        cell_friendInfo.txt_FriendBaseInfo.text = string.Empty;
        if (SocialSingleton._friendList != null)
        {
            for (int t = 0; t < SocialSingleton._friendList.Count; t++)
            {
                cell_friendInfo.txt_FriendBaseInfo.text += PublicFunctions.SerializeObject(SocialSingleton._friendList[t]);
                if (t != (SocialSingleton._friendList.Count - 1))
                {
                    cell_friendInfo.txt_FriendBaseInfo.text += "\n";
                }
            }
        }
    }

    /// <summary>
    /// The redraw follows the read call at once, so the field shows whatever _friendUidList holds
    /// when ReadFriendListInfo returns.
    /// </summary>
    [SkipRename]
    public void BttnClick_GetFriendUidList()
    {
        gamemanager.rabbitmqclientmanager.ReadFriendListInfo();
        ShowFriendUidList();
    }

    [SkipRename]
    public void BttnClick_GetFriendBaseInfo()
    {
        // As with the uid list, the redraw reflects _friendList as it stands when this call
        // returns.
        gamemanager.rabbitmqclientmanager.ReadFriendListWithBaseInfo();
        ShowFriendBaseInfo();
    }

    /// <summary>
    /// Replaces the local list with the edited text split on commas, then sends it. Splitting keeps
    /// empty parts and does not trim spaces: "" gives one empty id, and "a, b" gives "a" and " b".
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteFriendUidList()
    {
        string _text = cell_friendInfo.input_friendUidList.text;
        SocialSingleton._friendUidList = new List<string>(_text.Split(",".ToCharArray()));
        gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
        ShowFriendUidList();
    }

    /// <summary>
    /// Shows the current and the previous cup season as separate compact JSON fields.
    /// </summary>
    void ShowCupInfo()
    {
        cell_cup.input_CrrtCupInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_CupSeason());
        cell_cup.input_LastCupInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_lastCupSeason());
    }

    /// <summary>
    /// Stores the current season. Its WriteCupInfo call passes false as the first argument.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteCrrtCupInfo()
    {
        string _text = cell_cup.input_CrrtCupInfo.text;
        ServeData_CupSeasonDataBase _data = JsonUtility.FromJson<ServeData_CupSeasonDataBase>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_CupSeason(_data);
        gamemanager.rabbitmqclientmanager.WriteCupInfo(false, false);
        ShowCupInfo();
    }

    /// <summary>
    /// Stores the previous season. Here the first WriteCupInfo argument is true, which is the only
    /// difference from the current-season button.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteLastCupInfo()
    {
        string _text = cell_cup.input_LastCupInfo.text;
        ServeData_CupSeasonDataBase _data = JsonUtility.FromJson<ServeData_CupSeasonDataBase>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_lastCupSeason(_data);
        gamemanager.rabbitmqclientmanager.WriteCupInfo(true, false);
        ShowCupInfo();
    }

    /// <summary>
    /// Fills one field for each of the four game modes. All four Write buttons redraw through this
    /// method.
    /// </summary>
    void ShowGamePlayInfo()
    {
        cell_gameplay.input_BossInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_BossMatch());
        cell_gameplay.input_LandlordInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_2v1Match());
        cell_gameplay.input_PennonInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_PennonMatch());
        cell_gameplay.input_TugInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetDataToServe_GameData_TugMatch());
    }

    /// <summary>
    /// Each gameplay Write button parses its own field, stores it, and sends only that mode by
    /// passing its GamePlayType.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteBossInfo()
    {
        string _text = cell_gameplay.input_BossInfo.text;
        ServeData_BossDataBase _data = JsonUtility.FromJson<ServeData_BossDataBase>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_BossMatch(_data);
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.BOSS);
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Handles the 2v1 data, sent with GamePlayType.LANDLORD.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteLandlordInfo()
    {
        string _text = cell_gameplay.input_LandlordInfo.text;
        ServeData_2v1DataBase _data = JsonUtility.FromJson<ServeData_2v1DataBase>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_2v1Match(_data);
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.LANDLORD);
        ShowGamePlayInfo();
    }

    /// <summary>
    /// The pennon and tug editors share the ServeData_UserGameplaydata type but are stored and sent
    /// separately.
    /// </summary>
    [SkipRename]
    public void BttnClick_WritePennonInfo()
    {
        string _text = cell_gameplay.input_PennonInfo.text;
        ServeData_UserGameplaydata _data = JsonUtility.FromJson<ServeData_UserGameplaydata>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_PennonMatch(_data);
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.PENNON);
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Handles the tug data, sent with GamePlayType.TUG.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteTugInfo()
    {
        string _text = cell_gameplay.input_TugInfo.text;
        ServeData_UserGameplaydata _data = JsonUtility.FromJson<ServeData_UserGameplaydata>(_text);
        PlayerGameDataSingleton.GetDataToServe_GameData_TugMatch(_data);
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.TUG);
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Serializes originalPlayerBaseInfo with PublicFunctions.SerializeObject, whereas the matching
    /// Write button parses with JsonUtility.
    /// </summary>
    void ShowBaseInfo()
    {
        cell_BaseInfo.input_BaseInfo.text = PublicFunctions.SerializeObject(PlayerSingleton.originalPlayerBaseInfo);
    }

    /// <summary>
    /// Passes the parsed DTO straight to UpdateBaseInfo_ForTest without storing it in a singleton.
    /// The redraw afterwards covers the gameplay fields, so this box keeps the edited text.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteBaseInfo()
    {
        string _text = cell_BaseInfo.input_BaseInfo.text;
        ReadUserBaseInfoDto _data = JsonUtility.FromJson<ReadUserBaseInfoDto>(_text);
        gamemanager.rabbitmqclientmanager.UpdateBaseInfo_ForTest(_data);
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Shows the claim data after SetAntiToNormalized_Claim converts it into a normalized form, as
    /// pretty-printed JSON.
    /// </summary>
    void ShowClaimInfo()
    {
        cell_ClaimInfo.input_BaseInfo.text = JsonUtility.ToJson(PlayerGameDataSingleton.SetAntiToNormalized_Claim(), true);
    }

    /// <summary>
    /// GetAntiData_Claim converts the normalized form back before WriteAllClaimInfo sends it. The
    /// redraw afterwards covers the gameplay fields, not this box.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteClaimInfo()
    {
        string _text = cell_ClaimInfo.input_BaseInfo.text;
        NormalizedUserClaimInfo _data = JsonUtility.FromJson<NormalizedUserClaimInfo>(_text);
        PlayerGameDataSingleton.GetAntiData_Claim(_data);
        gamemanager.rabbitmqclientmanager.WriteAllClaimInfo();
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Shows daily-mission status taken from DailyMissionSingleton, as pretty-printed JSON.
    /// </summary>
    void ShowMissionInfo()
    {
        cell_MissionInfo.input_BaseInfo.text = JsonUtility.ToJson(DailyMissionSingleton.SetDataToServe_GameData_DailyMission(), true);
    }

    /// <summary>
    /// Stores the mission status and sends it with WriteMissionSummary. As with the claim editor,
    /// only the gameplay fields are redrawn.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteMissionInfo()
    {
        string _text = cell_MissionInfo.input_BaseInfo.text;
        ServeData_GameData_DailyMissionStatus _data = JsonUtility.FromJson<ServeData_GameData_DailyMissionStatus>(_text);
        DailyMissionSingleton.GetDataToServe_GameData_DailyMission(_data);
        gamemanager.rabbitmqclientmanager.WriteMissionSummary();
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Shows achievement status from AchievementSingleton, as pretty-printed JSON.
    /// </summary>
    void ShowAchievementInfo()
    {
        cell_AchievementInfo.input_BaseInfo.text = JsonUtility.ToJson(AchievementSingleton.SetDataToServe_GameData_Achievement(), true);
    }

    /// <summary>
    /// Stores the achievement status and sends all of it. The redraw covers the gameplay fields.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteAchievementInfo()
    {
        string _text = cell_AchievementInfo.input_BaseInfo.text;
        ServeData_GameData_AchievementStatus _data = JsonUtility.FromJson<ServeData_GameData_AchievementStatus>(_text);
        AchievementSingleton.GetDataToServe_GameData_Achievement(_data);
        gamemanager.rabbitmqclientmanager.WriteAllArchievementInfo();
        ShowGamePlayInfo();
    }

    /// <summary>
    /// Shows the random-shop products from CurrencySingleton, as pretty-printed JSON.
    /// </summary>
    void ShowRandomShopInfo()
    {
        cell_RandomShopInfo.input_BaseInfo.text = JsonUtility.ToJson(CurrencySingleton.SetDataToServe_RandomProduct(), true);
    }

    /// <summary>
    /// Unlike the base, claim, mission and achievement editors, this one redraws its own field
    /// after sending.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteRandomShopInfo()
    {
        string _text = cell_RandomShopInfo.input_BaseInfo.text;
        ServeData_RandomProduct _data = JsonUtility.FromJson<ServeData_RandomProduct>(_text);
        CurrencySingleton.GetDataToServe_RandomProduct(_data);
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
        ShowRandomShopInfo();
    }

    /// <summary>
    /// A null promotion list shows an empty field instead of serialized text.
    /// </summary>
    void ShowActivityInfo()
    {
        if (ActiveEventSingleton.activePromotionList != null)
        {
            cell_ActivityInfo.input_BaseInfo.text = PublicFunctions.SerializeObject(ActiveEventSingleton.activePromotionList);
        } else
        {
            cell_ActivityInfo.input_BaseInfo.text = string.Empty;
        }
    }

    /// <summary>
    /// Requests a read and then immediately redraws from activePromotionList.
    /// </summary>
    [SkipRename]
    public void BttnClick_ReadActivityInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadActivePromotionInfo();
        ShowActivityInfo();
    }

    /// <summary>
    /// Sets status 1 on the first event of the first activity of the first promotion.
    /// WriteActivityInfo(0, 0, 0) refers to the same three positions. activePromotionList must be
    /// non-null, and each nested list must hold at least one element.
    /// </summary>
    [SkipRename]
    public void BttnClick_WriteActivityInfo()
    {
        ActiveEventSingleton.activePromotionList[0].activities[0].activeEvents[0].status = 1;
        gamemanager.rabbitmqclientmanager.WriteActivityInfo(0, 0, 0);
        ShowActivityInfo();
    }

    public void BttnClick_SendActivity()
    {

    }

    public void BttnClick_UpdateActivity()
    {

    }

    /// <summary>
    /// Starts a cup-type user sort, passing playergamedata_arena_cup.
    /// </summary>
    [SkipRename]
    public void BttnClick_StartArena()
    {
        gamemanager.rabbitmqclientmanager.UserSortStart(UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup);
    }

    /// <summary>
    /// Builds a fixed sample arena record under the date key from DateOfYear(today()). It records 3
    /// battles, 2 wins, 11 hero kills, 3 assists and 4 deaths with status inbattle, together with
    /// the player's uid, device id, nickname and avatar.
    /// </summary>
    [SkipRename]
    public void BttnClick_writeArena()
    {
        ServeData_AntiUserSortDtoRet _result = new ServeData_AntiUserSortDtoRet
        {
            uid = PlayerSingleton.player_UID,
            sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
            value = new ServeData_AntiUserSortValueDto
            {
                deviceid = PlayerSingleton.player_DeviceID,
                nickname = PlayerSingleton.player_NickName,
                avatarid = PlayerSingleton.originalPlayerBaseInfo.aid.Value,
                battletimes = 3,
                wintimes = 2,
                killherotimes = 11,
                assistanttimes = 3,
                diedtimes = 4,
                rewardsstatus = (int)ArenaRewardsStatus.inbattle,
            },
        };
        gamemanager.rabbitmqclientmanager.WriteUserArenaInfo(UserSortTypeEnum.Cup, _result);
    }

    /// <summary>
    /// Reads the cup sort for the same date key that BttnClick_writeArena uses, passing 0 as the
    /// last argument.
    /// </summary>
    [SkipRename]
    public void BttnClick_ReadArena()
    {
        gamemanager.rabbitmqclientmanager.ReadUserSort(UserSortTypeEnum.Cup, GameTimeSingleton.DateOfYear(GameTimeSingleton.today()), 0);
    }

    /// <summary>
    /// 关闭弹窗
    /// </summary>
    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close();
    }

    /// <summary>
    /// Shows the summary page. Every page method sets all eight panels explicitly, so the result
    /// does not depend on which page was open before, and adding a page means adding a line to each
    /// method.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page0()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(true);
    }

    /// <summary>
    /// Shows page 1 and hides the other seven panels.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page1()
    {
        panel_Page1.SetActive(true);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 2 only.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page2()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(true);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 3 only.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page3()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(true);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 4 only.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page4()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(true);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 5 only.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page5()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(true);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 6 only.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page6()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(true);
        panel_Page7.SetActive(false);
        panel_PageSummary.SetActive(false);
    }

    /// <summary>
    /// Shows page 7 only, hiding the summary and pages 1 to 6.
    /// </summary>
    [SkipRename]
    public void BttnClick_Page7()
    {
        panel_Page1.SetActive(false);
        panel_Page2.SetActive(false);
        panel_Page3.SetActive(false);
        panel_Page4.SetActive(false);
        panel_Page5.SetActive(false);
        panel_Page6.SetActive(false);
        panel_Page7.SetActive(true);
        panel_PageSummary.SetActive(false);
    }
}
