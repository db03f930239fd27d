using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the match-making jobs rest on: the AI fill of empty seats and the JJC arena rankings.
[Collection("Engine")]
public class BattleRulesTests
{
	static T Component<T>() where T : MonoBehaviour
	{
		T found = GameFixture.Find<T>();
		return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void AIFill_FillsEachTeamsEmptySeats_WithSkillFromTheOtherTeam()
	{
		BattleFixture.NewPlayer();
		Manager_AIFillRule fill = Component<Manager_AIFillRule>();
		fill.gamemanager = GameFixture.Gm;
		AIManagerSingleton.AI = new AIManager { AIs = new List<AIBehaviourBase>() };
		PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "pn", "Alpha" } });
		Random.InitState(3);

		// Cup 3v3 with one player on team 1: team 1 gets two robots, team 2 three. Team 1's strength (wl 6) makes
		// team 2's robots the smartest (IQ entry 2), and its cup tier (9, clamped to 5) lifts their levels to the top
		// of the tier's range (3 - 1).
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Cup_3v3, gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._3V3 };
		PUNSingleton.maxPlayer = 6;
		fill.Fill_AI(6, 0, 1, 0, 9, 0, PhotonNetwork.playerList);

		List<AIStatusBase> ais = AIManagerSingleton.AI.AIs.Select(a => a.AIStatus).ToList();
		List<AIStatusBase> team1 = ais.Where(a => a.posid == -1).ToList();
		List<AIStatusBase> team2 = ais.Where(a => a.posid == -2).ToList();
		Assert.Equal(2, team1.Count);
		Assert.Equal(3, team2.Count);
		Assert.All(team2, a => Assert.Equal(2, a.iqIndex));
		Assert.All(team2, a => Assert.Equal(2, a.herolevel));
		Assert.All(team1, a => Assert.Equal(0, a.herolevel));
		Assert.Equal(2, team1.Sum(a => a.iqIndex));   // {0,0} or {-1,1} around the middle entry
		Assert.Equal(5, ais.Select(a => a.playerName).Distinct().Count());
		Assert.DoesNotContain(ais, a => a.playerName == "Alpha");
		Assert.All(ais, a => Assert.Equal(a.heroid, a.herooutlookid / 100));
		Assert.All(AIManagerSingleton.AI.AIs, a => Assert.Equal(3, a.AIDoes.NPC_TakingWeapon.Length));
		// The robots' weapon levels are their own: the configured weapon sets keep their levels.
		Assert.All(GameFixture.Gm.aiManager.WeaponManager.AIWeapons.SelectMany(w => w.takingWeapon), w => Assert.Equal(0, (int)w.ObLevel));

		// Two robots share their team's level total: team 2's wl 2 over team 1's two robots gives each 1.
		AIManagerSingleton.AI.AIs.Clear();
		fill.Fill_AI(0, 2, 1, 0, 0, 0, PhotonNetwork.playerList);
		Assert.Equal(new[] { 1, 1 }, AIManagerSingleton.AI.AIs.Where(a => a.AIStatus.posid == -1).Select(a => a.AIStatus.herolevel));

		// Arena 1v1: the one robot takes the arena's fixed hero and weapon levels (J1v1_hl - 1, J1v1_wl - 1).
		AIManagerSingleton.AI.AIs.Clear();
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Arena_1v1, gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._1V1 };
		PUNSingleton.maxPlayer = 2;
		fill.Fill_ArenaAI(1, 0, PhotonNetwork.playerList);
		AIBehaviourBase robot = Assert.Single(AIManagerSingleton.AI.AIs);
		Assert.Equal(-2, robot.AIStatus.posid);
		Assert.Equal(2, robot.AIStatus.iqIndex);   // arena robots all take offset 1
		Assert.Equal(GameFixture.Gm.battlefieldBase.gamePlayHeroLevel.J1v1_hl - 1, robot.AIStatus.herolevel);
		Assert.All(robot.AIStatus.weaponlist, w => Assert.Equal(GameFixture.Gm.battlefieldBase.gamePlayHeroLevel.J1v1_wl - 1, (int)w.ObLevel));
	}

	static RankingPlayerBase Row(int uid, int win, int lose, int kill, int death)
	{
		return new RankingPlayerBase
		{
			uid = uid.ToString(), uun = "p" + uid, aid = "101", win = win.ToString(), lose = lose.ToString(), tie = "0",
			kill = kill.ToString(), death = death.ToString(), suicide = "0", num = (win + lose).ToString(), ply = "0"
		};
	}

	[Fact]
	public void JJC1v1_RegisterListAndUpload_RankTheTableByScoreKillsThenDeaths()
	{
		BattleFixture.NewPlayer();
		Manager_JJCRanking_1v1 jjc = Component<Manager_JJCRanking_1v1>();

		// signup answered "tier|max tier|tickets": the player's season record, with the player alone in the table.
		jjc.OnRegistThisMatch("2", 5, 3, 4);
		ServeData_AntiJJCRankingBase mine = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking;
		Assert.Equal(2, (int)mine.tierId);
		Assert.Equal(3, (int)mine.mtkt);
		Assert.Equal(1, (int)mine.open);
		Assert.Equal((int)GameTimeSingleton.serveTimeStamp + 600, (int)mine.stmp);
		Assert.Equal(5001L, (long)Assert.Single(RankingSingleton.antiRanking_JJC1v1.list).uid);

		// getrankinfo: score (3 a win, 1 a loss) first, then kills, then fewer deaths; the player's rank is kept.
		RankingPlayerBase[] rows = { Row(7, 2, 1, 5, 0), Row(8, 2, 1, 9, 4), Row(5001, 1, 0, 3, 0), Row(9, 2, 1, 9, 1) };
		jjc.OnGetRankingList(PublicFunctions.SerializeObject(rows), 4);
		Assert.Equal(new long[] { 9, 8, 7, 5001 }, RankingSingleton.antiRanking_JJC1v1.list.Select(r => (long)r.uid).ToArray());
		Assert.Equal(4, (int)mine.rkid);
		Assert.Contains("\"list\"", JsonUtility.ToJson(RankingSingleton.antiRanking_JJC1v1));

		// uprankinfo answered the player's new totals: the player's row moves up, plays never below win + lose.
		jjc.OnUploadMyResult(PublicFunctions.SerializeObject(new ServeData_JJCRankingBase { win = 3, lose = 0, kill = 12 }), 4);
		Assert.Equal(5001L, (long)RankingSingleton.antiRanking_JJC1v1.list[0].uid);
		Assert.Equal(1, (int)mine.rkid);
		Assert.Equal(3, (int)mine.num);

		// A list that cannot be read empties the table rather than keeping stale ranks.
		jjc.OnGetRankingList("not json", 4);
		Assert.Null(RankingSingleton.antiRanking_JJC1v1);
	}
}
