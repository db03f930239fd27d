using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The battle being chosen or played: mode, map, the hero and weapons taken, the match clock and
/// state, and the result the summary fills in. The Ob* values are held obscured.
/// </summary>
public class PUNSingleton
{
	#region mode and room
	public static GamePlayBase selectedGamePlay = new GamePlayBase();
	public static string selectedMapName;
	public static int maxPlayer;
	public static string customRoomName;
	public static int crrtSelectCareerLevelIndex;
	public static bool b_WatchBattleMode;
	public static string WatchBattleRoomName;
	#endregion

	#region hero and weapons taken
	public static ObscuredInt ObtakingHero;
	public static ObscuredInt ObtakingHeroOutlookId;
	public static TakingHeroAttribute takingHeroAttribute;
	public static List<TakingWeaponAttribute> takingWeaponList;
	public static ObscuredInt sumRentCost_Hero;
	public static ObscuredInt sumRentCost_Weapon;
	#endregion

	#region match state
	public static FightingGameStatus multipleGameStatus = FightingGameStatus.NONE;
	public static BattleFinishType multipleBattleFinishType;
	public static ObscuredInt OblocalPlayerTeamIndex;
	public static ObscuredInt ObMasterClientTeamIndex;
	public static ObscuredInt ObtotalTime;
	public static ObscuredFloat ObpassTime;
	public static bool ObtimeUpAndGameOver;
	/// <summary>
	/// Unix second of the player's last input, for the idle check.
	/// </summary>
	public static int latestMoveTime;
	public static bool b_Hanging;
	public static bool Obb_HelpBoss;
	public static bool ObJJC1v2_landlord;
	public static int robLandlordCoin;
	public static int sumLandlordCoin;
	#endregion

	#region escape (battle royale)
	public static TakingWeaponAttribute[] esp_TakingWeaponList;
	public static TakingHeroSkillAttribute[] esp_TakingHeroSkillList;
	public static int esp_SurvivorNum;
	public static bool b_espOpeningBox;
	public static bool b_espRemovingMode;
	#endregion

	#region group battle
	public static bool GrpBttle_randomMatch;
	public static int GrpBttle_pnum;
	public static string GrpBttle_nm;
	public static bool GrpBttle_master;
	public static int GrpBttle_aCup;
	#endregion

	#region result
	public static BattleResult crrtBattleResult;
	/// <summary>
	/// The player's cups minus the opponents' average, for the ELO gain.
	/// </summary>
	public static ObscuredInt ObplayerDeltaCups;
	public static ObscuredInt ObPlayerDeltaCupThisBattle;
	public static bool b_uploadCareerGetCoin;
	public static int crrtBattleNum;
	#endregion

	/// <summary>
	/// Team kills that earn the 1st, 2nd and 3rd star in a deathmatch; the 3rd ends the match.
	/// </summary>
	public static HowToWin RENBEVIA_howtowin_1v1 = new HowToWin(1, 3, 5);
	public static HowToWin RENBEVIA_howtowin_2v2 = new HowToWin(3, 6, 8);
	public static HowToWin RENBEVIA_howtowin_3v3 = new HowToWin(4, 7, 10);

	public static GameObject LoadResource_Hero(int heroid)
	{
		return Resources.Load("ROOT_Hero_" + heroid) as GameObject;
	}

	/// <summary>
	/// Saves the weapons taken as "index:level" pairs, so the next session starts with them.
	/// </summary>
	public static void SetTakingWeaponList()
	{
		List<string> pairs = new List<string>();
		for (int i = 0; i < takingWeaponList.Count; i++)
		{
			pairs.Add((int)takingWeaponList[i].ObIndex + ":" + (int)takingWeaponList[i].ObLevel);
		}
		PlayerPrefs.SetString("takingWeaponList", string.Join(",", pairs.ToArray()));
	}

	/// <summary>
	/// Reads back what SetTakingWeaponList saved; with nothing saved the list is left as it is.
	/// </summary>
	public static void GetTakingWeaponList()
	{
		string saved = PlayerPrefs.GetString("takingWeaponList", string.Empty);
		if (string.IsNullOrEmpty(saved))
			return;
		takingWeaponList = new List<TakingWeaponAttribute>();
		foreach (string pair in saved.Split(','))
		{
			string[] parts = pair.Split(':');
			takingWeaponList.Add(new TakingWeaponAttribute() { ObIndex = int.Parse(parts[0]), ObLevel = int.Parse(parts[1]) });
		}
	}

	public class HowToWin
	{
		public int MOH_killNum_1stStar;
		public int MOH_killNum_2ndStar;
		public int MOH_killNum_3rdStar;

		public HowToWin(int first, int second, int third)
		{
			MOH_killNum_1stStar = first;
			MOH_killNum_2ndStar = second;
			MOH_killNum_3rdStar = third;
		}
	}
}
