using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The activities window, from the server's activity list (ReadActivityInfo).
[Collection("Engine")]
public class MenuActivityTests
{
	// Activity types come in the order of their weight, the first one open; a reached goal is badged on its type and
	// activity buttons, and taking it writes the goal as got and clears the badges.
	[Fact]
	public void Activities_ListByWeightAndTakeAReachedGoal()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadActivityInfoRsp", 0, JArray.Parse(@"[
			{id:1,type:2,weight:2,title:'Daily',content:'Play every day',oddActivityEvents:[{id:11,activityid:1,minvalue:3,maxvalue:0,status:1,oddActivityEventsRewards:[{rewardid:0,rewardnum:100}]}]},
			{id:2,type:1,weight:1,title:'Fun',content:'Have fun',oddActivityEvents:[{id:21,activityid:2,minvalue:1,maxvalue:0,status:0,oddActivityEventsRewards:[{rewardid:1,rewardnum:5}]}]}]"));
		MenuFixture.LoadMenu();
		Assert.True(GameFixture.Find<UIPanel_MainMenuTips>().tip_ActiveEvent.activeSelf);
		Assert.Equal("", EngineHost.Command("click Bttn_ActivePromotion"));
		EngineHost.Step(2);

		UIButton_ActiveType[] types = Object.FindObjectsOfType<UIButton_ActiveType>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name).ToArray();
		Assert.Equal(2, types.Length);
		UIPanel_ActivePromotionEvent_N detail = GameFixture.Find<UIPanel_ActivePromotionEvent_N>();
		Assert.Equal("Have fun", detail.txt_Content.text);
		Assert.Equal("永久", detail.txt_PeriodFrom.text);
		UIButton_ActiveType daily = types.Single(t => t.name.EndsWith("DAILY"));
		Assert.True(daily.tips.activeSelf);

		daily.BttnClick_Open();
		EngineHost.Step(1);
		Assert.Equal("Play every day", detail.txt_Content.text);
		UIItem_ActiveEventReward goal = Assert.Single(Object.FindObjectsOfType<UIItem_ActiveEventReward>(), g => g.gameObject.activeInHierarchy);
		Assert.Equal("0x100", goal.txt_Rewards.text);
		Assert.True(goal.button_Get.activeSelf);

		goal.BttnClick_Get();
		JToken write = MenuFixture.Content(MenuFixture.Pending("WriteActivityEventsInfo"));
		Assert.Equal(11, (int)write["eventid"]);
		Assert.Equal(2, (int)write["status"]);
		EngineHost.Step(1);
		goal = Assert.Single(Object.FindObjectsOfType<UIItem_ActiveEventReward>(), g => g.gameObject.activeInHierarchy);
		Assert.True(goal.panel_Got.activeSelf);
		Assert.False(daily.tips.activeSelf);
	}

	// With no activity the window opens quietly: no event is shown and nothing is thrown.
	[Fact]
	public void Activities_NoneOpensQuietly()
	{
		MenuFixture.Login();
		GameFixture.Log.Clear();
		Assert.Equal("", EngineHost.Command("click Bttn_ActivePromotion"));
		EngineHost.Step(3);
		Assert.NotNull(GameFixture.Find<UIPanel_ActivePromotion>());
		Assert.Null(GameFixture.Find<UIPanel_ActivePromotionEvent_N>());
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
	}
}
