using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Profile jobs: the profile window and the menu header, nickname, avatar, battle history; the play
// hub's badge of the recommended mode.
[Collection("Engine")]
public class MenuProfileTests
{
	// The profile shows the server's record of the player and the most used hero; a player with a nickname is not
	// offered the guest conversion.
	[Fact]
	public void Profile_ShowsThePlayersRecord()
	{
		MenuFixture.Login(new ReadUserBaseInfoDto() { plvl = 1, vlvl = 3, exp = 150, btlpwr = 777, maxwin = 9 }, false);
		MenuFixture.Reply("ReadHeroInfoRsp", 0, JArray.Parse("[{heroid:1001,unlckd:true,usdn:2},{heroid:1002,unlckd:true,usdn:5}]"));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click Bttn_PlayerProfile"));
		EngineHost.Step(2);

		UIPanel_PlayerBaseProfile p = GameFixture.Find<UIPanel_PlayerBaseProfile>();
		Assert.Equal("tester", p.txt_PlayerShowName.text);
		Assert.Equal(MenuFixture.Uid.ToString(), p.txt_PlayerUid.text);
		Assert.Equal("2", p.txt_PlayerLevel.text);
		Assert.Equal("3", p.txt_PlayerVIPLevel.text);
		Assert.Equal("777", p.txt_PlayerCrrtCup.text);
		Assert.Equal("9", p.txt_PlayerWinNum.text);
		Assert.Equal("150/300", p.txt_Exp.text);
		Assert.Equal(0.5f, p.slider_Exp.value);
		Assert.Equal("Hero1002", p.txt_HobbyHero.text);
		Assert.Equal("N/A", p.txt_HobbyWeapon.text);
		Assert.True(p.button_PlayerSetting.activeSelf);
		Assert.False(p.button_GuestToFormal.activeSelf);
	}

	// At the menu's open the play hub badges the mode recommended today (tug, open every day in the settings), and
	// only a mode open that weekday is recommended.
	[Fact]
	public void PlayHub_BadgesTheRecommendedModeAtOpen()
	{
		GamePlaySingleton.recommandGameplayType = 0;   // a fresh start of the program: none recommended yet
		MenuFixture.Login();
		UIPanel_Start hub = GameFixture.Find<UIPanel_Start>();
		Assert.Equal(GamePlayType.TUG, GamePlaySingleton.recommandGameplayType);
		Assert.True(hub.panel_TugType.activeSelf);
		Assert.False(hub.panel_BossType.activeSelf);

		// On a Sunday a mode open on Saturday alone (6) or closed (0) is not open, so the landlord mode is recommended.
		GamePlaySingleton.recommandGameplayType = 0;
		MenuFixture.Login(loadMenu: false);
		GamePlaySingleton.enableCheatTime = true;
		GameTimeSingleton.cheatNow = GameTimeSingleton.cheatToday = new System.DateTime(2026, 12, 13);
		SystemSingleton.riverOpen = 6;
		SystemSingleton.flagOpen = 0;
		try { MenuFixture.LoadMenu(); }
		finally { SystemSingleton.riverOpen = SystemSingleton.flagOpen = 8; }
		Assert.Equal(GamePlayType.LANDLORD, GamePlaySingleton.recommandGameplayType);
	}

	// Experience waiting from earlier play flies into the header: enough for two levels raises the level twice,
	// keeps the rest, shows the level-up popup and sends the new level and exp.
	[Fact]
	public void Header_PendingExpRaisesTheLevel()
	{
		MenuFixture.Login(loadMenu: false);
		CurrencySingleton.tempExp = 450;
		MenuFixture.LoadMenu();
		EngineHost.Step(90);

		Assert.Equal(2, (int)PlayerSingleton.antiplayerbasedata.plevel);
		Assert.Equal(50, (int)PlayerSingleton.antiplayerbasedata.crrtexp);
		Assert.Equal(0, CurrencySingleton.tempExp);
		UIPanel_PlayerInfo header = GameFixture.Find<UIPanel_PlayerInfo>();
		Assert.Equal("3", header.txt_PlayerLevel.text);
		Assert.Equal("50/600", header.txt_Exp.text);
		Assert.NotNull(GameFixture.Find<UIPanel_PlayerLevelUp>());
		JToken sent = MenuFixture.Content(MenuFixture.Pending("UpdateBaseInfo"))["baseinfo"];
		Assert.Equal(2, (int)sent["plvl"]);
		Assert.Equal(50, (int)sent["exp"]);
	}

