using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The data rules the jobs rest on: saved prefs, the records' conversions between the server DTOs and the
// anti-cheat copies, the game clock, currency changes, daily missions, achievements, the sign-in
// claims and the chest draw.
[Collection("Engine")]
public class DataTests
{
	/// <summary>
	/// The boot scene with a new player's data, as the login screen sets it up once subscribed
	/// (UIManager_LoginMenu.OnSubscribeSuccess_InitialUserGamedata), and no request pending.
	/// </summary>
	static CC_GameManager NewPlayer()
	{
		GameFixture.Boot();
		GamePlaySingleton.enableCheatTime = false;
		CurrencySingleton.Initial();
		PlayerSingleton.Initial();
		PlayerGameDataSingleton.Initial();
		GameTimeSingleton.Initial();
		SystemMessageSingleton.Initial();
		CC_GameManager gm = GameFixture.Gm;
		gm.RefreshGameDataOnDataLoaded(false);
		RabbitMQSingleton.rmqMessageRequestList = null;
		return gm;
	}

	/// <summary>The contents of the requests of this action built so far (kept pending before they are published).</summary>
	static List<JToken> Sent(string action)
	{
		return (RabbitMQSingleton.rmqMessageRequestList ?? new List<RMQMessageDtoReq>())
			.Where(r => r.action == action).Select(r => r.content == null ? null : JToken.FromObject(r.content)).ToList();
	}

	static void CheatDate(int year, int month, int day)
	{
		GamePlaySingleton.enableCheatTime = true;
		GameTimeSingleton.cheatNow = GameTimeSingleton.cheatToday = new DateTime(year, month, day);
	}

	[Fact]
	public void SavedPrefs_AccountSurvivesARestart_PasswordAndTokenStayObscured()
	{
		GameFixture.Boot();
		PlayerSingleton.GetPlayerNameInfo();
		string device = PlayerSingleton.player_DeviceID;
		PlayerSingleton.player_UID = 4242;
		PlayerSingleton.player_UUN = "hen01";
		PlayerSingleton.player_NickName = "Hen";
		PlayerSingleton.player_Token = "tok-secret-4242";
		PlayerSingleton.player_PSW = IOHelper.GetMd532("abc123");
		// As a successful log-in keeps them (UIManager_LoginMenu.OnRegisterLoginSuccess).
		PlayerSingleton.SetPlayer_UID();
		PlayerSingleton.SetPlayer_Token();
		PlayerSingleton.SetPlayer_UUN();
		PlayerSingleton.SetPlayer_NickName();
		PlayerSingleton.SetPlayer_PSW();

		string saved = File.ReadAllText(Path.Combine(EngineHost.DataPath, "playerprefs.json"));
		Assert.DoesNotContain("tok-secret-4242", saved);
		Assert.DoesNotContain(PlayerSingleton.player_PSW, saved);
		Assert.False(PlayerPrefs.HasKey("player_Token"));

		// The program starts again on the same device.
		string data = EngineHost.DataPath;
		EngineHost.Reset();
		EngineHost.DataPath = data;
		PlayerSingleton.player_UID = 0;
		PlayerSingleton.player_UUN = PlayerSingleton.player_NickName = PlayerSingleton.player_Token = PlayerSingleton.player_PSW = null;
		PlayerSingleton.GetPlayerNameInfo();
		Assert.Equal(4242, PlayerSingleton.player_UID);
		Assert.Equal("hen01", PlayerSingleton.player_UUN);
		Assert.Equal("Hen", PlayerSingleton.player_ShowingUserName);
		Assert.Equal("tok-secret-4242", PlayerSingleton.player_Token);
		Assert.Equal(IOHelper.GetMd532("abc123"), PlayerSingleton.player_PSW);
		Assert.Equal(device, PlayerSingleton.player_DeviceID);

		// A token an older version kept in plain prefs is read once and moved into the obscured ones.
		PlayerPrefs.SetString("player_Token", "old-plain");
		PlayerSingleton.GetPlayer_Token();
		Assert.Equal("old-plain", PlayerSingleton.player_Token);
		Assert.False(PlayerPrefs.HasKey("player_Token"));
		PlayerSingleton.player_Token = null;
		PlayerSingleton.GetPlayer_Token();
		Assert.Equal("old-plain", PlayerSingleton.player_Token);
	}

