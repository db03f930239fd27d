using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The world ranking, the server's ranking file (url_rankList + "R1-50.txt").
// The friend ranking, from the friends' base info the server sent (ReadFriendListWithBaseInfo).
// The cup arena's daily sort list, opened from the cup match window (UserSortStart, ReadUserSort, WriteUserArenaInfo).
// An arena (JJC) ranking page, opened from the arena window: its list from the server (getrankinfo on
// url_jjcRankList) and its season reward; the 1v2 page's own list.
// The cup season: a new week's season, and last season's reward taken in the cup match window.
[Collection("Engine")]
public class MenuRankingTests
{
	// The ranking window opens on the friend ranking: the player and the friends, most cups first, the top three
	// marked, the player's own row marked.
	[Fact]
	public void FriendRanking_SortsThePlayerAndFriendsByCups()
	{
		MenuFixture.Login(new ReadUserBaseInfoDto() { cup = 500 }, false);
		MenuFixture.Reply("ReadFriendListWithBaseInfoRsp", 0, JArray.Parse(@"[
			{uid:7001,nickname:'ann',cup:900,aid:100101},{uid:7002,nickname:'bob',cup:100,aid:100101},{uid:7003,nickname:'cid',cup:300,aid:100101}]"));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click Bttn_Ranking"));
		EngineHost.Step(2);