	static UIPanel_PlayerSafeInfo OpenNicknameChange(int diamond, int renames)
	{
		MenuFixture.Login(diamond: diamond);
		MenuFixture.Reply("ReadArchievementInfoRsp", 0, JArray.Parse("[{archievementid:45,archievementstatus:0,current_progress:" + renames + "}]"));
		EngineHost.Command("click Bttn_PlayerProfile");
		EngineHost.Step(2);
		GameFixture.Find<UIPanel_PlayerBaseProfile>().BttnClick_OpenSafeInfo();
		EngineHost.Step(1);
		UIPanel_PlayerSafeInfo safe = GameFixture.Find<UIPanel_PlayerSafeInfo>();
		safe.BttnClick_ChangeUun();
		safe.input_newUun.text = "newname";
		safe.Bttn_OnInputFieldEndEdit();
		return safe;
	}

	// A rename costs 50 diamonds per earlier rename; confirming sends the diamond spend, the server's answer
	// lowers the balance and sends the new nickname, whose answer shows it.
	[Fact]
	public void ChangeNickname_SpendsDiamondsThenRenames()
	{
		UIPanel_PlayerSafeInfo safe = OpenNicknameChange(300, 2);
		Assert.Equal("100", safe.txt_diamondcostuun.text);
		Assert.True(safe.button_ConfirmChangeUun.interactable);
		safe.button_ConfirmChangeUun.onClick.Invoke();

		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		Assert.Equal("ChangeNickname", (string)order["productid"]);
		Assert.Equal((int)PayChannel.Diamond, (int)order["paychannel"]);
		Assert.Equal(100, (int)order["fee"]);
		Assert.Equal(300, (int)CurrencySingleton.antyScurrency.diamond);

		order["status"] = 2;
		MenuFixture.Answer(spend, new JArray(order));
		Assert.Null(MenuFixture.Pending("WriteUserPurchaseInternalInfo"));
		Assert.Equal(200, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.Equal(200, PlayerSingleton.originalPlayerBaseInfo.diamond);
		Assert.Equal(100, PlayerSingleton.originalPlayerBaseInfo.diamondcostnum);
		Assert.True(safe.panel_loading.activeSelf);

		RMQMessageDtoReq rename = MenuFixture.Pending("UpdateBaseInfo");
		Assert.Equal("newname", (string)MenuFixture.Content(rename)["baseinfo"]["nickname"]);
		MenuFixture.Answer(rename, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "newname", diamond = 200, diamondcostnum = 100, aid = 100101 }));
		Assert.Equal("newname", safe.txt_uun.text);
		Assert.False(safe.panel_loading.activeSelf);
		EngineHost.Step(31);
		Assert.Equal("200", GameFixture.Find<UIPanel_CurrencySt>().txt_Diamond.text);
	}

	// With too few diamonds nothing is asked of the server; when the server refuses the spend ([null]) the
	// player is told and no rename is sent.
	[Fact]
	public void ChangeNickname_RefusedSpendsDoNotRename()
	{
		UIPanel_PlayerSafeInfo safe = OpenNicknameChange(30, 2);
		safe.BttnClick_ConfirmChangeUun();
		Assert.Null(MenuFixture.Pending("WriteUserPurchaseInternalInfo"));
		UITips_NotEnoughDiamond tip = GameFixture.Find<UITips_NotEnoughDiamond>();
		Assert.NotNull(tip);
		Object.Destroy(tip.gameObject);
		EngineHost.Step(1);

		MenuFixture.Reply("ReadBaseInfoRsp", 0, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", diamond = 300, aid = 100101 }));
		safe.BttnClick_ConfirmChangeUun();
		Assert.Null(GameFixture.Find<UITips_NotEnoughDiamond>());
		MenuFixture.Answer(MenuFixture.Pending("WriteUserPurchaseInternalInfo"), JArray.Parse("[null]"));
		Assert.Equal(300, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.NotNull(GameFixture.Find<UITips_NotEnoughDiamond>());
		Assert.False(safe.panel_loading.activeSelf);
		Assert.Null(MenuFixture.Pending("UpdateBaseInfo"));
	}

	// The avatar window lists every skin, marks the one in use, refuses a locked one, and confirming an
	// owned one makes it the avatar and sends it.
	[Fact]
	public void ChangeAvatar_PicksAnOwnedSkin()
	{
		MenuFixture.Login();
		EngineHost.Command("click Bttn_PlayerProfile");
		EngineHost.Step(2);
		Assert.Equal("", EngineHost.Command("click button_Avatar"));
		EngineHost.Step(2);
		UIPanel_PlayerAvatarItem[] items = Object.FindObjectsOfType<UIPanel_PlayerAvatarItem>();
		Assert.Equal(6, items.Length);
		Assert.True(items.Single(i => i.avatarID == 100101).panel_mAvatar.activeSelf);

		UIPanel_PlayerAvatarItem locked = items.Single(i => i.avatarID == 100102);
		Assert.True(locked.panel_locked.activeSelf);
		locked.m_toggle.isOn = true;
		locked.BttnClick_Select();
		Assert.False(locked.m_toggle.isOn);

		UIPanel_PlayerAvatarItem owned = items.Single(i => i.avatarID == 100201);
		owned.m_toggle.isOn = true;
		owned.BttnClick_Select();
		GameFixture.Find<UIPanel_PlayerAvatar>().BttnClick_Confirm();
		Assert.Equal(100201, PlayerSingleton.pPlayerBase.avatarid);
		Assert.Equal(100201, (int)MenuFixture.Content(MenuFixture.Pending("UpdateBaseInfo"))["baseinfo"]["aid"]);
		Assert.True(owned.panel_mAvatar.activeSelf);
		Assert.Same(GameFixture.Gm.characters[1]._characterOutlook[0].Avatar, GameFixture.Find<UIPanel_PlayerBaseProfile>().img_PlayerAvatar.sprite);
	}

	// The battle history page lists the records the battles left, newest first, with the outcome, the cups
	// won or lost and each player's kills/deaths/helps.
	[Fact]
	public void BattleHistory_NewestFirst()
	{
		MenuFixture.Login();
		BattleRecordSingleton.battleRecords = new System.Collections.Generic.List<BattleRecordBase>()
		{
			Record(true, 12, "tester", 5),
			Record(false, -8, "tester", 1),
		};
		EngineHost.Command("click Bttn_PlayerProfile");
		EngineHost.Step(2);
		GameFixture.Find<UIPanel_PlayerProfile>().BttnClick_OpenBattleHistory();
		EngineHost.Step(2);

		UIItem_BattleHistoryMain[] rows = Object.FindObjectsOfType<UIItem_BattleHistoryMain>().OrderBy(r => r.dataIndex).ToArray();
		Assert.Equal(2, rows.Length);
		Assert.True(rows[0].panel_Lose.activeSelf);
		Assert.Equal("-8", rows[0].txt_DeltaCup.text);
		Assert.Equal("tester  1/0/0", rows[0].txt_Players[0].text);
		Assert.True(rows[1].panel_Win.activeSelf);
		Assert.Equal("rival  2/1/0", rows[1].txt_Players[1].text);
		Assert.False(rows[1].txt_Players[2].gameObject.activeSelf);
		Assert.False(GameFixture.Find<UIPanel_BattleHistory>().tips_NoRecords.activeSelf);
		BattleRecordSingleton.battleRecords = new System.Collections.Generic.List<BattleRecordBase>();
	}

	static BattleRecordBase Record(bool win, int cups, string me, int kills)
	{
		return new BattleRecordBase()
		{
			b_Win = win,
			deltaCupNum = cups,
			battleTimeValue = "2026-01-01",
			gamePlay = new GamePlayBase() { gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._1v1 },
			friendinfo = new System.Collections.Generic.List<MultiplePlayerStatusBase>() { new MultiplePlayerStatusBase() { m_PlayerName = me, Obm_Kills = kills } },
			enemyinfo = new System.Collections.Generic.List<MultiplePlayerStatusBase>() { new MultiplePlayerStatusBase() { m_PlayerName = "rival", Obm_Kills = 2, Obm_Deaths = 1 } },
		};
	}
}