	// The controls, help tip, mode clicks, arena ranking and battle record saved in one run are read back by the
	// next start (List_Top.Awake).
	[Fact]
	public void SavedPrefs_SettingsAndRecordsAreReadBackAtTheNextStart()
	{
		GameFixture.Boot();
		ControllerSingleton.b_AttackMethod_ManuFire = true;
		ControllerSingleton.SaveAttackMethod();
		PlayerGuideSingleton.tipsHelpPanel = 1;
		PlayerGuideSingleton.SetTipsHelpPanel();
		PlayerGuideSingleton.SetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_1v2", "True");
		RankingSingleton.antiRanking_JJC1v1 = new AntiJJCRankingBase();
		RankingSingleton.SetAntiRankingJJC1v1();
		BattleRecordSingleton.battleRecords.Add(new BattleRecordBase() { deltaCupNum = 7 });
		BattleRecordSingleton.SetBattleRecord();

		string data = EngineHost.DataPath;
		ControllerSingleton.b_AttackMethod_ManuFire = false;
		PlayerGuideSingleton.tipsHelpPanel = 0;
		RankingSingleton.antiRanking_JJC1v1 = null;
		BattleRecordSingleton.battleRecords = new List<BattleRecordBase>();
		EngineHost.Reset();
		EngineHost.DataPath = data;
		GameStart.RegisterScenes();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		EngineHost.Step(3);
		Assert.True(ControllerSingleton.b_AttackMethod_ManuFire);
		Assert.Equal(1, PlayerGuideSingleton.tipsHelpPanel);
		Assert.True(PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v2);
		Assert.NotNull(RankingSingleton.antiRanking_JJC1v1);
		Assert.Equal(7, BattleRecordSingleton.battleRecords[0].deltaCupNum);
		// The hand-made record has no game mode, which no match leaves: take it out of the saved data and the list.
		BattleRecordSingleton.DeleteBattleRecord();
		BattleRecordSingleton.battleRecords = new List<BattleRecordBase>();
		PlayerGuideSingleton.tipsHelpPanel = 0;
		PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v2 = false;
		RankingSingleton.antiRanking_JJC1v1 = null;
	}

	[Fact]
	public void Records_RoundTripBetweenTheServerFormsAndTheObscuredCopies()
	{
		CC_GameManager gm = NewPlayer();

		NormalizedUserClaimInfo claims = new NormalizedUserClaimInfo() { days = 2, got = 1, deltaDaysFromFirstSign = 2, freeId = 5, claims = new List<NormalizedUserClaimDto>() };
		for (int i = 1; i <= 7; i++)
			claims.claims.Add(new NormalizedUserClaimDto() { claimid = i, rewardid = i == 3 ? 1001 : 0, rewardnum = 10 * i, rewardstatus = i <= 2 ? 1 : 0, claimdayofyear = i <= 2 ? 100 + i : 0 });
		PlayerGameDataSingleton.GetAntiData_Claim(claims);
		Assert.Equal(JToken.FromObject(claims).ToString(), JToken.FromObject(PlayerGameDataSingleton.SetAntiToNormalized_Claim()).ToString());

		CurrencySingleton.GetDataToServe_Currency(new ServeData_Currency() { coin = 1200, diamond = 35, nychrgd = 1 });
		Assert.Equal("{\"coin\":1200,\"diamond\":35,\"nychrgd\":1}", JToken.FromObject(CurrencySingleton.SetDataToServe_Currency()).ToString(Newtonsoft.Json.Formatting.None));

		// The card shop goes to the server as JSON inside a UserShopDto and comes back through the same reader.
		CurrencySingleton.GetDataToServe_RandomProduct(new ServeData_RandomProduct()
		{
			rfhnum = 2, RandomShopRefreshTimeValue = "2024/03/10 08:00:00",
			randomProduct = new List<RandomProducts>() { new RandomProducts() { slotid = 1, productID = 1002, productType = DropType.HERO } },
		});
		gm.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
		CurrencySingleton.Initial();
		CurrencySingleton.RefreshServeDataFromUserDto_Shop(Sent("WriteUserShopInfo").Single().ToObject<List<UserShopDto>>());
		Assert.Equal(2, (int)CurrencySingleton.antiRandomProducts.rfhnum);
		Assert.Equal("2024/03/10 08:00:00", (string)CurrencySingleton.antiRandomProducts.RandomShopRefreshTimeValue);
		Assert.Equal(DropType.HERO, CurrencySingleton.antiRandomProducts.randomProduct.Single().productType);

		// Daily missions are matched by uniqueID; one the save lacks starts over.
		DailyMissionListBase first = DailyMissionSingleton.mission.dailymission[0];
		first.progress.crrt = 1;
		first.b_Get = true;
		DailyMissionSingleton.mission.dailyActive = 40;
		ServeData_GameData_DailyMissionStatus status = DailyMissionSingleton.SetDataToServe_GameData_DailyMission();
		status.dailymission.RemoveAt(1);
		DailyMissionSingleton.mission.dailymission[1].progress.crrt = 1;
		first.progress.crrt = 0;
		first.b_Get = false;
		DailyMissionSingleton.mission.dailyActive = 0;
		DailyMissionSingleton.GetDataToServe_GameData_DailyMission(status);
		Assert.Equal(1, first.progress.crrt);
		Assert.True(first.b_Get);
		Assert.Equal(40, (int)DailyMissionSingleton.mission.dailyActive);
		Assert.Equal(0, DailyMissionSingleton.mission.dailymission[1].progress.crrt);
	}