		RankingSlotCellView[] rows = Object.FindObjectsOfType<RankingSlotCellView>().OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(new[] { "ann", "tester", "cid", "bob" }, rows.Select(r => r.txt_PlayerUun.text));
		Assert.Equal(new[] { "900", "500", "300", "100" }, rows.Select(r => r.txt_PlayerCup.text));
		Assert.Equal("1", rows[0].txt_RankNum.text);
		Assert.True(rows[2].background_123.activeSelf);
		Assert.True(rows[3].background_N.activeSelf);
		Assert.True(rows[1].m_Rank.activeSelf);
		Assert.False(rows[0].m_Rank.activeSelf);
	}

	// The world page's top-50 button fetches the server's file and lists its players in its order, ranked from 1.
	[Fact]
	public void WorldRanking_ListsTheServersTopFifty()
	{
		MenuFixture.Login();
		RankingSingleton.worldRankingList = null;
		Assert.Equal("", EngineHost.Command("click Bttn_Ranking"));
		EngineHost.Step(1);
		UIPanel_Ranking window = GameFixture.Find<UIPanel_Ranking>();
		window.BttnClick_WorldRank();
		window.BttnClick_WorldRank_1_50();
		Assert.True(GameFixture.StepUntil(() => RankingSingleton.worldRankingList != null));
		EngineHost.Step(1);

		WWW file = new WWW(ServerSingleton.url_rankList + "R1-50.txt");
		Assert.True(GameFixture.StepUntil(() => file.isDone));
		JArray served = (JArray)JObject.Parse(file.text)["list"];
		RankingSlotCellView[] rows = window.uipanel_world.w_slotcontroller.GetComponentsInChildren<RankingSlotCellView>().Where(r => r.active).OrderBy(r => r.dataIndex).ToArray();
		Assert.NotEmpty(rows);
		Assert.Equal(served.Take(rows.Length).Select(p => (string)p["uid"]), rows.Select(r => r.txt_PlayerUid.text));
		Assert.Equal(served.Take(rows.Length).Select(p => (string)p["crrtcup"]), rows.Select(r => r.txt_PlayerCup.text));
		Assert.Equal("1", rows[0].txt_RankNum.text);
		Assert.True(window.panel_worldRanking.activeSelf);
	}

	// Today's record with its five battles played is closed: written as finished, and its reward is offered.
	[Fact]
	public void CupArena_TodaysFiveBattlesAreClosedAndOfferTheirReward()
	{
		MenuFixture.Login();
		int today = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()), yesterday = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday());
		JObject played = Arena(today, 2, 1, 4);
		played["value"]["battletimes"] = 5;
		OpenCupMatch(Arena(yesterday, 0, 1, 0), played);

		RMQMessageDtoReq write = MenuFixture.Pending("WriteUserArenaInfo");
		Assert.Equal(today, (int)MenuFixture.Content(write)["sortdate"]);
		Assert.Equal((int)ArenaRewardsStatus.byeBye, (int)MenuFixture.Content(write)["value"]["rewardsstatus"]);
		MenuFixture.Answer(write);
		Assert.Equal(4, (int)PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.wintimes);
		Assert.True(GameFixture.Find<UIPanel_CupMatch>().panel_ArenaGetReward.activeSelf);
	}

	/// <summary>Opens the cup match window, answering its reads of the cup arena's two days.</summary>
	static void OpenCupMatch(JObject yesterdays, JObject todays)
	{
		int yesterday = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday());
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		EngineHost.Step(1);
		foreach (RMQMessageDtoReq read in RabbitMQSingleton.rmqMessageRequestList.Where(r => r.action == "ReadUserArenaInfo").ToList())
		{
			Assert.Equal(1, (int)MenuFixture.Content(read)["sorttype"]);
			MenuFixture.Answer(read, (int)MenuFixture.Content(read)["sortdate"] == yesterday ? yesterdays : todays);
		}
	}

	static JObject Arena(int date, int status, int tier, int wins)
	{
		return new JObject { ["uid"] = MenuFixture.Uid, ["sortdate"] = date, ["sorttype"] = 1, ["groupid"] = 3, ["sequenceid"] = 1,
			["value"] = JObject.FromObject(new UserSortValueDto() { nickname = "tester", avatarid = 100101, rewardsstatus = status, arenatier = tier, wintimes = wins, battletimes = status == 3 ? 5 : 0 }) };
	}

	// Yesterday's finished arena shows the group's ranking read from the server; first of five moves up a tier and
	// pays that band's coins; today's arena can then be entered at the new tier.
	[Fact]
	public void CupArena_YesterdaysRewardThenRegisterToday()
	{
		MenuFixture.Login();
		int today = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()), yesterday = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday());
		OpenCupMatch(Arena(yesterday, 3, 1, 3), Arena(today, 0, 0, 0));
		UIPanel_CupMatch cup = GameFixture.Find<UIPanel_CupMatch>();
		Assert.True(cup.panel_ArenaGetReward.activeSelf);

		cup.BttnClick_OpenUserSort();
		RMQMessageDtoReq sort = MenuFixture.Pending("ReadUserSort");
		Assert.Equal(yesterday, (int)MenuFixture.Content(sort)["sortdate"]);
		Assert.Equal(3, (int)MenuFixture.Content(sort)["groupid"]);
		JArray members = new JArray(new[] { ("ann", 1), ("tester", 3), ("bob", 0), ("cid", 2), ("dan", 0) }.Select((m, i) => new JObject {
			["sortdata"] = JObject.FromObject(new UserSortValueDto() { rewardsstatus = 3, arenatier = 1, wintimes = m.Item2 }),
			["baseinfo"] = new JObject { ["uid"] = m.Item1 == "tester" ? MenuFixture.Uid : 7000 + i, ["nickname"] = m.Item1, ["aid"] = 100101 } }));
		MenuFixture.Answer(sort, new JObject { ["sortdate"] = yesterday, ["groupid"] = 3, ["sequenceid"] = 1, ["members"] = members });
		UIPanel_ArenaSortList_Cup list = GameFixture.Find<UIPanel_ArenaSortList_Cup>();
		UIitem_ArenaInfo[] rows = list.GetComponentsInChildren<UIitem_ArenaInfo>().Where(r => r.active).OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(new[] { "tester", "cid", "ann" }, rows.Take(3).Select(r => r.txt_Name.text));
		Assert.True(rows[0].panel_Mine.activeSelf);
		Assert.Equal("1", list.txt_lastRankResult.text);
		Assert.Equal("进级", list.txt_lastArenaTierResult.text);

		list.BttnClick_GetReward();
		RMQMessageDtoReq gain = MenuFixture.Pending("UpdateBaseInfo");
		Assert.Equal(400, (int)MenuFixture.Content(gain)["baseinfo"]["coin"]);
		JToken written = MenuFixture.Content(MenuFixture.Pending("WriteUserArenaInfo"));
		Assert.Equal(yesterday, (int)written["sortdate"]);
		Assert.Equal(2, (int)written["value"]["arenatier"]);
		Assert.Equal((int)ArenaRewardsStatus.rewarded, (int)written["value"]["rewardsstatus"]);
		MenuFixture.Answer(MenuFixture.Pending("WriteUserArenaInfo"));
		MenuFixture.Answer(gain, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", aid = 100101, coin = 400 }));
		Assert.Equal(400, (int)CurrencySingleton.antyScurrency.coin);
		Assert.True(list.panel_Status_NotStart.activeSelf);

		list.BttnClick_Register();
		RMQMessageDtoReq start = MenuFixture.Pending("UserSortStart");
		Assert.Equal(today, (int)MenuFixture.Content(start)["sortdate"]);
		Assert.Equal(2, (int)MenuFixture.Content(start)["value"]["arenatier"]);
		MenuFixture.Answer(start);
		Assert.True(list.panel_Status_Progressing.activeSelf);
		Assert.Equal("300", list.txt_Reward_Mid.text);
		Assert.Equal("600", list.txt_Reward_Up.text);   // the top band moves up a tier and takes the first reward
		Assert.True(cup.panel_ArenaInProgress.activeSelf);
	}

	// A guest in the arena's group (no nickname) is named by its uid, as in the other rankings.
	[Fact]
	public void CupArena_AGuestIsListedByItsUid()
	{
		MenuFixture.Login();
		int yesterday = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday());
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		EngineHost.Step(1);
		foreach (RMQMessageDtoReq read in RabbitMQSingleton.rmqMessageRequestList.Where(r => r.action == "ReadUserArenaInfo" && (int)MenuFixture.Content(r)["sortdate"] == yesterday).ToList())
			MenuFixture.Answer(read, Arena(yesterday, 3, 1, 3));
		GameFixture.Find<UIPanel_CupMatch>().BttnClick_OpenUserSort();
		JArray members = new JArray(new[] { ("tester", MenuFixture.Uid), ((string)null, 7002L) }.Select(m => new JObject {
			["sortdata"] = JObject.FromObject(new UserSortValueDto() { rewardsstatus = 3, arenatier = 1, wintimes = m.Item2 == 7002L ? 4 : 3 }),
			["baseinfo"] = new JObject { ["uid"] = m.Item2, ["nickname"] = m.Item1, ["aid"] = 100101 } }));
		MenuFixture.Answer(MenuFixture.Pending("ReadUserSort"), new JObject { ["sortdate"] = yesterday, ["groupid"] = 3, ["sequenceid"] = 1, ["members"] = members });
		UIitem_ArenaInfo[] rows = GameFixture.Find<UIPanel_ArenaSortList_Cup>().GetComponentsInChildren<UIitem_ArenaInfo>().Where(r => r.active).OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(new[] { "7002", "tester" }, rows.Select(r => r.txt_Name.text));
	}

	/// <summary>The server's clock just past a stamp (Unix seconds), as the server's next reply would set it.</summary>
	static void ServerClockPasses(int stamp)
	{
		GameTimeSingleton.RefreshLocalTime((stamp + 1) * 1000L);
	}

	// The boss arena's ranking page (ranked by boss damage): a player signed up for the season (signup) finds it
	// waiting for its result once the arena's hours are over;
	// past the refresh stamp and the 30 s wait the list is read again and shows the tier's players with the player's
	// rank, and the result pops up: a new player, last of its tier, falls in the bottom band and taking the reward
	// pays that band's coins, moves it down a tier and closes the season.
	[Fact]
	public void ArenaBossRanking_ListShowsAndTheSeasonRewardIsTaken()
	{
		// The arena's HTTP calls carry the account's check code, so the player is an account of the server.
		string name = LoginTests.SignUp("secret1");
		EngineHost.Step(2);
		PlayerGuideSingleton.b_TimeOpened_ArenaBoss = false;   // past the arena's hours
		Assert.Equal("", EngineHost.Command("click Bttn_Arena"));
		EngineHost.Step(2);
		UIPanel_KZ_JJC hub = GameFixture.Find<UIPanel_KZ_JJC>();
		hub.BttnClick_StartRegistJJCBoss();
		Assert.True(GameFixture.StepUntil(() => PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && !hub.panel_JJCloading.activeSelf));
		ServeData_AntiJJCRankingBase season = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking;
		Assert.Equal(1, (int)season.tierId);

		hub.BttnClick_OpenRankingBoss();
		EngineHost.Step(2);
		UIPanel_Ranking_JJCBoss page = GameFixture.Find<UIPanel_Ranking_JJCBoss>();
		Assert.Equal("赛季已结束，请耐心等待比赛结果", page.panelMain.txt_JJCStatus.text);
		ServerClockPasses(season.stmp);
		Assert.True(GameFixture.StepUntil(() => (int)season.rfstm != 0));
		ServerClockPasses(season.rfstm);
		Assert.True(GameFixture.StepUntil(() => page.panelMain.panel_CanGetReward.activeSelf));

		RankingJJCSlotCellView[] rows = page.panelMain.m_SlotController.GetComponentsInChildren<RankingJJCSlotCellView>().Where(r => r.active).OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(RankingSingleton.antiRanking_JJCBoss.list.Count, rows.Length);
		Assert.Equal(name, rows.Last().txt_PlayerName.text);
		Assert.Equal(rows.Length.ToString(), page.panelMain.txt_FinalRankId.text);
		Assert.True(page.panelMain.panel_Tier_DOWN.activeSelf);

		Assert.Equal("400", page.panelMain.txt_Rewards[0].text);   // the bands' coins at the season's tier

		page.BttnClick_GetReward();
		Assert.Equal("100", GameFixture.Find<UIPanel_CareerReward>().txt_GetCoin.text);   // the bottom band's coins
		Assert.False(page.panelMain.panel_CanGetReward.activeSelf);
		Assert.Null(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking);
		Assert.Equal(0, (int)PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId);
		Assert.Equal(1, (int)PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.got);
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
	}

	// The 1v2 arena's page also holds the 1v2 arena's own list (RankingJJC1v2SlotController): once the player has
	// signed up for the season and the tier's ranking is read, the page lists it, the player's row marked.
	[Fact]
	public void Arena1v2Ranking_OwnListShowsTheTiersRanking()
	{
		string name = LoginTests.SignUp("secret1");
		EngineHost.Step(2);
		Assert.Equal("", EngineHost.Command("click Bttn_Arena"));
		EngineHost.Step(2);
		UIPanel_KZ_JJC hub = GameFixture.Find<UIPanel_KZ_JJC>();
		hub.BttnClick_StartRegistJJC1v2();
		Assert.True(GameFixture.StepUntil(() => PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && !hub.panel_JJCloading.activeSelf));
		// The sign-up puts the player alone in the list; the server's ranking of the tier replaces it.
		AntiJJCRankingBase signedUp = RankingSingleton.antiRanking_JJC1v2;
		Assert.True(GameFixture.StepUntil(() => RankingSingleton.antiRanking_JJC1v2 != signedUp));

		hub.BttnClick_OpenRanking1v2();
		EngineHost.Step(2);
		RankingJJCSlotCellView[] rows = GameFixture.Find<RankingJJC1v2SlotController>().GetComponentsInChildren<RankingJJCSlotCellView>().Where(r => r.active).OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(RankingSingleton.antiRanking_JJC1v2.list.Select(p => string.IsNullOrEmpty(p.uun) ? p.uid.ToString() : p.uun), rows.Select(r => r.txt_PlayerName.text));
		RankingJJCSlotCellView mine = rows.Single(r => r.txt_PlayerName.text == name);
		Assert.True(mine.background_IsMe.activeSelf);
		Assert.Equal((System.Array.IndexOf(rows, mine) + 1).ToString(), mine.txt_RankId.text);
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
	}

	// In the 1v1 arena's hours a player with no season record is asked to sign up; outside them the hub says it
	// is not open. The arena is locked below its player level (2, shown as the header shows it).
	[Fact]
	public void ArenaHub_InItsHoursAsksToSignUp_OutsideSaysNotOpen()
	{
		int start = GameTimeSingleton.sharedStartTime, close = GameTimeSingleton.fakeTime_CloseTime_1v1;
		try
		{
			foreach (bool open in new[] { true, false })
			{
				GameTimeSingleton.sharedStartTime = 0;
				GameTimeSingleton.fakeTime_CloseTime_1v1 = open ? 24 : 0;
				MenuFixture.Login(new ReadUserBaseInfoDto() { plvl = open ? 1 : 0 });
				PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
				Assert.Equal("", EngineHost.Command("click Bttn_Arena"));
				EngineHost.Step(2);
				UIPanel_KZ_JJC hub = GameFixture.Find<UIPanel_KZ_JJC>();
				Assert.Equal(!open, hub.ArenaUI_1v1.tips_timeNotOpen.activeSelf);
				Assert.Equal(!open, hub.ArenaUI_1v1.panel_locked.activeSelf);
				if (open)
				{
					hub.BttnClick_Start_Arena_1v1();
					Assert.True(hub.ArenaUI_1v1.panel_confirmRegister.activeSelf);
				}
			}
		}
		finally
		{
			GameTimeSingleton.sharedStartTime = start;
			GameTimeSingleton.fakeTime_CloseTime_1v1 = close;
			GameTimeSingleton.RefreshArenaTime();
		}
	}

	// The arena hub's tier badges name each tier of the table and dim those above the best tier reached in an
	// open arena season.
	[Fact]
	public void ArenaHub_TierBadges_DimTheTiersNotReached()
	{
		MenuFixture.Login();
		PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = null;
		PlayerGameDataSingleton.GetDataToServe_GameData_JJC2v2Ranking(new ServeData_JJCRankingBase() { open = 1, maxtier = 1 });
		Assert.Equal("", EngineHost.Command("click Bttn_Arena"));
		EngineHost.Step(2);
		UIPanel_JJCTier tiers = GameFixture.Find<UIPanel_JJCTier>();
		PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = null;
		Assert.Equal(GameFixture.Gm.JJCTier.JJCTiers[4].formalName, tiers.txt_S[4].text);
		Assert.Equal(new[] { 1f, 1f, 0.4f, 0.4f, 0.4f }, tiers.img_Icon.Select(i => i.color.a));
	}

	// The cup tiers window shows each tier's chests (a coin range, diamonds only when there are some).
	[Fact]
	public void CupGrading_EachTierShowsItsChests()
	{
		MenuFixture.Login();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_CupMatch>().BttnClick_OpenGradingPanel();
		EngineHost.Step(2);
		UIItem_GradingEgg[] eggs = GameFixture.Find<UIPanel_Grading>().GetComponentsInChildren<UIItem_GradingEgg>();
		Assert.Equal(4 * GameFixture.Gm.cupTies.Length, eggs.Length);
		Assert.Equal("", eggs[0].txt_Diamond.text);
		Assert.Equal("20-40", eggs[1].txt_CoinRange.text);
		Assert.Equal("1", eggs[1].txt_Diamond.text);
		// A chest with no skin card hides that row.
		Assert.False(eggs[1].txt_HeroOutlookNum.transform.parent.gameObject.activeSelf);
		Assert.True(eggs[2].txt_HeroOutlookNum.transform.parent.gameObject.activeSelf);
	}

	// The menu finds a new week (a new season): it reads the cup records, and the player's last-week record becomes
	// last season while a new season starts with the stars and the brave score reset, and is written. The cup window
	// then pays last season's reward: its skin (not taken then) and the diamonds of its best tier, written as taken.
	[Fact]
	public void CupSeason_NewWeekStartsASeason_AndLastSeasonsRewardIsTaken()
	{
		MenuFixture.Login(new ReadUserBaseInfoDto() { diamond = 5, cup = 1200, cptier = 1, star = 2 }, false);
		// A day in a week past the year's first (whose season 0 has no last season), by the game's own cheat date (the
		// next boot puts List_Top's setting back).
		GamePlaySingleton.enableCheatTime = true;
		GameTimeSingleton.cheatNow = GameTimeSingleton.cheatToday = new System.DateTime(2026, 6, 17);
		MenuFixture.LoadMenu();
		int season = PlayerGuideSingleton.crrtCupSeasonIndex;
		MenuFixture.Answer(MenuFixture.Pending("ReadCupInfo"), JArray.FromObject(new[] { new UserCupDto() { seasonid = season - 1, maxcuptier = 2, btlnum = 6, winnum = 4, sttlmtch = 2 } }));
		Assert.True(PlayerGuideSingleton.b_NewCupSeasonAvailable);
		Assert.Equal(season, (int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.seasonid);
		Assert.Equal(0, (int)PlayerSingleton.antiplayerbasedata.crrtstar);
		Assert.Equal(0, (int)PlayerSingleton.antiplayerbasedata.crrtcup);
		Assert.Equal(season, (int)MenuFixture.Content(MenuFixture.Pending("WriteCupInfo"))[0]["seasonid"]);

		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		EngineHost.Step(1);
		UIPanel_CupMatch cup = GameFixture.Find<UIPanel_CupMatch>();
		Assert.False(PlayerGuideSingleton.b_NewCupSeasonAvailable);
		Assert.Equal(season.ToString(), cup.txt_SeasonId.text);
		Assert.True(cup.historyRewardButton.activeSelf);

		cup.BttnClick_GetHistoryReward();
		Assert.Equal("x1", GameFixture.Find<UIMsg_PurchaseSkin>().txt_Num.text);
		JToken written = MenuFixture.Content(MenuFixture.Pending("WriteCupInfo"))[0];
		Assert.Equal(season - 1, (int)written["seasonid"]);
		Assert.Equal(1, (int)written["skingotstatus"]);
		Assert.Equal(1, (int)written["dmndgotstatus"]);
		RMQMessageDtoReq gain = MenuFixture.Pending("UpdateBaseInfo");
		Assert.Equal(5 + GameFixture.Gm.cupTies[2].CupMatchReward_Diamond, (int)MenuFixture.Content(gain)["baseinfo"]["diamond"]);
		MenuFixture.Answer(gain, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", aid = 100101, diamond = 35 }));
		Assert.Equal(35, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.NotNull(GameFixture.Find<UIMsg_Purchase>());
		Assert.False(cup.historyRewardButton.activeSelf);
	}
}
