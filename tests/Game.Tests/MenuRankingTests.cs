using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Job 23: the world ranking, the server's ranking file (url_rankList + "R1-50.txt").
// Job 24: the friend ranking, from the friends' base info the server sent (ReadFriendListWithBaseInfo).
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
}