	[Fact]
	public void ClaimReply_IsMatchedByIdCountedAndDatedFromTheFirstSign()
	{
		NewPlayer();
		CheatDate(2025, 1, 1);
		PlayerGameDataSingleton.antiUserClaimInfo = new AntiUserClaimInfo() { claims = new List<AntiUserClaimDto>() };
		for (int i = 1; i <= 7; i++)
			PlayerGameDataSingleton.antiUserClaimInfo.claims.Add(new AntiUserClaimDto() { claimid = i });

		// Signed on 30 and 31 December 2024 (days 365 and 366 of a leap year); the server lists them in any order.
		PlayerGameDataSingleton.RefreshServeDataFromUserDto_Claim(new List<NormalizedUserClaimDto>()
		{
			new NormalizedUserClaimDto() { claimid = 3, rewardid = 1, rewardnum = 20, rewardstatus = 0 },
			new NormalizedUserClaimDto() { claimid = 2, rewardid = 0, rewardnum = 50, rewardstatus = 1, claimdayofyear = 366 },
			new NormalizedUserClaimDto() { claimid = 1, rewardid = 1001, rewardnum = 5, rewardstatus = 1, claimdayofyear = 365 },
		});
		AntiUserClaimInfo info = PlayerGameDataSingleton.antiUserClaimInfo;
		Assert.Equal(2, (int)info.days);
		Assert.Equal(2, (int)info.deltaDaysFromFirstSign);
		Assert.Equal(1001, (int)info.claims[0].rewardid);
		Assert.Equal(20, (int)info.claims[2].rewardnum);
		GamePlaySingleton.enableCheatTime = false;
	}

	[Fact]
	public void GameTime_FollowsTheServerClock_AndCountsDaysAcrossTheYear()
	{
		NewPlayer();
		RabbitMQSingleton.CompareLatestTimestamp("ReadBaseInfoRsp", DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds());
		Assert.Equal(DateTime.Now.AddDays(1).Date, GameTimeSingleton.today());
		Assert.InRange(GameTimeSingleton.serveTimeStamp - DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds(), -5, 5);
		GameTimeSingleton.RefreshLocalTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		Assert.Equal(DateTime.Now.Date, GameTimeSingleton.today());

		CheatDate(2025, 1, 5);
		Assert.Equal(11, GameTimeSingleton.DeltaDayBetweenDateOfYear(360, 5));
		Assert.Equal(3, GameTimeSingleton.DeltaDayBetweenDateOfYear(2, 5));
		GamePlaySingleton.enableCheatTime = false;
	}

