using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client.Events;
using UnityEngine;

/// <summary>
/// Reaches the main menu as the RabbitMQ login does (UIManager_LoginMenu.OnSubscribeSuccess_InitialUserGamedata,
/// then LoadScene): the singletons' defaults, the tables' entries, the replies to the player's own ReadBaseInfo,
/// friend list, daily missions and activities, then scene "ArmyChickenUI_Level_02". Replies are crafted as the
/// server sends them and go in through the RabbitMQ consumer's callback (RabbitMQClient.Consumer_Received), so the
/// client's own checks (code, crc, pending list, timestamp) apply.
/// </summary>
public static class MenuFixture
{
	public const long Uid = 5001;

	public static void Login(int coin = 0, int diamond = 0, bool loadMenu = true)
	{
		Login(new ReadUserBaseInfoDto() { coin = coin, diamond = diamond }, loadMenu);
	}

	/// <summary>baseinfo is the server's record of the player (uid, nickname and avatar are filled in).</summary>
	public static void Login(ReadUserBaseInfoDto baseinfo, bool loadMenu = true)
	{
		DailyMissionSingleton.mission = new ServeData_GameData_DailyMission();
		GameFixture.Boot();
		Random.InitState(1);
		// A fresh start of the program: none of the player's data in memory yet.
		PlayerGameDataSingleton.antiplayergamedata_hero = null;
		PlayerGameDataSingleton.antiplayergamedata_weapon = null;
		PlayerGameDataSingleton.antiplayergamedata_heroskin = null;
		PlayerGameDataSingleton.antiUserClaimInfo = null;
		PlayerGameDataSingleton.playergamedata_arena_cup = null;
		PlayerGameDataSingleton.lastplayergamedata_arena_cup = null;
		PlayerGameDataSingleton.playergamedata_arena_usersortlist = null;
		PlayerGameDataSingleton.lastplayergamedata_arena_usersortlist = null;
		SocialSingleton._friendChatData = new EnhancedUI.SmallList<ChatMessageBase>();
		SocialSingleton.friendRequestMessageList = new List<FriendRequestMsgBase>();
		SocialSingleton.worldChatMessageList = null;
		SocialSingleton.latestWorldChatMessage = null;
		PlayerSingleton.player_UID = Uid;
		PlayerSingleton.player_Token = "token";
		PlayerSingleton.player_NickName = "tester";
		RabbitMQSingleton.rmqMessageRequestList = new List<RMQMessageDtoReq>();
		RabbitMQSingleton.latestMessageTimestamp = null;
		CurrencySingleton.tempExp = 0;

		CurrencySingleton.Initial();
		PlayerSingleton.Initial();
		PlayerGameDataSingleton.Initial();
		GameTimeSingleton.Initial();
		SystemMessageSingleton.Initial();
		GameFixture.Gm.RefreshGameDataOnDataLoaded(false);

		baseinfo.uid = Uid;
		baseinfo.nickname = baseinfo.nickname ?? "tester";
		baseinfo.aid = baseinfo.aid == 0 ? 100101 : baseinfo.aid;
		Reply("ReadBaseInfoRsp", 0, JObject.FromObject(baseinfo));
		Reply("ReadFriendListInfoRsp", 0, JObject.Parse("{frienduidlist:[]}"));
		Reply("ReadMissionSummaryRsp", 0, Missions(GameTimeSingleton.today(), "[]"));
		Reply("ReadActivityInfoRsp", 0, new JArray());

		if (loadMenu)
			LoadMenu();
	}

	/// <summary>A ReadMissionSummary answer: the missions' states and the day they belong to.</summary>
	public static JObject Missions(System.DateTime day, string missions)
	{
		return new JObject
		{
			["userDailyMissions"] = JArray.Parse(missions),
			["userMissionSummary"] = JObject.FromObject(new UserMissionSummaryDto() { latestDayNum = GameTimeSingleton.DateOfYear(day), latestWeekNum = GameTimeSingleton.weekOfYear(day) }),
		};
	}

	/// <summary>What UIManager_LoginMenu.LoadScene does for a player past the guide.</summary>
	public static void LoadMenu()
	{
		GameTimeSingleton.requestFriendMessageTime = GameTimeSingleton.now();
		PUNSingleton.GetTakingWeaponList();
		GameFixture.LoadScene("ArmyChickenUI_Level_02");
	}

	/// <summary>A reply or push as the server publishes it, taken in by the consumer; runs the frames that handle it.</summary>
	public static void Reply(string action, int reqseq, JToken content)
	{
		long timestamp = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		JObject msg = new JObject
		{
			["action"] = action,
			["returncode"] = 0,
			["timestamp"] = timestamp,
			["reqseq"] = reqseq,
			["content"] = content,
			["crc"] = RabbitMQClientManager.GetCrc(action, timestamp.ToString(), content),
		};
		byte[] body = Encoding.UTF8.GetBytes(msg.ToString(Newtonsoft.Json.Formatting.None));
		GameFixture.Find<RabbitMQClient>().Consumer_Received(null, new BasicDeliverEventArgs("test", 1, false, "amq.topic", "odd.res", null, body));
		EngineHost.Step(2);
	}

	/// <summary>The last request of this action still waiting for its reply.</summary>
	public static RMQMessageDtoReq Pending(string action)
	{
		return RabbitMQSingleton.rmqMessageRequestList.FindLast(r => r.action == action);
	}

	/// <summary>The pending request's content as JSON, as the server reads it.</summary>
	public static JToken Content(RMQMessageDtoReq req)
	{
		return JToken.FromObject(req.content);
	}

	/// <summary>The server's answer to a request that it stored: the written items back.</summary>
	public static void Answer(RMQMessageDtoReq req, JToken content = null)
	{
		Reply(req.action + "Rsp", req.sequence, content ?? Content(req));
	}
}
