using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Daily jobs of the main menu: sign-in, daily missions, achievements, the "I want" guide.
[Collection("Engine")]
public class MenuDailyTests
{
	// A new player's menu builds the seven-day list, saves it and opens the sign-in window, which cannot be
	// closed before signing; signing day 1 writes that claim, and the server's answer marks the day and shows the reward.
	[Fact]
	public void SignIn_NewPlayerSignsDayOne()
	{
		MenuFixture.Login();
		UIPanel_SignUp panel = GameFixture.Find<UIPanel_SignUp>();
		Assert.NotNull(panel);
		RMQMessageDtoReq list = MenuFixture.Pending("WriteClaimInfo");
		JArray claims = (JArray)MenuFixture.Content(list);
		Assert.Equal(GameFixture.Gm.signUp.Length, claims.Count);
		Assert.All(claims, c => Assert.Equal(0, (int)c["rewardstatus"]));
		Assert.Equal("x100", panel.txt_Num[0].text);
		Assert.True(panel.button_Sign.interactable);
		Assert.False(panel.button_Close.interactable);
		MenuFixture.Answer(list);

		panel.BttnClick_Sign();
		RMQMessageDtoReq sign = MenuFixture.Pending("WriteClaimInfo");
		Assert.NotEqual(list.sequence, sign.sequence);
		JObject day1 = (JObject)((JArray)MenuFixture.Content(sign))[0];
		Assert.Equal(1, (int)day1["claimid"]);
		Assert.Equal(1, (int)day1["rewardstatus"]);
		Assert.Equal(GameTimeSingleton.today().DayOfYear, (int)day1["claimdayofyear"]);

		MenuFixture.Answer(sign);
		Assert.Equal(1, (int)PlayerGameDataSingleton.antiUserClaimInfo.days);
		Assert.True(panel.tips_Signed[0].activeSelf);
		Assert.False(panel.button_Sign.gameObject.activeSelf);
		UIMsg_PurchaseSkin reward = GameFixture.Find<UIMsg_PurchaseSkin>();
		Assert.Equal("x100", reward.txt_Num.text);
		EngineHost.Step(1);
		Assert.Null(GameFixture.Find<UIPanel_SignUp>());
	}

	// The achievement list puts reached-but-unclaimed first, then the lowest unfinished one of each other
	// title (15 titles in the table), claimed last; claiming one writes status 2 and clears the window's badge.
	[Fact]
	public void Achievements_ListOrderAndClaim()
	{
		MenuFixture.Login();
		MenuFixture.Reply("ReadArchievementInfoRsp", 0, JArray.Parse("[{archievementid:1,archievementstatus:2,current_progress:1},{archievementid:2,archievementstatus:1,current_progress:1}]"));
		Assert.Equal("", EngineHost.Command("click UIButton_DailyMission"));
		EngineHost.Step(1);
		UIPanel_GrowGuide guide = GameFixture.Find<UIPanel_GrowGuide>();
		Assert.True(guide.tips_NewAchievement.activeSelf);
		guide.BttnClick_OpenAchievement();
		EngineHost.Step(1);

		UIItem_Achievement[] cells = Object.FindObjectsOfType<UIItem_Achievement>().OrderBy(c => c.dataIndex).ToArray();
		Assert.Equal(16, cells.Length);
		Assert.True(cells[0].button_Get.activeSelf);
		Assert.Equal("Achievement1", cells[0].txt_Title.text);
		Assert.Equal("Achievement2", cells[1].txt_Title.text);
		Assert.True(cells[cells.Length - 1].panel_Got.activeSelf);
		Assert.Equal("Achievement1", cells[cells.Length - 1].txt_Title.text);
		Assert.Equal(2, cells.Count(c => c.txt_Title.text == "Achievement1"));

		cells[0].BttnClick_Get();
		JObject write = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteArchievementInfo")))[0];
		Assert.Equal(2, (int)write["archievementid"]);
		Assert.Equal(2, (int)write["archievementstatus"]);
		Assert.False(cells[0].button_Get.activeSelf);
		Assert.True(cells[0].panel_Got.activeSelf);
		Assert.False(guide.tips_NewAchievement.activeSelf);
	}

	// The "I want" page of the daily window lists the guides of the chosen kind, each leading to its window.
	[Fact]
	public void IWant_ListsTheGuidesOfOneKind()
	{
		MenuFixture.Login();
		EngineHost.Command("click UIButton_DailyMission");
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_GrowGuide>().BttnClick_OpenIWant((int)BaseGuideType.我要金币);
		EngineHost.Step(1);
		UIPanel_IWant page = GameFixture.Find<UIPanel_IWant>();
		Assert.Equal("我要金币", page.txt_Type.text);
		UIItem_Iwant guide = Assert.Single(Object.FindObjectsOfType<UIItem_Iwant>());
		Assert.Equal("Guide1", guide.txt_title.text);
		Assert.Equal("GuideContent1", guide.txt_content.text);
		Assert.True(guide.buttonGoesTo.activeSelf);

		// Its go-to button opens the shop at the coins' page.
		guide.BttnClick_GoesTo();
		EngineHost.Step(1);
		Assert.True(GameFixture.Find<UIPanel_ShopMain>().panel_CurrencyShop.activeSelf);
	}

	// The server's mission progress is kept; play that completes a mission marks it reached, badges the
	// menu's button and writes the missions; missions from an earlier day start over and are written again.
	[Fact]
	public void DailyMissions_ProgressAndNewDay()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadMissionSummaryRsp", 0, MenuFixture.Missions(GameTimeSingleton.today(), "[{missionid:6,missionstatus:0,current_progress:4}]"));
		MenuFixture.LoadMenu();
		UIButton_DailyMission button = GameFixture.Find<UIButton_DailyMission>();
		Assert.False(button.tips.activeSelf);
		Assert.Null(MenuFixture.Pending("WriteMissionInfo"));

		DailyMissionSingleton.Check_DailyMission_Shared(5, GameFixture.Gm.rabbitmqclientmanager, 1);
		Assert.True(DailyMissionSingleton.mission.dailymission[5].b_Get);
		JObject written = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteMissionInfo"))).Single(m => (int)m["missionid"] == 6);
		Assert.Equal(5, (int)written["current_progress"]);
		button.RefreshTips();
		Assert.True(button.tips.activeSelf);

		MenuFixture.Reply("ReadMissionSummaryRsp", 0, MenuFixture.Missions(GameTimeSingleton.today().AddDays(-1), "[{missionid:6,missionstatus:1,current_progress:5}]"));
		Assert.Equal(0, DailyMissionSingleton.mission.dailymission[5].progress.crrt);
		Assert.False(DailyMissionSingleton.mission.dailymission[5].b_Get);
		Assert.Equal(GameTimeSingleton.today().DayOfYear, (int)MenuFixture.Content(MenuFixture.Pending("WriteMissionSummary"))["latestDayNum"]);
	}
}