	[Fact]
	public void DailyMission_ANewDayResetsBeforeCounting_ANewWeekResetsTheWeekly_AClaimedOneStays()
	{
		CC_GameManager gm = NewPlayer();
		RabbitMQClientManager rmq = gm.rabbitmqclientmanager;
		ServeData_GameData_DailyMission m = DailyMissionSingleton.mission;
		DailyMissionListBase kills = m.dailymission[5];   // max 5
		DailyMissionListBase claimed = m.dailymission[6];

		// Saturday 9 March 2024 played; Sunday 10 March is the same (ISO) week.
		CheatDate(2024, 3, 10);
		m.latestDayNum = 69;
		m.latestWeekNum = 10;
		m.dailyActive = 30;
		m.weeklyActive = 80;
		kills.progress.crrt = 4;
		DailyMissionSingleton.Check_DailyMission_Shared(5, rmq, 2);
		Assert.Equal(2, kills.progress.crrt);
		Assert.False(kills.b_Get);
		Assert.Equal(0, (int)m.dailyActive);
		Assert.Equal(80, (int)m.weeklyActive);
		Assert.Equal(70, (int)m.latestDayNum);
		Assert.Single(Sent("WriteMissionSummary"));
		JToken sent = Sent("WriteMissionInfo").Last();
		Assert.Equal(2, (int)sent[5]["current_progress"]);

		DailyMissionSingleton.Check_DailyMission_Shared(5, rmq, 3);
		Assert.True(kills.b_Get);
		Assert.Equal(1, (int)Sent("WriteMissionInfo").Last()[5]["missionstatus"]);
		claimed.b_Got = true;
		claimed.progress.crrt = 3;
		DailyMissionSingleton.Check_DailyMission_Shared(6, rmq, 1);
		Assert.Equal(3, claimed.progress.crrt);

		// Monday: a new week as well.
		CheatDate(2024, 3, 11);
		DailyMissionSingleton.Check_DailyMission_Shared(5, rmq, 1);
		Assert.Equal(1, kills.progress.crrt);
		Assert.False(claimed.b_Got);
		Assert.Equal(0, (int)m.weeklyActive);
		Assert.Equal(11, (int)m.latestWeekNum);

		// New Year's Day follows the last day of the year.
		CheatDate(2025, 1, 1);
		m.latestDayNum = 366;
		DailyMissionSingleton.Check_DailyMission_Shared(5, rmq, 1);
		Assert.Equal(1, kills.progress.crrt);
		Assert.Equal(1, (int)m.latestDayNum);
		GamePlaySingleton.enableCheatTime = false;
	}

	[Fact]
	public void Achievements_CountToMaxAndReportEachStep_AClaimedOneIsSkipped_AServerListMerges()
	{
		CC_GameManager gm = NewPlayer();
		List<AchievementListBase> a = AchievementSingleton.achievement.achievements;
		a[0].b_Got = true;
		a[1].progress.crrt = a[1].progress.max - 1;

		AchievementSingleton.Check_Achievement_1_to_6(gm);
		List<JToken> sent = Sent("WriteArchievementInfo");
		Assert.Equal(5, sent.Count);
		Assert.Equal(0, a[0].progress.crrt);
		Assert.True(a[1].b_Get);
		Assert.Equal(new JArray(new JObject() { ["archievementid"] = a[1].achievementid, ["archievementstatus"] = 1, ["current_progress"] = a[1].progress.max }).ToString(), sent[0].ToString());
		Assert.Equal(1, a[2].progress.crrt);
		Assert.False(a[2].b_Get);

		// The server's full list replaces the flags and progress; an achievement it does not list starts over.
		AchievementSingleton.RefreshServeDataFromUserDto_Achievement(new List<UserArchievementDto>()
		{
			new UserArchievementDto() { archievementid = a[3].achievementid, archievementstatus = 2, current_progress = 7 },
			new UserArchievementDto() { archievementid = a[0].achievementid, archievementstatus = 1, current_progress = 1 },
		});
		Assert.True(a[3].b_Got);
		Assert.Equal(7, a[3].progress.crrt);
		Assert.False(a[0].b_Got);
		Assert.False(a[1].b_Get);
		Assert.Equal(0, a[2].progress.crrt);
	}

	[Fact]
	public void Currency_AGainIsSentAsAChangeToTheServersCopy_OtherFieldsLeftNull()
	{
		CC_GameManager gm = NewPlayer();
		PlayerSingleton.RefreshServeDataFromUserDto_PlayerBaseDto(new ReadUserBaseInfoDto() { uid = 77, coin = 500, diamond = 20, exp = 9 });
		CurrencySingleton.RefreshServeDataFromUserDto_Currency();
		Assert.True(CurrencySingleton.IfEnoughCoin(500));
		Assert.False(CurrencySingleton.IfEnoughCoin(501));
		Assert.True(CurrencySingleton.IfEnoughDiamond(20));
		Assert.False(CurrencySingleton.IfEnoughDiamond(21));

		gm.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 10, -120, "签到");
		JToken update = Sent("UpdateBaseInfo").Single();
		Assert.Equal(30, (int)update["baseinfo"]["diamond"]);
		Assert.Equal(380, (int)update["baseinfo"]["coin"]);
		Assert.Equal(JTokenType.Null, update["baseinfo"]["exp"].Type);
		Assert.Equal(500, (int)update["original"]["coin"]);
		Assert.Equal("签到", (string)update["reason"]);

