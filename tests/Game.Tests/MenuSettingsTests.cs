using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Settings, help and the cheat window: the windows the main menu's buttons open, as a player uses them.
[Collection("Engine")]
public class MenuSettingsTests
{
	static T OpenSettings<T>() where T : Component
	{
		SystemSingleton.m_Language = SystemLanguage.ChineseSimplified;
		SystemSingleton.b_SelfHost = false;
		MenuFixture.Login();
		Assert.Equal("", EngineHost.Command("click Bttn_SystemSetting"));
		EngineHost.Step(2);
		return GameFixture.Find<T>();
	}

	// Language and region change in memory at once (opening marks the loaded region: here not the
	// self-hosted server), and are saved only when the window closes.
	[Fact]
	public void Settings_LanguageAndRegion_AreSavedOnClose()
	{
		UIPanel_SystemSetting_Language panel = OpenSettings<UIPanel_SystemSetting_Language>();
		Assert.False(SystemSingleton.b_SelfHost);
		Assert.True(panel.selected_CHN.activeSelf);
		Assert.False(panel.selected_China.activeSelf);

		panel.BttnClick_Language_English();
		panel.BttnClick_Region_US();
		Assert.True(panel.selected_ENG.activeSelf);
		Assert.False(panel.selected_CHN.activeSelf);
		Assert.False(panel.selected_China.activeSelf);
		Assert.Equal("English", Language.LanguageService.Instance.Language.Name);
		Assert.False(SystemSingleton.b_SelfHost);
		Assert.Equal(CloudRegionCode.us, SystemSingleton.m_Region);
		Assert.False(PlayerPrefs.HasKey("m_Language"));

		panel.BttnClick_Close();
		Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt("m_Language"));
		Assert.Equal((int)CloudRegionCode.us, PlayerPrefs.GetInt("m_Region"));
		Assert.Equal(0, PlayerPrefs.GetInt("b_SelfHost", -1));
		SystemSingleton.m_Language = SystemLanguage.ChineseSimplified;
		Language.LanguageService.Instance.Language = null;
	}

	// Volume, quality, frame rate and auto-lock take effect and are saved at once.
	[Fact]
	public void Settings_VolumeQualityFrameAutoLock_TakeEffectAndAreSaved()
	{
		UIPanel_SystemSetting_Voice voice = OpenSettings<UIPanel_SystemSetting_Voice>();
		voice.scroll_Voice.value = 0.25f;
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("m_Voice"));

		UIpanel_SystemSetting_Quality quality = GameFixture.Find<UIpanel_SystemSetting_Quality>();
		quality.BttnClick_Quality_Good(1);
		Assert.Equal(1, PlayerPrefs.GetInt("m_Quality"));
		Assert.True(quality.select_good.activeSelf);
		Assert.False(quality.select_low.activeSelf);

		UIpanel_SystemSetting_Frame frame = GameFixture.Find<UIpanel_SystemSetting_Frame>();
		frame.BttnClick_High_60();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(60, PlayerPrefs.GetInt("m_FrameQuality"));
		frame.BttnClick_Fastest();
		Assert.Equal(-1, Application.targetFrameRate);
		Assert.Equal(-1, PlayerPrefs.GetInt("m_FrameQuality"));
		Assert.True(frame.selected_Fastest.activeSelf);
		Assert.False(frame.selected_High_60.activeSelf);

		UIPanel_SystemSetting_Control control = GameFixture.Find<UIPanel_SystemSetting_Control>();
		control.switcher_AutoLock.BttnClick_Switch();
		control.BttnClick_AutoLock(control.switcher_AutoLock);
		Assert.False(ControllerSingleton.autoSelectTarget);
		ControllerSingleton.LoadAutoSelectTarget();
		Assert.False(ControllerSingleton.autoSelectTarget);
		ControllerSingleton.autoSelectTarget = true;
	}

	// A theme is saved at once and the menu's theme panel follows it.
	[Fact]
	public void Settings_Theme_SwitchesTheMenuTheme()
	{
		UIPanel_SystemSetting_Theme theme = OpenSettings<UIPanel_SystemSetting_Theme>();
		UIPanel_ThemeSwitch menu = GameFixture.Find<UIPanel_ThemeSwitch>();
		theme.BttnClick_Theme_NewYear();
		Assert.True(menu.panel_Theme_NewYear.activeSelf);
		Assert.False(menu.panel_Theme_Default.activeSelf);
		Assert.Equal((int)GameTheme.NewYear, PlayerPrefs.GetInt("m_GameTheme"));
		theme.BttnClick_Theme_Default();
		Assert.True(menu.panel_Theme_Default.activeSelf);
	}

	// The help button's tip shows until the help window has been opened once; during the guide, before its
	// result step, the button does nothing.
	[Fact]
	public void Help_OpensOnceGuideAllowsAndClearsItsTip()
	{
		PlayerGuideSingleton.tipsHelpPanel = 0;
		MenuFixture.Login();
		UIButton_Help help = GameFixture.Find<UIButton_Help>();
		Assert.True(help.tip.activeSelf);

		GamePlaySingleton.enableNewPlayerGuide = true;
		PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide1_Freshman;
		EngineHost.Command("click UIButton_Help");
		GamePlaySingleton.enableNewPlayerGuide = false;
		Assert.Null(GameFixture.Find<UIPanel_Help>());
		Assert.True(help.tip.activeSelf);

		Assert.Equal("", EngineHost.Command("click UIButton_Help"));
		UIPanel_Help panel = GameFixture.Find<UIPanel_Help>();
		Assert.NotNull(panel);
		Assert.False(help.tip.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tipsHelpPanel"));
		panel.BttnClick_CupTier();
		Assert.Equal(0.5f, panel.scrollbar.value);
	}

	// The cheat window's hero page: a fragment added to the shown hero is written to the server at once.
	[Fact]
	public void Cheat_HeroPageWritesTheAddedFragment()
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadHeroInfoRsp", 0, JArray.Parse("[{heroid:1001,unlckd:true,clvl:2,cfgm:10,colkidx:100101}]"));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click Bttn_Cheat"));
		EngineHost.Step(1);
		UIPanel_Cheat cheat = GameFixture.Find<UIPanel_Cheat>();
		cheat.BttnClick_Page1();
		Assert.Equal("10", cheat.cell_hero.txt_CrrtFragment.text);

		cheat.BttnClick_AddHeroFragment();
		JObject write = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteHeroInfo")))[0];
		Assert.Equal(1001, (int)write["heroid"]);
		Assert.Equal(11, (int)write["cfgm"]);
		Assert.Equal(2, (int)write["clvl"]);
		Assert.Equal("11", cheat.cell_hero.txt_CrrtFragment.text);
	}

	// The cheat window's arena test page sets an arena's state and closing hour by hand.
	[Fact]
	public void Cheat_ArenaTestPageSetsTheArenaHours()
	{
		MenuFixture.Login();
		Assert.Equal("", EngineHost.Command("click Bttn_Cheat"));
		EngineHost.Step(1);
		Panel_ArenaTest page = GameFixture.Find<Panel_ArenaTest>();
		int close = GameTimeSingleton.fakeTime_CloseTime_1v1;
		Assert.Equal(close.ToString(), page.input_1v1_CloseTime_H.text);
		page.input_1v1_CrrtStatus.text = "1";
		page.input_1v1_CloseTime_H.text = "23";
		page.BttnClick_Confirm1v1();
		Assert.Equal(23, GameTimeSingleton.fakeTime_CloseTime_1v1);
		Assert.Equal(1, (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open);
		GameTimeSingleton.fakeTime_CloseTime_1v1 = close;
		PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
		GameTimeSingleton.RefreshArenaTime();
	}

	// The cheat window's random test page shares each draw (5 to 10 fragments) 2:1 between two of its six cards
	// and tallies the runs; its test room makes the prefab a room object that the keys move.
	[Fact]
	public void Cheat_RandomTestPageSharesTheDrawsAndMovesTheRoomObject()
	{
		MenuFixture.Login();
		Assert.Equal("", EngineHost.Command("click Bttn_Cheat"));
		EngineHost.Step(1);
		Test_ForRandom page = GameFixture.Find<Test_ForRandom>();
		Assert.Equal("", EngineHost.Command("call Test_ForRandom.BttnClick_Random_N"));
		string[] last = page.txt_crrtResult.text.Trim().Split('\n');
		Assert.Equal(2, last.Length);
		int first = int.Parse(last[0].Split(' ')[^1]), second = int.Parse(last[1].Split(' ')[^1]);
		Assert.InRange(first + second, 5, 10);
		Assert.Equal((int)(2f * (first + second) / 3f), first);
		int drops = 0, shares = 0;
		foreach (RandomTestBase row in page.random)
		{
			drops += row.dropNum;
			shares += row.resultNum;
		}
		Assert.InRange(drops, 500, 1000);
		Assert.Equal(200, shares);
		Assert.EndsWith("总计： 100      " + drops, page.txt_Summay.text);

		Assert.Equal("", EngineHost.Command("call Test_ForRandom.BttnClick_CreateRoom"));
		Assert.True(GameFixture.StepUntil(() => PhotonNetwork.inRoom));
		EngineHost.Step(1);
		Assert.Equal("Test_ForRandom_Object(Clone)", page.target.name);
		float x = page.target.position.x;
		Assert.Equal("", EngineHost.Command("key D"));
		EngineHost.Step(1);
		Assert.True(page.target.position.x > x);
		page.BttnClick_LeaveRoom();
		Assert.True(GameFixture.StepUntil(() => PhotonNetwork.connectionState == ConnectionState.Disconnected && !PhotonNetwork.inRoom));
		Object.Destroy(page.target.gameObject);
	}
}
