using System.Linq;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Social jobs of the main menu: the friend list and its online state, friend requests, a friend leaving, private
// chat, world chat, the group tab, battle invitations. Other players' messages
// come as pushes on the player's queue (UserEcho, UserCommunication), crafted here as the peer's client sends them.
[Collection("Engine")]
public class MenuSocialTests
{
	static JObject FromPeer(long uid, string nickname, string content)
	{
		return JObject.FromObject(new UserInteractionDto() { uid = uid, deviceid = "dev" + uid, nickname = nickname, aid = 100101, content = content });
	}

	static UIPanel_Communication_FriendList OpenFriends()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadFriendListInfoRsp", 0, JObject.Parse("{frienduidlist:['7001','7002']}"));
		MenuFixture.Reply("ReadFriendListWithBaseInfoRsp", 0, JArray.Parse("[{uid:7001,nickname:'ann',deviceid:'dev7001',aid:100101},{uid:7002,nickname:'bob',deviceid:'dev7002',aid:100201}]"));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click UIButton_Socialize"));
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_Communication_FriendList>();
	}

	static FriendListSlotCellView[] Rows()
	{
		return Object.FindObjectsOfType<FriendListSlotCellView>().Where(c => c.gameObject.activeInHierarchy).OrderBy(c => c.dataIndex).ToArray();
	}

	// Friends show offline until they answer the handshake; one that answers comes first, shown online.
	[Fact]
	public void FriendList_AnsweringFriendShowsOnlineFirst()
	{
		OpenFriends();
		FriendListSlotCellView[] rows = Rows();
		Assert.Equal(new[] { "ann", "bob" }, rows.Select(r => r.fiendName.text));
		Assert.All(rows, r => Assert.Equal(Color.red, r.img_FriendOnline.color));

		MenuFixture.Reply("UserEcho", 0, FromPeer(7002, "bob", "\\\\world\\\\"));
		rows = Rows();
		Assert.Equal(new[] { "bob", "ann" }, rows.Select(r => r.fiendName.text));
		Assert.Equal(Color.green, rows[0].img_FriendOnline.color);
		Assert.Equal(Color.red, rows[1].img_FriendOnline.color);
	}

	// As after a log-in: the friends' base info, read when the window opens, shows them at once, offline.
	[Fact]
	public void FriendList_BaseInfoReadOnOpeningShowsRows()
	{
		SocialSingleton._friendList.Clear();
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadFriendListInfoRsp", 0, JObject.Parse("{frienduidlist:['7001']}"));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click UIButton_Socialize"));
		EngineHost.Step(2);
		MenuFixture.Answer(MenuFixture.Pending("ReadFriendListWithBaseInfo"), JArray.Parse("[{uid:7001,nickname:'ann',deviceid:'dev7001',aid:100101}]"));
		FriendListSlotCellView row = Assert.Single(Rows());
		Assert.Equal("ann", row.fiendName.text);
		Assert.Equal(Color.red, row.img_FriendOnline.color);
	}

	// A sent message is kept with sensitive words masked and shown as the player's own; a friend's message
	// marks that friend's row while another chat is open, and shows in the friend's chat.
	[Fact]
	public void PrivateChat_SendAndReceive()
	{
		SentiWordsSingleton.SentiWords = new string[] { "bad" };
		OpenFriends();
		Rows().Single(r => r.fiendName.text == "ann").buttonChat.onClick.Invoke();
		UIPanel_Communication_FriendChat chat = GameFixture.Find<UIPanel_Communication_FriendChat>();
		Assert.Equal("ann", chat.txt_FriendName.text);
		chat.inputfield.text = "a bad day";
		chat.Bttn_SendFriendMessage();
		SentiWordsSingleton.SentiWords = null;
		Assert.Equal(string.Empty, chat.inputfield.text);
		ChatSlotCellView mine = Assert.Single(Object.FindObjectsOfType<ChatSlotCellView>(), c => c.gameObject.activeInHierarchy);
		Assert.True(mine.panel_chat_Mine.activeSelf);
		Assert.Equal("a （..咕咕咕..） day", mine.message_M.text);

		MenuFixture.Reply("UserCommunication", 0, FromPeer(7002, "bob", "hi there"));
		FriendListSlotCellView bob = Rows().Single(r => r.fiendName.text == "bob");
		Assert.True(bob.tweener.enabled);
		bob.BttnClick_OpenChatPanel();
		EngineHost.Step(1);
		ChatSlotCellView theirs = Assert.Single(Object.FindObjectsOfType<ChatSlotCellView>(), c => c.gameObject.activeInHierarchy);
		Assert.True(theirs.panel_chat_Other.activeSelf);
		Assert.Equal("hi there", theirs.message_O.text);
		Assert.Equal("bob", theirs.senderName_O.text);
	}

	// Another player's friend request pops up; agreeing tells them, saves the friend list with them
	// in it and reads their profile, which then shows in the friends; when they delete the player later, they leave
	// the list, which is saved again.
	[Fact]
	public void FriendRequest_AgreedThenDeletedByThem()
	{
		MenuFixture.Login();
		MenuFixture.Reply("FriendInvitation", 0, FromPeer(7003, "cid", "0"));
		UIPop_FriendMessage ask = GameFixture.Find<UIPop_FriendMessage>();
		Assert.True(ask.panel_addfriend_ask.activeSelf);
		Assert.Equal("cid", ask.txt_hisUun.text);

		Assert.Equal("", EngineHost.Command("click button_Agree"));
		EngineHost.Step(2);
		Assert.Null(GameFixture.Find<UIPop_FriendMessage>());
		Assert.Equal(new[] { "7003" }, MenuFixture.Content(MenuFixture.Pending("WriteFriendListInfo"))["frienduidlist"].Select(u => (string)u));
		RMQMessageDtoReq read = MenuFixture.Pending("ReadBaseInfo");
		Assert.Equal(7003, (long)MenuFixture.Content(read)["uid"]);
		MenuFixture.Answer(read, JObject.FromObject(new ReadUserBaseInfoDto() { uid = 7003, nickname = "cid", deviceid = "dev7003", aid = 100101 }));
		Assert.Equal("cid", Assert.Single(SocialSingleton._friendList).friendBaseData.nickname);

		MenuFixture.Reply("FriendInvitation", 0, FromPeer(7003, "cid", "delt"));
		Assert.Empty(SocialSingleton._friendUidList);
		Assert.Empty(SocialSingleton._friendList);
		Assert.Equal(2, RabbitMQSingleton.rmqMessageRequestList.Count(r => r.action == "WriteFriendListInfo"));
	}

	// The asking side: the other player's agreement pops up; OK keeps them as a friend (so their hello is
	// answered as a friend's), saves the list and reads their profile.
	[Fact]
	public void FriendRequest_AgreedByThem_KeepsTheFriend()
	{
		MenuFixture.Login();
		MenuFixture.Reply("FriendInvitation", 0, FromPeer(7003, "cid", "1"));
		UIPop_FriendMessage answer = GameFixture.Find<UIPop_FriendMessage>();
		Assert.True(answer.panel_addfriend_info.activeSelf);
		answer.BttnClick_OK();
		Assert.Equal(new[] { "7003" }, SocialSingleton._friendUidList);
		Assert.Equal(new[] { "7003" }, MenuFixture.Content(MenuFixture.Pending("WriteFriendListInfo"))["frienduidlist"].Select(u => (string)u));
		Assert.Equal(7003, (long)MenuFixture.Content(MenuFixture.Pending("ReadBaseInfo"))["uid"]);
	}

	// The friends window's group tab is not open yet: choosing it shows a tip.
	[Fact]
	public void GroupTab_ShowsNotOpenYet()
	{
		OpenFriends();
		UIPanel_Communication window = GameFixture.Find<UIPanel_Communication>();
		window.transform.Find("toggle_GroupList").GetComponent<Toggle>().isOn = true;
		Assert.Equal("功能暂未开放", TipsCenterManager.instance.txt_Tips.text);
	}

	// Over RabbitMQ: a signed-up player asks the sender of a world message to be friends; the request goes to that
	// player's own queue (its device and uid) as a FriendInvitation "0", which their client pops up.
	[Fact]
	public void AddFriend_FromAWorldMessage_SendsTheRequestToTheirQueue()
	{
		LoginTests.SignUp("secret1");
		using (IConnection conn = new ConnectionFactory() { HostName = "127.0.0.1", UserName = "guest", Password = "guest" }.CreateConnection())
		using (IModel channel = conn.CreateModel())
		{
			string queue = channel.QueueDeclare().QueueName;
			channel.QueueBind(queue, "amq.topic", "odd.res.dev7005.7005");
			MenuFixture.Reply("WorldChat", 0, FromPeer(7005, "eve", "hello"));
			Assert.Equal("", EngineHost.Command("click UIButton_WorldChat"));
			EngineHost.Step(2);
			Object.FindObjectsOfType<WorldChatSlotCellView>().Single().BttnClick_OpenInteractionPanel();
			EngineHost.Step(1);
			GameFixture.Find<UITips_ConfimAddFriend>().BttnClick_Confirm();
			BasicGetResult got = null;
			Assert.True(GameFixture.StepUntil(() => (got = channel.BasicGet(queue, true)) != null, 5f));
			JObject request = JObject.Parse(System.Text.Encoding.UTF8.GetString(got.Body));
			Assert.Equal("FriendInvitation", (string)request["action"]);
			Assert.Equal("0", (string)request["content"]["content"]);
			Assert.Equal(PlayerSingleton.player_UID, (long)request["content"]["uid"]);
		}
	}

	// A world message shows on the menu's chat button and in the world chat list; an empty or over-long
	// message is refused with a tip, a sent one clears the input.
	[Fact]
	public void WorldChat_ReceiveAndSendRules()
	{
		MenuFixture.Login();
		MenuFixture.Reply("WorldChat", 0, FromPeer(7004, "dee", "hello world"));
		UIButton_WorldChat button = GameFixture.Find<UIButton_WorldChat>();
		Assert.Equal("dee:", button.txt_Name.text);
		Assert.Equal("hello world", button.txt_NewMsg.text);

		Assert.Equal("", EngineHost.Command("click UIButton_WorldChat"));
		EngineHost.Step(2);
		WorldChatSlotCellView row = Assert.Single(Object.FindObjectsOfType<WorldChatSlotCellView>());
		Assert.Equal("hello world", row.txt_Content.text);

		UIPanel_Communication_WorldChat chat = GameFixture.Find<UIPanel_Communication_WorldChat>();
		chat.BttnClick_SendWorldChat();
		Assert.Equal("内容为空", TipsCenterManager.instance.txt_Tips.text);
		chat.inputfield_chat.text = new string('a', 200);
		chat.BttnClick_SendWorldChat();
		Assert.Equal("请不要超过200字", TipsCenterManager.instance.txt_Tips.text);
		Assert.Equal(200, chat.inputfield_chat.text.Length);
		chat.inputfield_chat.text = "hi all";
		chat.OnInputFieldEndEdit();
		chat.BttnClick_SendWorldChat();
		Assert.True(string.IsNullOrEmpty(chat.inputfield_chat.text));
		Assert.Null(SocialSingleton.latestWorldChatMessage);
	}

	// World chat over Photon Chat, in the older social window (the HTTP backend's log-in connects its chat client): a sent
	// world message comes back on the world channel into the world tab's list as the player's own, and while the
	// friend tab is up it lights the world tab's tip instead; an empty input sends nothing.
	[Fact]
	public void WorldChat_OldSocialWindowOverPhotonChat()
	{
		GameFixture.Boot();
		PUNSingleton.customRoomName = null;   // a fresh start: no friend room, so a world message goes to the world channel
		ServerSingleton.b_useRabbitMQ = false;
		PlayerSingleton.player_DeviceID = System.Guid.NewGuid().ToString("N");
		PlayerSingleton.player_UID = 0;
		GameFixture.Find<ServeMain_InnerTest>().Guest_LoginOrSign();
		Assert.True(LoginTests.EntersTheMenu());
		EngineHost.Step(3);
		Assert.Equal("", EngineHost.Command("click Bttn_Socialize"));
		EngineHost.Step(2);
		UIPanel_Socialize social = GameFixture.Find<UIPanel_Socialize>();
		Assert.Equal("", EngineHost.Command("click button_World"));
		EngineHost.Step(2);
		ChatSlotController world = social.panel_world.m_ChatSlotCtrl;
		int shown = world.scroller.GetComponentsInChildren<ChatSlotCellView>().Length;

		Assert.Equal("", EngineHost.Command("click button_forceSend"));
		EngineHost.Step(2);
		Assert.Equal(shown, world.scroller.GetComponentsInChildren<ChatSlotCellView>().Length);
		world.inputfield.text = "hello all";
		Assert.Equal("", EngineHost.Command("click button_forceSend"));
		Assert.Equal("", world.inputfield.text);
		Assert.Equal("", EngineHost.Command("click button_Friend"));
		EngineHost.Step(2);
		Assert.True(social.TipsWorldchat.activeSelf);
		Assert.Equal("", EngineHost.Command("click button_World"));
		EngineHost.Step(2);
		Assert.False(social.TipsWorldchat.activeSelf);
		Assert.Equal(shown + 1, world.scroller.GetComponentsInChildren<ChatSlotCellView>().Length);
		ChatSlotCellView mine = world.scroller.GetComponentsInChildren<ChatSlotCellView>().Single(c => c.dataIndex == shown);
		Assert.True(mine.panel_chat_Mine.activeSelf);
		Assert.Equal("hello all", mine.message_M.text);
		ServerSingleton.b_useRabbitMQ = true;
	}

	// A friend's details open from the friend ranking; deleting the friend (after the confirm step) drops them
	// from the friends and saves the friend list.
	[Fact]
	public void FriendDetails_DeleteFriend()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadFriendListInfoRsp", 0, JObject.Parse("{frienduidlist:['7001']}"));
		MenuFixture.Reply("ReadFriendListWithBaseInfoRsp", 0, JArray.Parse("[{uid:7001,nickname:'ann',deviceid:'dev7001',aid:100101,cup:900}]"));
		MenuFixture.LoadMenu();
		EngineHost.Command("click Bttn_Ranking");
		EngineHost.Step(2);
		Object.FindObjectsOfType<RankingSlotCellView>().Single(r => r.txt_PlayerUun.text == "ann").BttnClick_OpenPlayerBaseInfo();
		UIPanel_PlayerBaseDataInfo info = GameFixture.Find<UIPanel_PlayerBaseDataInfo>();
		Assert.Equal("ann", info.txt_playerName.text);
		Assert.Equal("900", info.txt_playerCrrtCup.text);

		info.BttnClick_DeleteFriend();
		Assert.True(info.panel_confirmDeleteFriend.activeSelf);
		info.BttnClick_ConfirmDeleteFriend();
		Assert.Empty(SocialSingleton._friendUidList);
		Assert.Empty(SocialSingleton._friendList);
		Assert.Empty(MenuFixture.Content(MenuFixture.Pending("WriteFriendListInfo"))["frienduidlist"]);
		EngineHost.Step(1);
		Assert.Null(GameFixture.Find<UIPanel_PlayerBaseDataInfo>());
	}

	// A friend's battle invitation ("room#created") pops up with who sent it; agreeing opens the lobby for
	// that room.
	[Fact]
	public void BattleInvitation_AgreeOpensTheLobbyForTheRoom()
	{
		MenuFixture.Login();
		string invitation = "room42#" + GameTimeSingleton.now().AddSeconds(-90).ToString();
		MenuFixture.Reply("BattleInvitation", 0, FromPeer(7001, "ann", invitation));
		UIPop_JoinBattleMsg ask = Assert.Single(Object.FindObjectsOfType<UIPop_JoinBattleMsg>());
		Assert.True(ask.panel_ask.activeSelf);
		Assert.Equal("ann", ask.txt_hisUid.text);

		ask.BttnClick_Agree();
		EngineHost.Step(2);
		Assert.Equal("room42", PUNSingleton.customRoomName);
		Assert.NotNull(GameFixture.Find<UIPanel_Lobby>());
		Assert.Null(GameFixture.Find<UIPop_JoinBattleMsg>());
	}

	// A friend's refusal of the player's invitation ("rjb") pops up as a notice to the inviter.
	[Fact]
	public void BattleInvitation_RefusalIsShownToTheInviter()
	{
		MenuFixture.Login();
		MenuFixture.Reply("BattleInvitation", 0, FromPeer(7001, "ann", "rjb"));
		UIPop_JoinBattleMsg refusal = Assert.Single(Object.FindObjectsOfType<UIPop_JoinBattleMsg>());
		Assert.True(refusal.panel_info.activeSelf);
		Assert.False(refusal.panel_ask.activeSelf);
		Assert.Equal("ann", refusal.txt_hisUid.text);
	}
}