		// The new-data form sends the local value of each flagged field as a change to the server's copy.
		CurrencySingleton.antyScurrency.coin = 650;
		gm.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
		JToken newdata = Sent("UpdateBaseInfo").Last();
		Assert.Equal(650, (int)newdata["baseinfo"]["coin"]);
		Assert.Equal(JTokenType.Null, newdata["baseinfo"]["diamond"].Type);
	}

	[Fact]
	public void ChestDraw_IsRepeatableBySeed_KeepsTheOddsAndSharesTheFragments()
	{
		CC_GameManager gm = NewPlayer();
		ChestDropManager drop = ChestDropManager.instance;
		Assert.False(drop.GetTheChestSpawner(gm.ChestID_To_EggListIndex(900), gm));
		Assert.True(drop.GetTheChestSpawner(gm.ChestID_To_EggListIndex(100), gm));
		Chest chest = gm.chestSpawnInDifference[gm.ChestID_To_EggListIndex(100)].chests[0];
		Assert.Same(chest, drop.RequestTheChest(gm, 101));
		Assert.Null(drop.RequestTheChest(gm, 102));
		// An egg without a number holds the chest of the player's cups (btpwr), min <= cups < max.
		PlayerSingleton.antiplayerbasedata.btpwr = chest._CupRange.max - 1;
		Assert.Same(chest, drop.RequestAChest(gm));
		PlayerSingleton.antiplayerbasedata.btpwr = chest._CupRange.max;
		Assert.Null(drop.RequestAChest(gm));

		UnityEngine.Random.InitState(7);
		string once = JToken.FromObject(drop.RequestAnEgg(0, gm)).ToString();
		UnityEngine.Random.InitState(7);
		Assert.Equal(once, JToken.FromObject(drop.RequestAnEgg(0, gm)).ToString());

		int withPossible = 0;
		for (int n = 0; n < 400; n++)
		{
			List<Drops> cards = drop.RequestAnEgg(0, gm);
			List<Drops> sure = cards.Where(c => !c.b_possibleLoot).ToList();
			// Two different cards of the pack share 5 to 10 fragments by the weights 2:1.
			Assert.Equal(2, sure.Select(c => c._uniqueIndex).Distinct().Count());
			int total = sure.Sum(c => c.m_dropNum);
			Assert.InRange(total, 5, 10);
			Assert.Equal(2 * total / 3, sure[0].m_dropNum);
			Drops possible = cards.SingleOrDefault(c => c.b_possibleLoot);
			if (possible != null)
			{
				withPossible++;
				Assert.InRange(possible.m_dropNum, 20, 50);
			}
		}
		Assert.InRange(withPossible, 160, 240);
	}

	// An altered Obscured value is caught by the anti-cheat manager on the game manager.
	[Fact]
	public void AntiCheat_AnAlteredValueDeletesTheRecordsReportsAndQuits()
	{
		GameFixture.Boot();
		RabbitMQSingleton.rmqMessageRequestList = null;
		BattleRecordSingleton.battleRecords = new List<BattleRecordBase>() { new BattleRecordBase() };
		BattleRecordSingleton.SetBattleRecord();
		CurrencySingleton.antyScurrency = new ServeData_AntiCurrency() { coin = 100 };

		// A memory editor changes the hidden coin value; the next read finds it altered.
		object coin = CurrencySingleton.antyScurrency.coin;
		System.Reflection.FieldInfo hidden = coin.GetType().GetField("hiddenValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		hidden.SetValue(coin, (int)hidden.GetValue(coin) ^ 0x5A5A);
		CurrencySingleton.antyScurrency.coin = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)coin;
		Assert.NotEqual(100, (int)CurrencySingleton.antyScurrency.coin);
		try
		{
			Assert.True(SystemSingleton.b_Cheating);
			Assert.False(PlayerPrefs.HasKey("battleRecordNum"));
			Assert.True(AudioListener.pause);
			Assert.NotNull(GameFixture.Find<UITips_DoNotCheat>());
			Assert.Equal((int)CheatAction.Cheater, (int)Sent("ReportCheat").Single());
			Assert.False(EngineHost.QuitRequested);
			EngineHost.Step(70);
			Assert.True(EngineHost.QuitRequested);
		}
		finally
		{
			AudioListener.pause = false;
			SystemSingleton.b_Cheating = false;
			// The anti-cheat deletes the saved records only; the hand-made one (no game mode) leaves the list too.
			BattleRecordSingleton.battleRecords = new List<BattleRecordBase>();
		}
	}
}
