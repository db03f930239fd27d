#if UNITY_ANDROID
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerGameDataSingleton
{
	public static List<AntiCurrentInfo> antiplayergamedata_hero = null;
	public static List<AntiCurrentInfo> antiplayergamedata_weapon = null;
	public static List<AntiCurrentOutlookInfo> antiplayergamedata_heroskin = null;
	public static ServeData_AntiGameData_CareerLevel playergamedata_careerlvl_100 = null;
	public static ServeData_AntiGameData_CareerLevel playergamedata_careerlvl_200 = null;
	public static ServeData_AntiGameData_CareerLevel playergamedata_careerlvl_300 = null;
	public static float timer_ReadUserSortInfo_Cup = 0;
	public static float timer_ReadUserSortInfo_Boss = 0;
	public static float timer_ReadUserSortInfo_Pennon = 0;
	public static float timer_ReadUserSortInfo_Tug = 0;
	public static float timer_ReadUserSortInfo_Landlord = 0;
	public static ServeData_AntiUserSortDtoRet playergamedata_arena_cup = null;
	public static ServeData_AntiUserSortDtoRet lastplayergamedata_arena_cup = null;
	public static ServeData_AntiUserSortDtoRet playergamedata_arena_boss = null;
	public static ServeData_AntiUserSortDtoRet lastplayergamedata_arena_boss = null;
	public static ServeData_AntiUserSortDtoRet playergamedata_arena_pennon = null;
	public static ServeData_AntiUserSortDtoRet lastplayergamedata_arena_pennon = null;
	public static ServeData_AntiUserSortDtoRet playergamedata_arena_tug = null;
	public static ServeData_AntiUserSortDtoRet lastplayergamedata_arena_tug = null;
	public static ServeData_AntiUserSortDtoRet playergamedata_arena_landlord = null;
	public static ServeData_AntiUserSortDtoRet lastplayergamedata_arena_landlord = null;
	public static List<ServeData_AntiUserSortDtoRet> playergamedata_arena_usersortlist = null;
	public static List<ServeData_AntiUserSortDtoRet> lastplayergamedata_arena_usersortlist = null;
	public static ServeData_JJCRankingBase antiplayergamedata_lastjjc2v2Ranking = null;
	public static ServeData_AntiJJCRankingBase antiplayergamedata_jjc2v2Ranking = null;
	public static ServeData_JJCRankingBase antiplayergamedata_lastjjc1v2Ranking = null;
	public static ServeData_AntiJJCRankingBase antiplayergamedata_jjc1v2Ranking = null;
	public static ServeData_JJCRankingBase antiplayergamedata_lastjjc1v1Ranking = null;
	public static ServeData_AntiJJCRankingBase antiplayergamedata_jjc1v1Ranking = null;
	public static ServeData_JJCRankingBase antiplayergamedata_lastjjcBossRanking = null;
	public static ServeData_AntiJJCRankingBase antiplayergamedata_jjcBossRanking = null;
	public static ServeData_AntiEventRewardBase antiplayergamedata_eventReward_XiuXian = null;
	public static ServeData_AntiEventRewardBase antiplayergamedata_eventReward_Cup = null;
	public static ServeData_AntiEventRewardBase antiplayergamedata_eventReward_JJC = null;
	public static bool b_NewRegisterPlayer = false;
	public static AntiUserClaimInfo antiUserClaimInfo = null;
	public static ServeData_AntiCupSeasonDataBase antiplayergamedata_cupSeasonData = null;
	public static ServeData_CupSeasonDataBase playergamedata_lastcupSeasonData = null;
	public static ServeData_Anti2v1DataBase playergamedata_anti2v1Data = null;
	public static ServeData_AntiBossDataBase playergamedata_antiBossData = null;
	public static ServeData_AntiUserGameplaydata playergamedata_antiPennonData = null;
	public static ServeData_AntiUserGameplaydata playergamedata_antiTugData = null;

	public PlayerGameDataSingleton()
	{
	}

	public static void SetCareerLevelStarStatus(string name, ServeData_AntiGameData_CareerLevel status)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
		ServeData_GameData_CareerLevel temp_data = new ServeData_GameData_CareerLevel();
		temp_data.lvl = status.lvl;
		temp_data.ulcklvl = status.ulcklvl;
		PlayerPrefs.SetString(name, JsonUtility.ToJson(temp_data));
	}
	public static void GetCareerLevelStarStatus_100(int levelnum)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
		string temp_String = PlayerPrefs.GetString("CareerLevel_100");
		ServeData_GameData_CareerLevel temp_statusdata = new ServeData_GameData_CareerLevel();
		if (string.IsNullOrEmpty(temp_String))
		{
			temp_statusdata.lvl = new List<CareerLevelDataBase>(levelnum);
		}
		else
		{
			temp_statusdata = JsonUtility.FromJson<ServeData_GameData_CareerLevel>(temp_String);
		}
		playergamedata_careerlvl_100 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_100.lvl = temp_statusdata.lvl;
		playergamedata_careerlvl_100.ulcklvl = temp_statusdata.ulcklvl;
	}
	public static void GetCareerLevelStarStatus_200(int levelnum)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
		string temp_String = PlayerPrefs.GetString("CareerLevel_200");
		ServeData_GameData_CareerLevel temp_statusdata = new ServeData_GameData_CareerLevel();
		if (string.IsNullOrEmpty(temp_String))
		{
			temp_statusdata = new ServeData_GameData_CareerLevel();
			temp_statusdata.lvl = new List<CareerLevelDataBase>(levelnum);
		}
		else
		{
			temp_statusdata = JsonUtility.FromJson<ServeData_GameData_CareerLevel>(temp_String);
		}
		playergamedata_careerlvl_200 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_200.lvl = temp_statusdata.lvl;
		playergamedata_careerlvl_200.ulcklvl = temp_statusdata.ulcklvl;
	}
	public static void GetCareerLevelStarStatus_300(int levelnum)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
		string temp_String = PlayerPrefs.GetString("CareerLevel_300");
		ServeData_GameData_CareerLevel temp_statusdata = new ServeData_GameData_CareerLevel();
		if (string.IsNullOrEmpty(temp_String))
		{
			temp_statusdata = new ServeData_GameData_CareerLevel();
			temp_statusdata.lvl = new List<CareerLevelDataBase>(levelnum);
		}
		else
		{
			temp_statusdata = JsonUtility.FromJson<ServeData_GameData_CareerLevel>(temp_String);
		}
		playergamedata_careerlvl_300 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_300.lvl = temp_statusdata.lvl;
		playergamedata_careerlvl_300.ulcklvl = temp_statusdata.ulcklvl;
	}
	public static void SetWeaponInfo_(int index)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
	}
	public static void GetWeaponInfo(int weaponnum)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
	}
	public static void SetCharacterInfo_(int index)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
	}
	public static void GetCharacterInfo(int heronumber)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
	}
	public static void SetCharacterOutlookInfo_(int id, AntiCurrentOutlookInfo info)
	{
		if (PlayerSingleton.b_SaveOnLocal == false)
			return;
		string temp_id = "characterOutlookInfo_" + id.ToString();
		PlayerPrefs.SetInt(temp_id + "_locked", info.lkd);
		PlayerPrefs.SetInt(temp_id + "_currentLevel", info.clvl);
		PlayerPrefs.SetInt(temp_id + "_crrtFragmentNum", info.cfgm);
		PlayerPrefs.SetInt(temp_id + "_crrtBattleNum", info.cbtln);
	}
	public static void GetAll(CC_GameManager gmg)
	{
		Initial();

		if (PlayerSingleton.b_SaveOnLocal == false)
			return;

		GetWeaponInfo(gmg.weapons.Count);
		GetCharacterInfo(gmg.characters.Count);
		GetCareerLevelStarStatus_100(gmg.battlefieldBase.careerlevels_100.levelbase.Length);
		GetCareerLevelStarStatus_200(gmg.battlefieldBase.careerlevels_200.levelbase.Length);
		GetCareerLevelStarStatus_300(gmg.battlefieldBase.careerlevels_300.levelbase.Length);
	}

	public static void Initial()
	{
		antiplayergamedata_cupSeasonData = new ServeData_AntiCupSeasonDataBase();
		antiplayergamedata_cupSeasonData.seasonid = -100;
		playergamedata_anti2v1Data = new ServeData_Anti2v1DataBase();
		playergamedata_antiBossData = new ServeData_AntiBossDataBase();
		playergamedata_antiPennonData = new ServeData_AntiUserGameplaydata();
		playergamedata_antiTugData = new ServeData_AntiUserGameplaydata();
		playergamedata_careerlvl_100 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_100.lvl = new List<CareerLevelDataBase>();
		playergamedata_careerlvl_200 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_200.lvl = new List<CareerLevelDataBase>();
		playergamedata_careerlvl_300 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_300.lvl = new List<CareerLevelDataBase>();

		antiplayergamedata_eventReward_Cup = new ServeData_AntiEventRewardBase();
		antiplayergamedata_eventReward_Cup.dayid = GameTimeSingleton.today().DayOfYear;
		antiplayergamedata_eventReward_JJC = new ServeData_AntiEventRewardBase();
		antiplayergamedata_eventReward_JJC.dayid = GameTimeSingleton.today().DayOfYear;
		antiplayergamedata_eventReward_XiuXian = new ServeData_AntiEventRewardBase();
		antiplayergamedata_eventReward_XiuXian.dayid = GameTimeSingleton.today().DayOfYear;
	}

	public static void RefreshServeDataFromUserDto_Hero(List<UserHeroInfoDto> heroinfolist, CC_GameManager gamemanager)
	{
		if (heroinfolist.Count == 1)
		{
			for (int j = 0; j < antiplayergamedata_hero.Count; j++)
			{
				if (antiplayergamedata_hero[j].id == heroinfolist[0].heroid)
				{
					antiplayergamedata_hero[j].cfgm = heroinfolist[0].cfgm;
					antiplayergamedata_hero[j].clvl = heroinfolist[0].clvl;
					antiplayergamedata_hero[j].cOlkIdx = heroinfolist[0].colkidx;
					antiplayergamedata_hero[j].unlckd = heroinfolist[0].unlckd;
					antiplayergamedata_hero[j].usdN = heroinfolist[0].usdn;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < heroinfolist.Count; i++)
			{
				for (int j = 0; j < antiplayergamedata_hero.Count; j++)
				{
					if (antiplayergamedata_hero[j].id == heroinfolist[i].heroid)
					{
						antiplayergamedata_hero[j].cfgm = heroinfolist[i].cfgm;
						antiplayergamedata_hero[j].clvl = heroinfolist[i].clvl;
						antiplayergamedata_hero[j].cOlkIdx = heroinfolist[i].colkidx;
						antiplayergamedata_hero[j].unlckd = heroinfolist[i].unlckd;
						antiplayergamedata_hero[j].usdN = heroinfolist[i].usdn;
					}
				}
			}
		}
	}

	public static void GetDataToServe_GameData_Hero(ServeData_GameData_Hero playergamedata_hero, CC_GameManager gamemanager)
	{
		for (int i = 0; i < playergamedata_hero.hInfo.Count; i++)
		{
			for (int j = 0; j < antiplayergamedata_hero.Count; j++)
			{
				if (antiplayergamedata_hero[j].id == playergamedata_hero.hInfo[i].id)
				{
					antiplayergamedata_hero[j] = new AntiCurrentInfo()
					{
						id = playergamedata_hero.hInfo[i].id,
						cfgm = playergamedata_hero.hInfo[i].cfgm,
						clvl = playergamedata_hero.hInfo[i].clvl,
						cOlkIdx = playergamedata_hero.hInfo[i].cOlkIdx,
						unlckd = playergamedata_hero.hInfo[i].unlckd,
						usdN = playergamedata_hero.hInfo[i].usdN,
					};
				}
			}
		}
	}

	public static ServeData_GameData_Hero SetDataToServe_GameData_Hero(CC_GameManager gamemanager)
	{
		ServeData_GameData_Hero ret = new ServeData_GameData_Hero();
		ret.hInfo = new List<CurrentInfo>();
		for (int i = 0; i < antiplayergamedata_hero.Count; i++)
		{
			CurrentInfo temp_data = new CurrentInfo();
			temp_data.cfgm = antiplayergamedata_hero[i].cfgm;
			temp_data.clvl = antiplayergamedata_hero[i].clvl;
			temp_data.cOlkIdx = antiplayergamedata_hero[i].cOlkIdx;
			temp_data.id = antiplayergamedata_hero[i].id;
			temp_data.unlckd = antiplayergamedata_hero[i].unlckd;
			temp_data.usdN = antiplayergamedata_hero[i].usdN;
			ret.hInfo.Add(temp_data);
		}
		return ret;
	}

	public static void RefreshServeDataFromUserDto_Weapon(List<UserWeaponInfoDto> weaponinfolist, CC_GameManager gamemanager)
	{
		if (weaponinfolist.Count == 1)
		{
			for (int j = 0; j < antiplayergamedata_weapon.Count; j++)
			{
				if (antiplayergamedata_weapon[j].id == weaponinfolist[0].weaponid)
				{
					antiplayergamedata_weapon[j].cfgm = weaponinfolist[0].cfgm;
					antiplayergamedata_weapon[j].clvl = weaponinfolist[0].clvl;
					antiplayergamedata_weapon[j].cOlkIdx = weaponinfolist[0].colkidx;
					antiplayergamedata_weapon[j].unlckd = weaponinfolist[0].unlckd;
					antiplayergamedata_weapon[j].usdN = weaponinfolist[0].usdn;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < weaponinfolist.Count; i++)
			{
				for (int j = 0; j < antiplayergamedata_weapon.Count; j++)
				{
					if (antiplayergamedata_weapon[j].id == weaponinfolist[i].weaponid)
					{
						antiplayergamedata_weapon[j].cfgm = weaponinfolist[i].cfgm;
						antiplayergamedata_weapon[j].clvl = weaponinfolist[i].clvl;
						antiplayergamedata_weapon[j].cOlkIdx = weaponinfolist[i].colkidx;
						antiplayergamedata_weapon[j].unlckd = weaponinfolist[i].unlckd;
						antiplayergamedata_weapon[j].usdN = weaponinfolist[i].usdn;
					}
				}
			}
		}
	}

	public static void GetDataToServe_GameData_Weapon(ServeData_GameData_Weapon playergamedata_weapon, CC_GameManager gamemanager)
	{
		for (int i = 0; i < playergamedata_weapon.wInfo.Count; i++)
		{
			for (int j = 0; j < antiplayergamedata_weapon.Count; j++)
			{
				if (antiplayergamedata_weapon[j].id == playergamedata_weapon.wInfo[i].id)
				{
					antiplayergamedata_weapon[j] = new AntiCurrentInfo()
					{
						id = playergamedata_weapon.wInfo[i].id,
						cfgm = playergamedata_weapon.wInfo[i].cfgm,
						clvl = playergamedata_weapon.wInfo[i].clvl,
						cOlkIdx = playergamedata_weapon.wInfo[i].cOlkIdx,
						unlckd = playergamedata_weapon.wInfo[i].unlckd,
						usdN = playergamedata_weapon.wInfo[i].usdN,
					};
				}
			}
		}
	}

	public static ServeData_GameData_Weapon SetDataToServe_GameData_Weapon(CC_GameManager gamemanager)
	{
		ServeData_GameData_Weapon ret = new ServeData_GameData_Weapon();
		ret.wInfo = new List<CurrentInfo>();
		for (int i = 0; i < antiplayergamedata_weapon.Count; i++)
		{
			CurrentInfo temp_data = new CurrentInfo();
			temp_data.id = antiplayergamedata_weapon[i].id;
			temp_data.cfgm = antiplayergamedata_weapon[i].cfgm;
			temp_data.clvl = antiplayergamedata_weapon[i].clvl;
			temp_data.cOlkIdx = antiplayergamedata_weapon[i].cOlkIdx;
			temp_data.unlckd = antiplayergamedata_weapon[i].unlckd;
			temp_data.usdN = antiplayergamedata_weapon[i].usdN;
			ret.wInfo.Add(temp_data);
		}
		return ret;
	}

	public static void RefreshServeDataFromUserDto_HeroOutlook(List<UserSkinInfoDto> skininfolist, CC_GameManager gamemanager)
	{
		if (skininfolist.Count == 1)
		{
			for (int j = 0; j < antiplayergamedata_heroskin.Count; j++)
			{
				if (antiplayergamedata_heroskin[j].ID == skininfolist[0].skinid)
				{
					antiplayergamedata_heroskin[j].cfgm = skininfolist[0].cfgm;
					antiplayergamedata_heroskin[j].clvl = skininfolist[0].clvl;
					antiplayergamedata_heroskin[j].cbtln = skininfolist[0].cbtln;
					antiplayergamedata_heroskin[j].lkd = skininfolist[0].lkd;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < skininfolist.Count; i++)
			{
				for (int j = 0; j < antiplayergamedata_heroskin.Count; j++)
				{
					if (antiplayergamedata_heroskin[j].ID == skininfolist[i].skinid)
					{
						antiplayergamedata_heroskin[j].cfgm = skininfolist[i].cfgm;
						antiplayergamedata_heroskin[j].clvl = skininfolist[i].clvl;
						antiplayergamedata_heroskin[j].cbtln = skininfolist[i].cbtln;
						antiplayergamedata_heroskin[j].lkd = skininfolist[i].lkd;
						break;
					}
				}
			}
		}
	}

	public static void GetDataToServe_GameData_HeroOutlook(ServeData_GameData_HeroOutlook playergamedata_herooutlook, CC_GameManager gamemanager)
	{
		for (int i = 0; i < playergamedata_herooutlook.hOInf.Count; i++)
		{
			int index = gamemanager.OutlookIndex_To_ArrayListIndex(playergamedata_herooutlook.hOInf[i].ID);
			if (index == -1)
				continue;

			antiplayergamedata_heroskin[index].cfgm = playergamedata_herooutlook.hOInf[i].cfgm;
			antiplayergamedata_heroskin[index].clvl = playergamedata_herooutlook.hOInf[i].clvl;
			antiplayergamedata_heroskin[index].cbtln = playergamedata_herooutlook.hOInf[i].cbtln;
			antiplayergamedata_heroskin[index].ID = playergamedata_herooutlook.hOInf[i].ID;
			antiplayergamedata_heroskin[index].lkd = playergamedata_herooutlook.hOInf[i].lkd;
		}
	}

	public static ServeData_GameData_HeroOutlook SetDataToServe_GameData_HeroOutlook(CC_GameManager gamemanager)
	{
		ServeData_GameData_HeroOutlook ret = new ServeData_GameData_HeroOutlook();
		ret.hOInf = new List<CurrentOutlookInfo>();
		for (int i = 0; i < antiplayergamedata_heroskin.Count; i++)
		{
			CurrentOutlookInfo temp_data = new CurrentOutlookInfo();
			temp_data.cfgm = antiplayergamedata_heroskin[i].cfgm;
			temp_data.clvl = antiplayergamedata_heroskin[i].clvl;
			temp_data.cbtln = antiplayergamedata_heroskin[i].cbtln;
			temp_data.ID = antiplayergamedata_heroskin[i].ID;
			temp_data.lkd = antiplayergamedata_heroskin[i].lkd;
			ret.hOInf.Add(temp_data);
		}
		return ret;
	}

	public static void RefreshServeDataFromUserDto_Career(List<UserCareerDto> careerlist)
	{
		if (careerlist.Count == 1)
		{
			if (careerlist[0].careerid / 100 == 3)
			{
				playergamedata_careerlvl_300.ulcklvl = 0;
				for (int i = 0; i < playergamedata_careerlvl_300.lvl.Count; i++)
				{
					if (playergamedata_careerlvl_300.lvl[i].careerid == careerlist[0].careerid)
					{
						CareerLevelDataBase temp_switch = new CareerLevelDataBase()
						{
							careerid = careerlist[0].careerid,
							frgmget = careerlist[0].rewardstatus,
							unlocked = careerlist[0].unlocked,
							strget = new List<int>(3) { careerlist[0].starstatus < 1 ? 0 : 1, careerlist[0].starstatus < 2 ? 0 : 1, careerlist[0].starstatus < 3 ? 0 : 1 },
						};
						playergamedata_careerlvl_300.lvl[i] = temp_switch;
					}
					playergamedata_careerlvl_300.ulcklvl += playergamedata_careerlvl_300.lvl[i].unlocked;
				}
				playergamedata_careerlvl_300.ulcklvl++;
			}
			else if (careerlist[0].careerid / 100 == 2)
			{
				playergamedata_careerlvl_200.ulcklvl = 0;
				for (int i = 0; i < playergamedata_careerlvl_200.lvl.Count; i++)
				{
					if (playergamedata_careerlvl_200.lvl[i].careerid == careerlist[0].careerid)
					{
						CareerLevelDataBase temp_switch = new CareerLevelDataBase()
						{
							careerid = careerlist[0].careerid,
							frgmget = careerlist[0].rewardstatus,
							unlocked = careerlist[0].unlocked,
							strget = new List<int>(3) { careerlist[0].starstatus < 1 ? 0 : 1, careerlist[0].starstatus < 2 ? 0 : 1, careerlist[0].starstatus < 3 ? 0 : 1 },
						};
						playergamedata_careerlvl_200.lvl[i] = temp_switch;
					}
					playergamedata_careerlvl_200.ulcklvl += playergamedata_careerlvl_200.lvl[i].unlocked;
				}
				playergamedata_careerlvl_200.ulcklvl++;
			}
			else if (careerlist[0].careerid / 100 == 1)
			{
				playergamedata_careerlvl_100.ulcklvl = 0;
				for (int i = 0; i < playergamedata_careerlvl_100.lvl.Count; i++)
				{
					if (playergamedata_careerlvl_100.lvl[i].careerid == careerlist[0].careerid)
					{
						CareerLevelDataBase temp_switch = new CareerLevelDataBase()
						{
							careerid = careerlist[0].careerid,
							frgmget = careerlist[0].rewardstatus,
							unlocked = careerlist[0].unlocked,
							strget = new List<int>(3) { careerlist[0].starstatus < 1 ? 0 : 1, careerlist[0].starstatus < 2 ? 0 : 1, careerlist[0].starstatus < 3 ? 0 : 1 },
						};
						playergamedata_careerlvl_100.lvl[i] = temp_switch;
					}
					playergamedata_careerlvl_100.ulcklvl += playergamedata_careerlvl_100.lvl[i].unlocked;
				}
				playergamedata_careerlvl_100.ulcklvl++;
			}
		}
		else
		{
			ServeData_GameData_CareerLevel lvltemp_100 = new ServeData_GameData_CareerLevel();
			lvltemp_100.lvl = new List<CareerLevelDataBase>();
			ServeData_GameData_CareerLevel lvltemp_200 = new ServeData_GameData_CareerLevel();
			lvltemp_200.lvl = new List<CareerLevelDataBase>();
			ServeData_GameData_CareerLevel lvltemp_300 = new ServeData_GameData_CareerLevel();
			lvltemp_300.lvl = new List<CareerLevelDataBase>();
			List<UserCareerDto> tempList = careerlist.OrderBy(e => e.careerid).ToList();
			careerlist = tempList;
			for (int i = 0; i < careerlist.Count; i++)
			{
				int j = careerlist[i].careerid;
				if (j % 100 > 0 && j % 100 <= 12)
				{
					CareerLevelDataBase temp_switch;
					temp_switch = new CareerLevelDataBase()
					{
						careerid = careerlist[i].careerid,
						frgmget = careerlist[i].rewardstatus,
						unlocked = careerlist[i].unlocked,
						strget = new List<int>(3) { careerlist[i].starstatus < 1 ? 0 : 1, careerlist[i].starstatus < 2 ? 0 : 1, careerlist[i].starstatus < 3 ? 0 : 1 },
					};
					if (careerlist[i].careerid / 100 == 3)
					{
						lvltemp_300.lvl.Add(temp_switch);
						lvltemp_300.ulcklvl += careerlist[i].unlocked == 1 ? 1 : 0;
					}
					else if (careerlist[i].careerid / 100 == 2)
					{
						lvltemp_200.lvl.Add(temp_switch);
						lvltemp_200.ulcklvl += careerlist[i].unlocked == 1 ? 1 : 0;
					}
					else if(careerlist[i].careerid / 100 == 1)
					{
						lvltemp_100.lvl.Add(temp_switch);
						lvltemp_100.ulcklvl += careerlist[i].unlocked == 1 ? 1 : 0;
					}
				}
			}
			lvltemp_300.ulcklvl++;
			lvltemp_200.ulcklvl++;
			lvltemp_100.ulcklvl++;

			GetDataToServe_GameData_Careerlevel_100(lvltemp_100);
			GetDataToServe_GameData_Careerlevel_200(lvltemp_200);
			GetDataToServe_GameData_Careerlevel_300(lvltemp_300);
		}
	}
	public static void GetDataToServe_GameData_Careerlevel_100(ServeData_GameData_CareerLevel content)
	{
		if (content != null && content.lvl != null)
		{
			for (int i = 0; i < content.lvl.Count; i++)
			{
				if (content.lvl[i].strget[0] == 1 && content.lvl[i].strget[1] == 1 && content.lvl[i].strget[2] == 1)
				{
					content.lvl[i].frgmget = 1;
				}
			}
		}
		playergamedata_careerlvl_100 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_100.lvl = content.lvl;
		playergamedata_careerlvl_100.ulcklvl = content.ulcklvl;
	}
	public static ServeData_GameData_CareerLevel SetDataToServe_GameData_Careerlevel_100()
	{
		ServeData_GameData_CareerLevel ret = new ServeData_GameData_CareerLevel();
		if (playergamedata_careerlvl_100 != null)
		{
			ret.lvl = (playergamedata_careerlvl_100.lvl);
			ret.ulcklvl = playergamedata_careerlvl_100.ulcklvl;
		}
		return ret;
	}

	public static void GetDataToServe_GameData_Careerlevel_200(ServeData_GameData_CareerLevel content)
	{
		if (content != null && content.lvl != null)
		{
			for (int i = 0; i < content.lvl.Count; i++)
			{
				if (content.lvl[i].strget[0] == 1 && content.lvl[i].strget[1] == 1 && content.lvl[i].strget[2] == 1)
				{
					content.lvl[i].frgmget = 1;
				}
			}
		}
		playergamedata_careerlvl_200 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_200.lvl = content.lvl;
		playergamedata_careerlvl_200.ulcklvl = content.ulcklvl;
	}

	public static ServeData_GameData_CareerLevel SetDataToServe_GameData_Careerlevel_200()
	{
		ServeData_GameData_CareerLevel ret = new ServeData_GameData_CareerLevel();
		if (playergamedata_careerlvl_200 != null)
		{
			ret.lvl = (playergamedata_careerlvl_200.lvl);
			ret.ulcklvl = playergamedata_careerlvl_200.ulcklvl;
		}
		return ret;
	}

	public static void GetDataToServe_GameData_Careerlevel_300(ServeData_GameData_CareerLevel content)
	{
		if (content != null && content.lvl != null)
		{
			for (int i = 0; i < content.lvl.Count; i++)
			{
				if (content.lvl[i].strget[0] == 1 && content.lvl[i].strget[1] == 1 && content.lvl[i].strget[2] == 1)
				{
					content.lvl[i].frgmget = 1;
				}
			}
		}
		playergamedata_careerlvl_300 = new ServeData_AntiGameData_CareerLevel();
		playergamedata_careerlvl_300.lvl = content.lvl;
		playergamedata_careerlvl_300.ulcklvl = content.ulcklvl;
	}
	public static ServeData_GameData_CareerLevel SetDataToServe_GameData_Careerlevel_300()
	{
		ServeData_GameData_CareerLevel ret = new ServeData_GameData_CareerLevel();
		if (playergamedata_careerlvl_300 != null)
		{
			ret.lvl = (playergamedata_careerlvl_300.lvl);
			ret.ulcklvl = playergamedata_careerlvl_300.ulcklvl;
		}
		return ret;
	}

	public static bool RefreshServeDataFromUserDto_ArenaUserSort(UserSortDtoRet list)
	{
		if (list.members == null)
			return false;

		list.members = SortArenaListToArray(list.members);

		if (list.sortdate == GameTimeSingleton.DateOfYear(GameTimeSingleton.today()))
		{
			playergamedata_arena_usersortlist = new List<ServeData_AntiUserSortDtoRet>();
		}
		if (list.sortdate == GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()))
		{
			lastplayergamedata_arena_usersortlist = new List<ServeData_AntiUserSortDtoRet>();
		}
		for (int i = 0; i < list.members.Length; i++)
		{
			ServeData_AntiUserSortDtoRet temp_ = null;
			temp_ = new ServeData_AntiUserSortDtoRet()
			{
				uid = list.members[i].baseinfo.uid,
				sortdate = list.sortdate == null ? 0 : (int)list.sortdate,
				groupid = list.groupid == null ? 0 : (int)list.groupid,
				sequenceid = list.sequenceid == null ? 0 : (int)list.sequenceid,
				m_rank = i,
				value = new ServeData_AntiUserSortValueDto()
				{
					deviceid = list.members[i].baseinfo.deviceid,
					nickname = list.members[i].baseinfo.nickname,
					avatarid = list.members[i].baseinfo.aid == null ? 100101 : (int)list.members[i].baseinfo.aid,
					countdowntimer = list.members[i].sortdata.countdowntimer,
					killherotimes = list.members[i].sortdata.killherotimes,
					assistanttimes = list.members[i].sortdata.assistanttimes,
					diedtimes = list.members[i].sortdata.diedtimes,
					wintimes = list.members[i].sortdata.wintimes,
					winflagtimes = list.members[i].sortdata.winflagtimes,
					rewardsstatus = list.members[i].sortdata.rewardsstatus,
					arenatier = list.members[i].sortdata.arenatier,
					battletimes = list.members[i].sortdata.battletimes,
				},
			};

			if (list.sortdate == GameTimeSingleton.DateOfYear(GameTimeSingleton.today()))
			{
				playergamedata_arena_usersortlist.Add(temp_);
			}
			else if (list.sortdate == GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()))
			{
				lastplayergamedata_arena_usersortlist.Add(temp_);
			}
		}

		return true;
	}

	public static UserSortNumbers[] SortArenaListToArray(UserSortNumbers[] list)
	{
		UserSortNumbers[] temp_Array = ((UserSortNumbers[])list.OrderByDescending(e => e.sortdata.assistanttimes).ToArray());
		temp_Array = ((UserSortNumbers[])temp_Array.OrderByDescending(e => e.sortdata.killherotimes).ToArray());
		temp_Array = ((UserSortNumbers[])temp_Array.OrderByDescending(e => e.sortdata.wintimes).ToArray());

		return temp_Array;
	}
	public static List<ServeData_AntiUserSortDtoRet> SortArenaListToList(List<ServeData_AntiUserSortDtoRet> list)
	{
		List<ServeData_AntiUserSortDtoRet> temp_List = ((List<ServeData_AntiUserSortDtoRet>)list.OrderByDescending(e => (int)e.value.assistanttimes).ToList());
		temp_List = ((List<ServeData_AntiUserSortDtoRet>)temp_List.OrderByDescending(e => (int)e.value.killherotimes).ToList());
		temp_List = ((List<ServeData_AntiUserSortDtoRet>)temp_List.OrderByDescending(e => (int)e.value.wintimes).ToList());
		for (int i = 0; i < temp_List.Count; i++)
		{
			temp_List[i].m_rank = i;
		}
		return temp_List;
	}

	public static bool RefreshServeDataFromIserDto_UserArenaInfo(long uid, UserSortValueDto sortvalue, int? date, int? type, int? groupid, int? sequenceid)
	{
		if (playergamedata_arena_cup == null)
		{
			playergamedata_arena_cup = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (lastplayergamedata_arena_cup == null)
		{
			lastplayergamedata_arena_cup = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (playergamedata_arena_boss == null)
		{
			playergamedata_arena_boss = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (lastplayergamedata_arena_boss == null)
		{
			lastplayergamedata_arena_boss = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (playergamedata_arena_pennon == null)
		{
			playergamedata_arena_pennon = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (lastplayergamedata_arena_pennon == null)
		{
			lastplayergamedata_arena_pennon = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (playergamedata_arena_tug == null)
		{
			playergamedata_arena_tug = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (lastplayergamedata_arena_tug == null)
		{
			lastplayergamedata_arena_tug = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (playergamedata_arena_landlord == null)
		{
			playergamedata_arena_landlord = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}

		if (lastplayergamedata_arena_landlord == null)
		{
			lastplayergamedata_arena_landlord = new ServeData_AntiUserSortDtoRet()
			{
				sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
				value = new ServeData_AntiUserSortValueDto(),
			};
		}
		if (uid == PlayerSingleton.player_UID)
		{
			int today = GameTimeSingleton.DateOfYear(GameTimeSingleton.today());
			int yesterday = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday());
			ServeData_AntiUserSortDtoRet temp_DtoRet = new ServeData_AntiUserSortDtoRet()
			{
				uid = uid,
				sortdate = date == null ? 0 : (int)date,
				groupid = groupid == null ? 0 : (int)groupid,
				sequenceid = sequenceid == null ? 0 : (int)sequenceid,
				value = new ServeData_AntiUserSortValueDto()
				{
					battletimes = (int)sortvalue.battletimes,
					wintimes = (int)sortvalue.wintimes,
					winflagtimes = (int)sortvalue.winflagtimes,
					killherotimes = (int)sortvalue.killherotimes,
					diedtimes = (int)sortvalue.diedtimes,
					assistanttimes = (int)sortvalue.assistanttimes,
					arenatier = (int)sortvalue.arenatier,
					rewardsstatus = (int)sortvalue.rewardsstatus,
					countdowntimer = sortvalue.countdowntimer,
					deviceid = sortvalue.deviceid,
					nickname = sortvalue.nickname,
					avatarid = sortvalue.avatarid,
				},
			};
			if (date == today)
			{
				if (type == 1)
				{
					playergamedata_arena_cup = temp_DtoRet;
				}
				else if (type == 5)
				{
					playergamedata_arena_boss = temp_DtoRet;
				}
				else if (type == 4)
				{
					playergamedata_arena_pennon = temp_DtoRet;
				}
				else if (type == 2)
				{
					playergamedata_arena_landlord = temp_DtoRet;
				}
				else if (type == 3)
				{
					playergamedata_arena_tug = temp_DtoRet;
				}

				if (playergamedata_arena_usersortlist != null)
				{
					for (int i = 0; i < playergamedata_arena_usersortlist.Count; i++)
					{
						if (playergamedata_arena_usersortlist[i].uid == PlayerSingleton.player_UID)
						{
							playergamedata_arena_usersortlist[i] = temp_DtoRet;
							break;
						}
					}
				}
			}
			else if (date == yesterday)
			{
				if (type == 1)
				{
					lastplayergamedata_arena_cup = temp_DtoRet;
				}
				else if (type == 5)
				{
					lastplayergamedata_arena_boss = temp_DtoRet;
				}
				else if (type == 4)
				{
					lastplayergamedata_arena_pennon = temp_DtoRet;
				}
				else if (type == 2)
				{
					lastplayergamedata_arena_landlord = temp_DtoRet;
				}
				else if (type == 3)
				{
					lastplayergamedata_arena_tug = temp_DtoRet;
				}
			}
		}

		return true;
	}

	public static void GetDataToServe_GameData_lastJJC2v2Ranking(ServeData_JJCRankingBase content)
	{
		antiplayergamedata_lastjjc2v2Ranking = content;
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_lastJJC2v2Ranking()
	{
		return antiplayergamedata_lastjjc2v2Ranking;
	}

	public static void GetDataToServe_GameData_JJC2v2Ranking(ServeData_JJCRankingBase content)
	{
		if (content != null)
		{
			antiplayergamedata_jjc2v2Ranking = new ServeData_AntiJJCRankingBase()
			{
				rkid = content.rkid,
				win = content.win,
				lose = content.lose,
				tie = content.tie,
				kill = content.kill,
				death = content.death,
				suicide = content.suicide,
				tierId = content.tierId,
				type = content.type,
				open = content.open,
				stmp = content.stmp,
				rfstm = content.rfstm,
				maxtier = content.maxtier,
				mtkt = content.mtkt,
				num = content.num,
				got = content.got,
			};
		}
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_JJC2v2Ranking()
	{
		if (antiplayergamedata_jjc2v2Ranking != null)
		{
			ServeData_JJCRankingBase ret = new ServeData_JJCRankingBase()
			{
				rkid = antiplayergamedata_jjc2v2Ranking.rkid,
				win = antiplayergamedata_jjc2v2Ranking.win,
				lose = antiplayergamedata_jjc2v2Ranking.lose,
				tie = antiplayergamedata_jjc2v2Ranking.tie,
				kill = antiplayergamedata_jjc2v2Ranking.kill,
				death = antiplayergamedata_jjc2v2Ranking.death,
				suicide = antiplayergamedata_jjc2v2Ranking.suicide,
				tierId = antiplayergamedata_jjc2v2Ranking.tierId,
				type = antiplayergamedata_jjc2v2Ranking.type,
				open = antiplayergamedata_jjc2v2Ranking.open,
				stmp = antiplayergamedata_jjc2v2Ranking.stmp,
				rfstm = antiplayergamedata_jjc2v2Ranking.rfstm,
				mtkt = antiplayergamedata_jjc2v2Ranking.mtkt,
				num = antiplayergamedata_jjc2v2Ranking.num,
				maxtier = antiplayergamedata_jjc2v2Ranking.maxtier,
				got = antiplayergamedata_jjc2v2Ranking.got,
			};
			return ret;
		}
		return null;
	}

	public static void GetDataToServe_GameData_lastJJC1v2Ranking(ServeData_JJCRankingBase content)
	{
		antiplayergamedata_lastjjc1v2Ranking = content;
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_lastJJC1v2Ranking()
	{
		return antiplayergamedata_lastjjc1v2Ranking;
	}

	public static void GetDataToServe_GameData_JJC1v2Ranking(ServeData_JJCRankingBase content)
	{
		if (content != null)
		{
			antiplayergamedata_jjc1v2Ranking = new ServeData_AntiJJCRankingBase()
			{
				rkid = content.rkid,
				win = content.win,
				lose = content.lose,
				tie = content.tie,
				kill = content.kill,
				death = content.death,
				suicide = content.suicide,
				tierId = content.tierId,
				type = content.type,
				open = content.open,
				stmp = content.stmp,
				rfstm = content.rfstm,
				maxtier = content.maxtier,
				mtkt = content.mtkt,
				num = content.num,
				got = content.got,
			};
		}
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_JJC1v2Ranking()
	{
		if (antiplayergamedata_jjc1v2Ranking != null)
		{
			ServeData_JJCRankingBase ret = new ServeData_JJCRankingBase()
			{
				rkid = antiplayergamedata_jjc1v2Ranking.rkid,
				win = antiplayergamedata_jjc1v2Ranking.win,
				lose = antiplayergamedata_jjc1v2Ranking.lose,
				tie = antiplayergamedata_jjc1v2Ranking.tie,
				kill = antiplayergamedata_jjc1v2Ranking.kill,
				death = antiplayergamedata_jjc1v2Ranking.death,
				suicide = antiplayergamedata_jjc1v2Ranking.suicide,
				tierId = antiplayergamedata_jjc1v2Ranking.tierId,
				type = antiplayergamedata_jjc1v2Ranking.type,
				open = antiplayergamedata_jjc1v2Ranking.open,
				num = antiplayergamedata_jjc1v2Ranking.num,
				stmp = antiplayergamedata_jjc1v2Ranking.stmp,
				rfstm = antiplayergamedata_jjc1v2Ranking.rfstm,
				maxtier = antiplayergamedata_jjc1v2Ranking.maxtier,
				mtkt = antiplayergamedata_jjc1v2Ranking.mtkt,
				got = antiplayergamedata_jjc1v2Ranking.got,
			};
			return ret;
		}
		return null;
	}

	public static void GetDataToServe_GameData_lastJJC1v1Ranking(ServeData_JJCRankingBase content)
	{
		antiplayergamedata_lastjjc1v1Ranking = content;
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_lastJJC1v1Ranking()
	{
		return antiplayergamedata_lastjjc1v1Ranking;
	}

	public static void GetDataToServe_GameData_JJC1v1Ranking(ServeData_JJCRankingBase content)
	{
		if (content != null)
		{
			antiplayergamedata_jjc1v1Ranking = new ServeData_AntiJJCRankingBase()
			{
				rkid = content.rkid,
				win = content.win,
				lose = content.lose,
				tie = content.tie,
				kill = content.kill,
				death = content.death,
				suicide = content.suicide,
				tierId = content.tierId,
				type = content.type,
				open = content.open,
				stmp = content.stmp,
				rfstm = content.rfstm,
				maxtier = content.maxtier,
				mtkt = content.mtkt,
				num = content.num,
				got = content.got,
			};
		}
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_JJC1v1Ranking()
	{
		if (antiplayergamedata_jjc1v1Ranking != null)
		{
			ServeData_JJCRankingBase ret = new ServeData_JJCRankingBase()
			{
				rkid = antiplayergamedata_jjc1v1Ranking.rkid,
				win = antiplayergamedata_jjc1v1Ranking.win,
				lose = antiplayergamedata_jjc1v1Ranking.lose,
				tie = antiplayergamedata_jjc1v1Ranking.tie,
				kill = antiplayergamedata_jjc1v1Ranking.kill,
				death = antiplayergamedata_jjc1v1Ranking.death,
				suicide = antiplayergamedata_jjc1v1Ranking.suicide,
				tierId = antiplayergamedata_jjc1v1Ranking.tierId,
				type = antiplayergamedata_jjc1v1Ranking.type,
				open = antiplayergamedata_jjc1v1Ranking.open,
				num = antiplayergamedata_jjc1v1Ranking.num,
				stmp = antiplayergamedata_jjc1v1Ranking.stmp,
				rfstm = antiplayergamedata_jjc1v1Ranking.rfstm,
				maxtier = antiplayergamedata_jjc1v1Ranking.maxtier,
				mtkt = antiplayergamedata_jjc1v1Ranking.mtkt,
				got = antiplayergamedata_jjc1v1Ranking.got,
			};
			return ret;
		}
		return null;
	}

	public static void GetDataToServe_GameData_lastJJCBossRanking(ServeData_JJCRankingBase content)
	{
		antiplayergamedata_lastjjcBossRanking = content;
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_lastJJCBossRanking()
	{
		return antiplayergamedata_lastjjcBossRanking;
	}

	public static void GetDataToServe_GameData_JJCBossRanking(ServeData_JJCRankingBase content)
	{
		if (content != null)
		{
			antiplayergamedata_jjcBossRanking = new ServeData_AntiJJCRankingBase()
			{
				rkid = content.rkid,
				win = content.win,
				lose = content.lose,
				tie = content.tie,
				kill = content.kill,
				death = content.death,
				suicide = content.suicide,
				tierId = content.tierId,
				type = content.type,
				open = content.open,
				stmp = content.stmp,
				rfstm = content.rfstm,
				maxtier = content.maxtier,
				mtkt = content.mtkt,
				num = content.num,
				got = content.got,
			};
		}
	}

	public static ServeData_JJCRankingBase SetDataToServe_GameData_JJCBossRanking()
	{
		if (antiplayergamedata_jjcBossRanking != null)
		{
			ServeData_JJCRankingBase ret = new ServeData_JJCRankingBase()
			{
				rkid = antiplayergamedata_jjcBossRanking.rkid,
				win = antiplayergamedata_jjcBossRanking.win,
				lose = antiplayergamedata_jjcBossRanking.lose,
				tie = antiplayergamedata_jjcBossRanking.tie,
				kill = antiplayergamedata_jjcBossRanking.kill,
				death = antiplayergamedata_jjcBossRanking.death,
				suicide = antiplayergamedata_jjcBossRanking.suicide,
				tierId = antiplayergamedata_jjcBossRanking.tierId,
				type = antiplayergamedata_jjcBossRanking.type,
				open = antiplayergamedata_jjcBossRanking.open,
				num = antiplayergamedata_jjcBossRanking.num,
				stmp = antiplayergamedata_jjcBossRanking.stmp,
				rfstm = antiplayergamedata_jjcBossRanking.rfstm,
				maxtier = antiplayergamedata_jjcBossRanking.maxtier,
				mtkt = antiplayergamedata_jjcBossRanking.mtkt,
				got = antiplayergamedata_jjcBossRanking.got,
			};
			return ret;
		}
		return null;
	}

	public static void GetDataToServe_GameData_EventReward_XiuXian(ServeData_EventRewardBase content)
	{
		if (content != null)
		{
			antiplayergamedata_eventReward_XiuXian = new ServeData_AntiEventRewardBase()
			{
				got = content.got,
				dayid = content.dayid,
			};
		}
		else
		{
			antiplayergamedata_eventReward_XiuXian = new ServeData_AntiEventRewardBase()
			{
				got = 0,
				dayid = GameTimeSingleton.today().DayOfYear,
			};
		}
	}

	public static ServeData_EventRewardBase SetDataToServe_GameData_EventReward_XiuXian()
	{
		ServeData_EventRewardBase ret = new ServeData_EventRewardBase()
		{
			got = 0,
			dayid = GameTimeSingleton.today().DayOfYear,
		};
		if (antiplayergamedata_eventReward_XiuXian != null)
		{
			ret = new ServeData_EventRewardBase()
			{
				got = antiplayergamedata_eventReward_XiuXian.got,
				dayid = antiplayergamedata_eventReward_XiuXian.dayid,
			};
		}
		return ret;
	}

	public static void GetDataToServe_GameData_EventReward_Cup(ServeData_EventRewardBase content)
	{
		if (content != null)
		{
			antiplayergamedata_eventReward_Cup = new ServeData_AntiEventRewardBase()
			{
				got = content.got,
				dayid = content.dayid,
			};
		}
		else
		{
			antiplayergamedata_eventReward_Cup = new ServeData_AntiEventRewardBase()
			{
				got = 0,
				dayid = GameTimeSingleton.today().DayOfYear,
			};
		}
	}

	public static ServeData_EventRewardBase SetDataToServe_GameData_EventReward_Cup()
	{
		ServeData_EventRewardBase ret = new ServeData_EventRewardBase()
		{
			got = 0,
			dayid = GameTimeSingleton.today().DayOfYear,
		};
		if (antiplayergamedata_eventReward_Cup != null)
		{
			ret = new ServeData_EventRewardBase()
			{
				got = antiplayergamedata_eventReward_Cup.got,
				dayid = antiplayergamedata_eventReward_Cup.dayid,
			};
		}
		return ret;
	}

	public static void GetDataToServe_GameData_EventReward_JJC(ServeData_EventRewardBase content)
	{
		if (content != null)
		{
			antiplayergamedata_eventReward_JJC = new ServeData_AntiEventRewardBase()
			{
				got = content.got,
				dayid = content.dayid,
			};
		}
		else
		{
			antiplayergamedata_eventReward_JJC = new ServeData_AntiEventRewardBase()
			{
				got = 0,
				dayid = GameTimeSingleton.today().DayOfYear,
			};
		}
	}

	public static ServeData_EventRewardBase SetDataToServe_GameData_EventReward_JJC()
	{
		ServeData_EventRewardBase ret = new ServeData_EventRewardBase()
		{
			got = 0,
			dayid = GameTimeSingleton.today().DayOfYear,
		};
		if (antiplayergamedata_eventReward_JJC != null)
		{
			ret = new ServeData_EventRewardBase()
			{
				got = antiplayergamedata_eventReward_JJC.got,
				dayid = antiplayergamedata_eventReward_JJC.dayid,
			};
		}
		return ret;
	}

	public static void SetTodayFreeId()
	{
		PlayerPrefs.SetInt("TodayFreeId", antiUserClaimInfo.freeId);
	}
	public static void GetTodayFreeId()
	{
		antiUserClaimInfo.freeId = PlayerPrefs.GetInt("TodayFreeId", 0);
	}

	public static void RefreshServeDataFromUserDto_Claim(List<NormalizedUserClaimDto> claimlist)
	{
		#region ÂØπclaimlistÊéíÂ∫è
		int minIndex = 0;
		for (int i = 0; i < claimlist.Count - 1; i++)
		{
			minIndex = i;
			for (int j = i + 1; j < claimlist.Count; j++)
			{
				if (claimlist[j].claimid < claimlist[minIndex].claimid)
				{
					minIndex = j;
				}
			}
			NormalizedUserClaimDto temp = claimlist[minIndex];
			claimlist[minIndex] = claimlist[i];
			claimlist[i] = temp;
		}
		#endregion
		if (antiUserClaimInfo == null || antiUserClaimInfo.claims == null || antiUserClaimInfo.claims.Count < 1)
		{
			// Nothing held here yet (a new start): the server's claims are taken as they are.
			if (claimlist.Count < 1)
				return;
			GetAntiData_Claim(new NormalizedUserClaimInfo() { claims = claimlist });
		}
		antiUserClaimInfo.days = 0;
		for (int i = 0; i < antiUserClaimInfo.claims.Count; i++)
		{
			for (int j = 0; j < claimlist.Count; j++)
			{
				if (antiUserClaimInfo.claims[i].claimid == claimlist[j].claimid)
				{
					antiUserClaimInfo.claims[i].claimdayofyear = claimlist[j].claimdayofyear;
					antiUserClaimInfo.claims[i].rewardid = claimlist[j].rewardid;
					antiUserClaimInfo.claims[i].rewardnum = claimlist[j].rewardnum;
					antiUserClaimInfo.claims[i].rewardstatus = claimlist[j].rewardstatus;
				}
			}
			if (antiUserClaimInfo.claims[i].rewardstatus == 1)
			{
				antiUserClaimInfo.days++;
			}
		}
		antiUserClaimInfo.deltaDaysFromFirstSign = GameTimeSingleton.DeltaDayBetweenDateOfYear((int)antiUserClaimInfo.claims[0].claimdayofyear, GameTimeSingleton.DateOfYear(GameTimeSingleton.today()));
	}

	public static NormalizedUserClaimInfo SetAntiToNormalized_Claim()
	{
		NormalizedUserClaimInfo ret = new NormalizedUserClaimInfo()
		{
			days = antiUserClaimInfo.days,
			got = antiUserClaimInfo.got,
			deltaDaysFromFirstSign = antiUserClaimInfo.deltaDaysFromFirstSign,
			freeId = antiUserClaimInfo.freeId,
			claims = new List<NormalizedUserClaimDto>(),
		};
		for (int i = 0; i < antiUserClaimInfo.claims.Count; i++)
		{
			NormalizedUserClaimDto temp_dto = new NormalizedUserClaimDto
			{
				claimid = antiUserClaimInfo.claims[i].claimid,
				claimdayofyear = antiUserClaimInfo.claims[i].claimdayofyear,
				rewardid = antiUserClaimInfo.claims[i].rewardid,
				rewardnum = antiUserClaimInfo.claims[i].rewardnum,
				rewardstatus = antiUserClaimInfo.claims[i].rewardstatus
			};
			ret.claims.Add(temp_dto);
		}
		return ret;
	}

	public static void GetAntiData_Claim(NormalizedUserClaimInfo normalclaim)
	{
		antiUserClaimInfo = new AntiUserClaimInfo()
		{
			days = normalclaim.days,
			got = normalclaim.got,
			deltaDaysFromFirstSign = normalclaim.deltaDaysFromFirstSign,
			freeId = normalclaim.freeId,
			claims = new List<AntiUserClaimDto>()
		};
		for (int i = 0; i < normalclaim.claims.Count; i++)
		{
			AntiUserClaimDto temp_switch = new AntiUserClaimDto
			{
				claimid = normalclaim.claims[i].claimid,
				claimdayofyear = normalclaim.claims[i].claimdayofyear,
				rewardid = normalclaim.claims[i].rewardid,
				rewardnum = normalclaim.claims[i].rewardnum,
				rewardstatus = normalclaim.claims[i].rewardstatus
			};
			antiUserClaimInfo.claims.Add(temp_switch);
		}
	}

	public static bool RefreshServeDataFromUserDto_Cup(List<UserCupDto> cupinfo, CC_GameManager gamemanager)
	{
		int crrt_seasonid = GameTimeSingleton.DeltaDayBetweenDateOfYear(gamemanager.firstCupSeasonDateId, GameTimeSingleton.DateOfYear(GameTimeSingleton.today())) / 7;

		for (int i = 0; i < cupinfo.Count; i++)
		{
			if (cupinfo[i].seasonid == crrt_seasonid)
			{
				ServeData_AntiCupSeasonDataBase temp_data = new ServeData_AntiCupSeasonDataBase()
				{
					seasonid = cupinfo[i].seasonid,
					maxcuptier = cupinfo[i].maxcuptier,
					btlnum = cupinfo[i].btlnum,
					winnum = cupinfo[i].winnum,
					fvrthero = cupinfo[i].fvrthero,
					fvrtwp = cupinfo[i].fvrtwp,
					skingot = cupinfo[i].skingotstatus,
					dmndgot = cupinfo[i].dmndgotstatus,
					sttlmtch = cupinfo[i].sttlmtch,
					doublecardnum = cupinfo[i].doublecardnum == null ? 0 : (int)cupinfo[i].doublecardnum,
					triplecardnum = cupinfo[i].triplecardnum == null ? 0 : (int)cupinfo[i].triplecardnum,
					crrtmultiple = cupinfo[i].crrtmultiple == null ? 0 : (int)cupinfo[i].crrtmultiple,
					endtimestamp = cupinfo[i].endtimestamp == null ? 0 : (long)(int)cupinfo[i].endtimestamp,
				};
				antiplayergamedata_cupSeasonData = temp_data;
			}
			else if(cupinfo[i].seasonid == crrt_seasonid - 1)
			{
				ServeData_CupSeasonDataBase temp_data = new ServeData_CupSeasonDataBase()
				{
					seasonid = cupinfo[i].seasonid,
					maxcuptier = cupinfo[i].maxcuptier,
					btlnum = cupinfo[i].btlnum,
					winnum = cupinfo[i].winnum,
					fvrthero = cupinfo[i].fvrthero,
					fvrtwp = cupinfo[i].fvrtwp,
					skingot = cupinfo[i].skingotstatus,
					dmndgot = cupinfo[i].dmndgotstatus,
					sttlmtch = cupinfo[i].sttlmtch,
					doublecardnum = cupinfo[i].doublecardnum == null ? 0 : (int)cupinfo[i].doublecardnum,
					triplecardnum = cupinfo[i].triplecardnum == null ? 0 : (int)cupinfo[i].triplecardnum,
					crrtmultiple = cupinfo[i].crrtmultiple == null ? 0 : (int)cupinfo[i].crrtmultiple,
					endtimestamp = cupinfo[i].endtimestamp == null ? 0 : (int)cupinfo[i].endtimestamp,
				};
				playergamedata_lastcupSeasonData = temp_data;
			}
		}
		return true;
	}

	public static void GetDataToServe_GameData_CupSeason(ServeData_CupSeasonDataBase content)
	{
		if (content != null)
		{
			antiplayergamedata_cupSeasonData = new ServeData_AntiCupSeasonDataBase()
			{
				seasonid = content.seasonid,
				maxcuptier = content.maxcuptier,
				btlnum = content.btlnum,
				winnum = content.winnum,
				fvrthero = content.fvrthero,
				fvrtwp = content.fvrtwp,
				skingot = content.skingot,
				dmndgot = content.dmndgot,
				sttlmtch = content.sttlmtch,
				doublecardnum = content.doublecardnum,
				triplecardnum = content.triplecardnum,
				crrtmultiple = content.crrtmultiple,
				endtimestamp = content.endtimestamp
			};
		}
		else
		{
			antiplayergamedata_cupSeasonData = new ServeData_AntiCupSeasonDataBase();
		}
	}

	public static ServeData_CupSeasonDataBase SetDataToServe_GameData_CupSeason()
	{
		if (antiplayergamedata_cupSeasonData != null)
		{
			ServeData_CupSeasonDataBase ret = new ServeData_CupSeasonDataBase()
			{
				seasonid = antiplayergamedata_cupSeasonData.seasonid,
				maxcuptier = antiplayergamedata_cupSeasonData.maxcuptier,
				btlnum = antiplayergamedata_cupSeasonData.btlnum,
				winnum = antiplayergamedata_cupSeasonData.winnum,
				fvrthero = antiplayergamedata_cupSeasonData.fvrthero,
				fvrtwp = antiplayergamedata_cupSeasonData.fvrtwp,
				skingot = antiplayergamedata_cupSeasonData.skingot,
				dmndgot = antiplayergamedata_cupSeasonData.dmndgot,
				sttlmtch = antiplayergamedata_cupSeasonData.sttlmtch,
				doublecardnum = antiplayergamedata_cupSeasonData.doublecardnum,
				triplecardnum = antiplayergamedata_cupSeasonData.triplecardnum,
				crrtmultiple = antiplayergamedata_cupSeasonData.crrtmultiple,
				endtimestamp = antiplayergamedata_cupSeasonData.endtimestamp
			};
			return ret;
		}
		return null;
	}

	public static void GetDataToServe_GameData_lastCupSeason(ServeData_CupSeasonDataBase content)
	{
		playergamedata_lastcupSeasonData = content;
	}

	public static ServeData_CupSeasonDataBase SetDataToServe_GameData_lastCupSeason()
	{
		return playergamedata_lastcupSeasonData;
	}

	public static void RefreshServeDataFromUserDto_GamePlay(List<UserGameplaydataDto> gameplaylist)
	{
		int today = GameTimeSingleton.DateOfYear(GameTimeSingleton.today());

		ServeData_2v1DataBase temp_2v1 = new ServeData_2v1DataBase();
		ServeData_BossDataBase temp_Boss = new ServeData_BossDataBase();
		ServeData_UserGameplaydata temp_Pennon = new ServeData_UserGameplaydata();
		ServeData_UserGameplaydata temp_Tug = new ServeData_UserGameplaydata();
		for (int i = 0; i < gameplaylist.Count; i++)
		{
			if(gameplaylist[i].playtype == 1)
			{
				if(gameplaylist[i].playdayid == today)
				{
					ServeData_2v1DataBase temp = new ServeData_2v1DataBase();
					temp.dayid = gameplaylist[i].playdayid;
					temp.btlnum = gameplaylist[i].btlnum;
					temp.winnum = gameplaylist[i].winnum;
					temp.robnum = gameplaylist[i].continuelosenum;
					temp.doublecardnum = gameplaylist[i].doublecardnum == null ? 0 : (int)gameplaylist[i].doublecardnum;
					temp.triplecardnum = gameplaylist[i].triplecardnum == null ? 0 : (int)gameplaylist[i].triplecardnum;
					temp.crrtmultiple = gameplaylist[i].crrtmultiple == null ? 0 : (int)gameplaylist[i].crrtmultiple;
					temp.endtimestamp = gameplaylist[i].endtimestamp == null ? 0 : (int)gameplaylist[i].endtimestamp;
					temp_2v1 = temp;
					GetDataToServe_GameData_2v1Match(temp_2v1);
				}
			}
			else if(gameplaylist[i].playtype == 2)
			{
				if (gameplaylist[i].playdayid == today)
				{
					ServeData_BossDataBase temp = new ServeData_BossDataBase();
					temp.dayid = gameplaylist[i].playdayid;
					temp.btlnum = gameplaylist[i].btlnum;
					temp.losenum = gameplaylist[i].continuelosenum;
					temp.crrttier = gameplaylist[i].crrttier;
					temp.doublecardnum = gameplaylist[i].doublecardnum == null ? 0 : (int)gameplaylist[i].doublecardnum;
					temp.triplecardnum = gameplaylist[i].triplecardnum == null ? 0 : (int)gameplaylist[i].triplecardnum;
					temp.crrtmultiple = gameplaylist[i].crrtmultiple == null ? 0 : (int)gameplaylist[i].crrtmultiple;
					temp.endtimestamp = gameplaylist[i].endtimestamp == null ? 0 : (int)gameplaylist[i].endtimestamp;
					temp_Boss = temp;
					GetDataToServe_GameData_BossMatch(temp_Boss);
				}
			}
			else if (gameplaylist[i].playtype == 4)
			{
				if (gameplaylist[i].playdayid == today)
				{
					ServeData_UserGameplaydata temp = new ServeData_UserGameplaydata();
					temp.playdayid = gameplaylist[i].playdayid;
					temp.btlnum = gameplaylist[i].btlnum;
					temp.winnum = gameplaylist[i].winnum;
					temp.continuelosenum = gameplaylist[i].continuelosenum;
					temp.crrttier = gameplaylist[i].crrttier;
					temp.doublecardnum = gameplaylist[i].doublecardnum == null ? 0 : (int)gameplaylist[i].doublecardnum;
					temp.triplecardnum = gameplaylist[i].triplecardnum == null ? 0 : (int)gameplaylist[i].triplecardnum;
					temp.crrtmultiple = gameplaylist[i].crrtmultiple == null ? 0 : (int)gameplaylist[i].crrtmultiple;
					temp.endtimestamp = gameplaylist[i].endtimestamp == null ? 0 : (int)gameplaylist[i].endtimestamp;
					temp_Pennon = temp;
					GetDataToServe_GameData_PennonMatch(temp_Pennon);
				}
			}
			else if(gameplaylist[i].playtype == 5)
			{
				if (gameplaylist[i].playdayid == today)
				{
					ServeData_UserGameplaydata temp = new ServeData_UserGameplaydata();
					temp.playdayid = gameplaylist[i].playdayid;
					temp.btlnum = gameplaylist[i].btlnum;
					temp.winnum = gameplaylist[i].winnum;
					temp.continuelosenum = gameplaylist[i].continuelosenum;
					temp.crrttier = gameplaylist[i].crrttier;
					temp.doublecardnum = gameplaylist[i].doublecardnum == null ? 0 : (int)gameplaylist[i].doublecardnum;
					temp.triplecardnum = gameplaylist[i].triplecardnum == null ? 0 : (int)gameplaylist[i].triplecardnum;
					temp.crrtmultiple = gameplaylist[i].crrtmultiple == null ? 0 : (int)gameplaylist[i].crrtmultiple;
					temp.endtimestamp = gameplaylist[i].endtimestamp == null ? 0 : (int)gameplaylist[i].endtimestamp;
					temp_Tug = temp;
					GetDataToServe_GameData_TugMatch(temp_Tug);
				}
			}
		}
	}
	public static void GetDataToServe_GameData_2v1Match(ServeData_2v1DataBase content)
	{
		if (content != null)
		{
			playergamedata_anti2v1Data = new ServeData_Anti2v1DataBase()
			{
				dayid = content.dayid,
				btlnum = content.btlnum,
				winnum = content.winnum,
				robnum = content.robnum,
				doublecardnum = content.doublecardnum,
				triplecardnum = content.triplecardnum,
				crrtmultiple = content.crrtmultiple,
				endtimestamp = content.endtimestamp,
			};
		}
		else
		{
			playergamedata_anti2v1Data = new ServeData_Anti2v1DataBase()
			{
				dayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
			};
		}
	}
	public static ServeData_2v1DataBase SetDataToServe_GameData_2v1Match()
	{
		ServeData_2v1DataBase ret = new ServeData_2v1DataBase()
		{
			dayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
		};
		if (playergamedata_anti2v1Data != null)
		{
			ret = new ServeData_2v1DataBase()
			{
				dayid = playergamedata_anti2v1Data.dayid,
				btlnum = playergamedata_anti2v1Data.btlnum,
				winnum = playergamedata_anti2v1Data.winnum,
				robnum = playergamedata_anti2v1Data.robnum,
				doublecardnum = playergamedata_anti2v1Data.doublecardnum,
				triplecardnum = playergamedata_anti2v1Data.triplecardnum,
				crrtmultiple = playergamedata_anti2v1Data.crrtmultiple,
				endtimestamp = playergamedata_anti2v1Data.endtimestamp,
			};
		}
		return ret;
	}
	public static void GetDataToServe_GameData_BossMatch(ServeData_BossDataBase content)
	{
		if (content != null)
		{
			playergamedata_antiBossData = new ServeData_AntiBossDataBase()
			{
				dayid = content.dayid,
				btlnum = content.btlnum,
				losenum = content.losenum,
				crrttier = content.crrttier,
				doublecardnum = content.doublecardnum,
				triplecardnum = content.triplecardnum,
				crrtmultiple = content.crrtmultiple,
				endtimestamp = content.endtimestamp,
			};
		}
		else
		{
			playergamedata_antiBossData = new ServeData_AntiBossDataBase()
			{
				dayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
			};
		}
	}
	public static ServeData_BossDataBase SetDataToServe_GameData_BossMatch()
	{
		ServeData_BossDataBase ret = new ServeData_BossDataBase()
		{
			dayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
		};
		if (playergamedata_antiBossData != null)
		{
			ret = new ServeData_BossDataBase()
			{
				dayid = playergamedata_antiBossData.dayid,
				btlnum = playergamedata_antiBossData.btlnum,
				losenum = playergamedata_antiBossData.losenum,
				crrttier = playergamedata_antiBossData.crrttier,
				doublecardnum = playergamedata_antiBossData.doublecardnum,
				triplecardnum = playergamedata_antiBossData.triplecardnum,
				crrtmultiple = playergamedata_antiBossData.crrtmultiple,
				endtimestamp = playergamedata_antiBossData.endtimestamp,
			};
		}
		return ret;
	}
	public static void GetDataToServe_GameData_PennonMatch(ServeData_UserGameplaydata content)
	{
		if (content != null)
		{
			playergamedata_antiPennonData = new ServeData_AntiUserGameplaydata()
			{
				playdayid = content.playdayid,
				btlnum = content.btlnum,
				winnum = content.winnum,
				continuelosenum = content.continuelosenum,
				crrttier = content.crrttier,
				doublecardnum = content.doublecardnum,
				triplecardnum = content.triplecardnum,
				crrtmultiple = content.crrtmultiple,
				endtimestamp = content.endtimestamp,
			};
		}
		else
		{
			playergamedata_antiPennonData = new ServeData_AntiUserGameplaydata()
			{
				playdayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
			};
		}
	}
	public static ServeData_UserGameplaydata SetDataToServe_GameData_PennonMatch()
	{
		ServeData_UserGameplaydata ret = new ServeData_UserGameplaydata()
		{
			playdayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
		};
		if (playergamedata_antiPennonData != null)
		{
			ret = new ServeData_UserGameplaydata()
			{
				playdayid = playergamedata_antiPennonData.playdayid,
				btlnum = playergamedata_antiPennonData.btlnum,
				winnum = playergamedata_antiPennonData.winnum,
				continuelosenum = playergamedata_antiPennonData.continuelosenum,
				crrttier = playergamedata_antiPennonData.crrttier,
				doublecardnum = playergamedata_antiPennonData.doublecardnum,
				triplecardnum = playergamedata_antiPennonData.triplecardnum,
				crrtmultiple = playergamedata_antiPennonData.crrtmultiple,
				endtimestamp = playergamedata_antiPennonData.endtimestamp,
			};
		}
		return ret;
	}
	public static void GetDataToServe_GameData_TugMatch(ServeData_UserGameplaydata content)
	{
		if (content != null)
		{
			playergamedata_antiTugData = new ServeData_AntiUserGameplaydata()
			{
				playdayid = content.playdayid,
				btlnum = content.btlnum,
				winnum = content.winnum,
				continuelosenum = content.continuelosenum,
				crrttier = content.crrttier,
				doublecardnum = content.doublecardnum,
				triplecardnum = content.triplecardnum,
				crrtmultiple = content.crrtmultiple,
				endtimestamp = content.endtimestamp,
			};
		}
		else
		{
			playergamedata_antiTugData = new ServeData_AntiUserGameplaydata()
			{
				playdayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
			};
		}
	}
	public static ServeData_UserGameplaydata SetDataToServe_GameData_TugMatch()
	{
		ServeData_UserGameplaydata ret = new ServeData_UserGameplaydata()
		{
			playdayid = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
		};
		if (playergamedata_antiTugData != null)
		{
			ret = new ServeData_UserGameplaydata()
			{
				playdayid = playergamedata_antiTugData.playdayid,
				btlnum = playergamedata_antiTugData.btlnum,
				winnum = playergamedata_antiTugData.winnum,
				continuelosenum = playergamedata_antiTugData.continuelosenum,
				crrttier = playergamedata_antiTugData.crrttier,
				doublecardnum = playergamedata_antiTugData.doublecardnum,
				triplecardnum = playergamedata_antiTugData.triplecardnum,
				crrtmultiple = playergamedata_antiTugData.crrtmultiple,
				endtimestamp = playergamedata_antiTugData.endtimestamp,
			};
		}
		return ret;
	}
}
#endif
