using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Mail and system messages, from the server's activity list (ReadActivityInfo); and the notices that
// this list brings at log-in.
[Collection("Engine")]
public class MenuMailTests
{
	// A logout notice pops up when the menu starts, with no way to close it, and is marked read; an unread mail shows
	// in the inbox with the new-mail badge, and taking it writes its goal as got and clears the badge.
	[Fact]
	public void Mail_LogoutNoticeAndInbox()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadActivityInfoRsp", 0, JArray.Parse(@"[
			{id:1,type:6,title:'Gift',content:'For you',oddActivityEvents:[{id:11,activityid:1,minvalue:0,maxvalue:0,status:0}]},
			{id:2,type:6,action:1,title:'Closing',content:'Server closes',oddActivityEvents:[{id:21,activityid:2,minvalue:0,maxvalue:0,status:2}]}]"));
		MenuFixture.LoadMenu();

		UIPanel_PrivateMessage notice = GameFixture.Find<UIPanel_PrivateMessage>();
		Assert.Equal("Closing", notice.txt_title.text);
		Assert.False(notice.button_close.gameObject.activeSelf);
		Assert.Equal(21, (int)MenuFixture.Content(MenuFixture.Pending("WriteActivityEventsInfo"))["eventid"]);

		Assert.Equal("", EngineHost.Command("click UIButton_Email"));
		EngineHost.Step(2);
		UIPanel_Email inbox = GameFixture.Find<UIPanel_Email>();
		Assert.True(inbox.tips_NewSystemMsg.activeSelf);
		UIItem_SystemMessage[] mails = Object.FindObjectsOfType<UIItem_SystemMessage>().OrderBy(m => m.dataIndex).ToArray();
		Assert.Equal(new[] { "Gift", "Closing" }, mails.Select(m => m.txt_Title.text));
		Assert.True(mails[0].button_Get.activeSelf);
		Assert.False(mails[1].button_Get.activeSelf);

		mails[0].BttnClick_Get();
		JToken write = MenuFixture.Content(MenuFixture.Pending("WriteActivityEventsInfo"));
		Assert.Equal(11, (int)write["eventid"]);
		Assert.Equal(2, (int)write["status"]);
		Assert.False(mails[0].button_Get.activeSelf);
		Assert.False(inbox.tips_NewSystemMsg.activeSelf);
		EngineHost.Step(1);
		Assert.False(GameFixture.Find<UIButton_Email>().tips.activeSelf);
	}

	// An important notice in the log-in's activity read holds the player on the log-in screen; an update notice's
	// button opens its link and goes no further, a plain one's button (labelled OK) lets the player into the menu.
	[Fact]
	public void LoginNotice_HoldsTheLogInUntilRead_AnUpdateNoticeGoesNoFurther()
	{
		MenuFixture.Login(loadMenu: false);
		GameFixture.Gm.rabbitmqclientmanager.iReadActivityInfo = GameFixture.Find<UIManager_LoginMenu>();
		MenuFixture.Reply("ReadActivityInfoRsp", 0, JArray.Parse(@"[
			{id:3,type:7,action:4,title:'New version',content:'Please update',extra:'http://127.0.0.1:8088/update'}]"));
		UIMsg_ImportantMessage notice = GameFixture.Find<UIMsg_ImportantMessage>();
		Assert.Equal("New version", notice.txt_Title.text);
		notice.BttnClick_Close();
		EngineHost.Step(2);
		Assert.Contains("OpenURL: http://127.0.0.1:8088/update", GameFixture.Log);
		Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Object.DestroyImmediate(notice.gameObject);

		MenuFixture.Reply("ReadActivityInfoRsp", 0, JArray.Parse(@"[{id:4,type:7,title:'Welcome',content:'Have fun'}]"));
		notice = GameFixture.Find<UIMsg_ImportantMessage>();
		Assert.Equal("Welcome", notice.txt_Title.text);
		Assert.Equal("确定", notice.txt_Button.text);
		notice.BttnClick_Close();
		EngineHost.Step(2);
		Assert.Equal("ArmyChickenUI_Level_02", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
