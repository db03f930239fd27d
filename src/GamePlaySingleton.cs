using UnityEngine;

/// <summary>
/// Game-wide switches (copied from List_Top's inspector at start) and the battle's shared
/// references: the local player's root, the connection state and the deathmatch rules.
/// </summary>
public class GamePlaySingleton
{
	#region switches set by List_Top / List_ObjectPoolManager
	public static bool enableCheat;
	public static bool enableCheatTime;
	public static bool enableCheatStartNewPlayerGuide;
	public static bool enableNewPlayerGuide;
	public static bool enablePhotonChat;
	public static bool enableIAP;
	public static bool loadDataWithOld;
	public static bool b_enableWatchMode;
	public static bool b_enableSpawnPool;
	public static bool b_EnableObjectPoolOnCareer;
	/// <summary>
	/// Colour of each upgrade level, index = level.
	/// </summary>
	public static Color[] color_level;
	#endregion

	/// <summary>
	/// True while a battle is played over the network.
	/// </summary>
	public static bool b_ConnectNetwork;
	public static BaseRootManager m_baseRootManager;
	public static ROOTPlayerManager mainplayerroot;
	public static BaseRootManager lastFiringRootManager;
	public static GamePlayType recommandGameplayType;
	public static int npcNumber;

	/// <summary>
	/// Deathmatch progress after a kill: 100 when a team has the kills of the 3rd star (the match
	/// is over), else 11 when both teams are one kill short of it, 1 when only the friends are, -1
	/// when only the enemies are, 0 otherwise. Modes without kill stars always give 0.
	/// </summary>
	public static int CheckRENBEVIAState(MultiplePlayerStatusBase[] allPlayerStatus)
	{
		PUNSingleton.HowToWin howtowin = CurrentHowToWin();
		if (howtowin == null)
			return 0;

		int friendKills;
		int enemyKills;
		CountTeamKills(allPlayerStatus, out friendKills, out enemyKills);

		int target = howtowin.MOH_killNum_3rdStar;
		if (friendKills >= target || enemyKills >= target)
			return 100;
		bool friendMatchPoint = friendKills == target - 1;
		bool enemyMatchPoint = enemyKills == target - 1;
		if (friendMatchPoint && enemyMatchPoint)
			return 11;
		if (friendMatchPoint)
			return 1;
		if (enemyMatchPoint)
			return -1;
		return 0;
	}

	/// <summary>
	/// A match whose time ran out with both teams on the same kills goes to overtime, once.
	/// </summary>
	public static bool b_CheckWhetherNeedOverTime(MultiplePlayerStatusBase[] allPlayerStatus)
	{
		if (!PUNSingleton.ObtimeUpAndGameOver || PUNSingleton.multipleGameStatus == FightingGameStatus.OVERTIME)
			return false;
		int friendKills;
		int enemyKills;
		CountTeamKills(allPlayerStatus, out friendKills, out enemyKills);
		return friendKills == enemyKills;
	}

	/// <summary>
	/// The kill stars of the selected deathmatch (or landlord) size, null for other modes.
	/// </summary>
	static PUNSingleton.HowToWin CurrentHowToWin()
	{
		if (PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.RENBEVIA && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.LANDLORD)
			return null;
		MultiplePlayerType size = PUNSingleton.selectedGamePlay.multiPlayerType;
		if (size == MultiplePlayerType._1V1 || size == MultiplePlayerType._1vIsOnline || size == MultiplePlayerType._1vAI)
			return PUNSingleton.RENBEVIA_howtowin_1v1;
		if (size == MultiplePlayerType._2V2 || size == MultiplePlayerType._1vX)
			return PUNSingleton.RENBEVIA_howtowin_2v2;
		if (size == MultiplePlayerType._3V3)
			return PUNSingleton.RENBEVIA_howtowin_3v3;
		return null;
	}

	/// <summary>
	/// Team kills as the summary counts them: a player's self-kills count for the other team.
	/// </summary>
	static void CountTeamKills(MultiplePlayerStatusBase[] allPlayerStatus, out int friendKills, out int enemyKills)
	{
		friendKills = 0;
		enemyKills = 0;
		for (int i = 0; i < allPlayerStatus.Length; i++)
		{
			if (allPlayerStatus[i].m_rootTag == "Friend")
			{
				friendKills += allPlayerStatus[i].Obm_Kills;
				enemyKills += allPlayerStatus[i].Obm_SelfKill;
			}
			else if (allPlayerStatus[i].m_rootTag == "Enemy")
			{
				enemyKills += allPlayerStatus[i].Obm_Kills;
				friendKills += allPlayerStatus[i].Obm_SelfKill;
			}
		}
	}
}
