using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The log-in and account jobs over RabbitMQ (some also or only over the HTTP scripts), against the game
// server stand-in (.ci/run starts it with the broker): the guest log-in registers the device's account, connects,
// reads the player's records and enters the main menu; a signed-up account logs in again by name and password.
[Collection("Engine")]
public class LoginTests
{
	[Fact]
	public void GuestLogin_RegistersConnectsAndEntersTheMainMenu()
	{
		GameFixture.Boot();
		GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();
		GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();   // a second click while loading does nothing
		Assert.True(EntersTheMenu());
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
		Assert.NotEqual(0, PlayerSingleton.player_UID);
		Assert.False(string.IsNullOrEmpty(PlayerSingleton.player_Token));
		Assert.NotNull(CurrencySingleton.antyScurrency);
	}

	// With the tester's switch on, the boot copies the quick log-in list onto the canvas; an entry with no
	// password logs in as a guest under the entry's name.
	[Fact]
	public void FastLogin_GuestEntry_EntersTheMenuUnderItsName()
	{
		GameFixture.Boot();
		PlayerSingleton.player_DeviceID = System.Guid.NewGuid().ToString("N");
		List_Top top = GameFixture.Find<List_Top>();
		Assert.Null(GameFixture.Find<UIPanel_JustForMe>());
		// The boot scene as the tester's build holds it: the switch on when List_Top wakes.
		top.b_openFastLogin = true;
		typeof(List_Top).GetMethod("Awake", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(top, null);
		EngineHost.Step(1);
		Assert.Equal("", EngineHost.Command("call UIPanel_JustForMe.BttnClick_Login Canvas/panel_FastLogin(Clone)/item_0"));
		Assert.True(EntersTheMenu());
		Assert.Equal("guest", PlayerSingleton.player_NickName);
	}

	// Over HTTP, a tester entry that the server doesn't know shows the failure and leaves no loading panel up.
	[Fact]
	public void FastLogin_OverHttp_AnUnknownEntryFailsWithoutHangingOnLoading()
	{
		GameFixture.Boot();
		ServerSingleton.b_useRabbitMQ = false;
		try
		{
			List_Top top = GameFixture.Find<List_Top>();
			top.b_openFastLogin = true;
			typeof(List_Top).GetMethod("Awake", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(top, null);
			EngineHost.Step(1);
			Assert.Equal("", EngineHost.Command("call UIPanel_JustForMe.BttnClick_Login Canvas/panel_FastLogin(Clone)/item_1"));
			UIMenu_Account_Main account = GameFixture.Find<UIMenu_Account_Main>();
			Assert.True(GameFixture.StepUntil(() => account.txt_Warning.text.Contains(StrUtil.GetText(FileType.Common, "登录失败")), 10f), account.txt_Warning.text);
			Assert.False(GameFixture.Find<UIManager_LoginMenu>().panel_Loading.activeSelf);
		}
		finally
		{
			ServerSingleton.b_useRabbitMQ = true;
		}
	}

	/// <summary>Runs frames until the main menu scene is loaded, at most seconds.</summary>
	internal static bool EntersTheMenu(float seconds = 30f)
	{
		return GameFixture.StepUntil(() => SceneManager.GetActiveScene().name == "ArmyChickenUI_Level_02", seconds);
	}

	/// <summary>A guest log-in from a new device (so a new guest account, whose queue no earlier test's client still reads).</summary>
	static void GuestLoginOnANewDevice()
	{
		GameFixture.Boot();
		PlayerSingleton.player_DeviceID = System.Guid.NewGuid().ToString("N");
		PlayerSingleton.player_UID = 0;   // a new device holds no player: a late reply to an earlier test's player is not its own
		PlayerSingleton.player_NickName = PlayerSingleton.player_PSW = "";   // nor an account's name and password
		GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();
		Assert.True(EntersTheMenu());
	}

	internal static string SignUp(string psw)
	{
		string name = "t" + System.Guid.NewGuid().ToString("N").Substring(0, 7);
		GameFixture.Boot();
		UIManager_LoginMenu login = GameFixture.Find<UIManager_LoginMenu>();
		login.input_SignUun.text = name;
		login.input_SignPsw.text = psw;
		login.input_SignCfmPsw.text = psw;
		login.input_SignEmail.text = name + "@example.com";
		login.BttnClick_SignUp();
		Assert.True(EntersTheMenu());
		return name;
	}

	static UIManager_LoginMenu LogIn(string name, string psw)
	{
		UIManager_LoginMenu login = GameFixture.Find<UIManager_LoginMenu>();
		login.input_Uun.text = name;
		login.input_Psw.text = psw;
		login.BttnClick_Login();
		GameFixture.StepUntil(() => !login || !login.panel_Loading.activeSelf || SceneManager.GetActiveScene().name == "ArmyChickenUI_Level_02", 30f);
		return login;
	}

	[Fact]
	public void SignUp_ThenLogIn_AWrongPasswordIsRefused()
	{
		string name = SignUp("secret1");
		long uid = PlayerSingleton.player_UID;

		GameFixture.Boot();
		UIManager_LoginMenu login = LogIn(name, "secret2");
		Assert.StartsWith(StrUtil.GetText(FileType.Common, "登录失败"), login.txt_Result.text);
		LogIn(name, "secret1");
		Assert.True(EntersTheMenu());
		Assert.Equal(uid, PlayerSingleton.player_UID);
	}

	// The forgotten password runs over the HTTP scripts (with RabbitMQ on, ServerConnectManager sends nothing); the stand-in server
	// writes the mailed code to its log (/tmp/gameserver.log, scripts/gameserver.sh).
	[Fact]
	public void ForgotPassword_TheMailedCodeSetsANewPassword()
	{
		string name = SignUp("secret1");
		GameFixture.Boot();
		ServerSingleton.b_useRabbitMQ = false;
		Assert.Equal("", UnityEngine.EngineHost.Command("click Bttn_ForgetPassword"));
		UnityEngine.EngineHost.Step(1);
		UIPanel_ForgetPassword forget = GameFixture.Find<UIPanel_ForgetPassword>();
		forget.input_Uun.text = name;
		forget.button_sendValidcode.onClick.Invoke();
		Assert.True(GameFixture.StepUntil(() => forget.input_ValiCode.interactable, 10f), forget.txt_Result.text);
		string code = System.Text.RegularExpressions.Regex.Match(File.ReadAllText("/tmp/gameserver.log"), "validation code for " + name + " <[^>]*>: (\\d+)").Groups[1].Value;

		forget.input_ValiCode.text = "1" + code;
		forget.input_newPsw.text = forget.input_newPsw2.text = "secret3";
		forget.BttnClick_ConfirmNewPsw();
		Assert.True(GameFixture.StepUntil(() => forget.txt_Result.text == StrUtil.GetText(FileType.Common, "验证码错误"), 10f));
		forget.input_ValiCode.text = code;
		forget.input_newPsw.text = forget.input_newPsw2.text = "secret3";
		forget.transform.Find("button_Confirm").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.True(GameFixture.StepUntil(() => !forget, 10f));
		Assert.Equal(IOHelper.GetMd532("secret3"), PlayerSingleton.player_PSW);
		Assert.Equal("", UnityEngine.EngineHost.Command("click Canvas/panel_ResetPswSuccess(Clone)/button_Close"));
		UnityEngine.EngineHost.Step(1);
		Assert.Null(GameObject.Find("panel_ResetPswSuccess(Clone)"));

		ServerSingleton.b_useRabbitMQ = true;
		LogIn(name, "secret3");
		Assert.True(EntersTheMenu());
	}

	// Over the HTTP scripts (sun, lgun): the log-in screen signs an account up, and a later start logs in
	// with it; a wrong password is refused.
	[Fact]
	public void AccountSignUpAndLogIn_OverHttp()
	{
		GameFixture.Boot();
		ServerSingleton.b_useRabbitMQ = false;
		try
		{
			string name = "h" + System.Guid.NewGuid().ToString("N").Substring(0, 7);
			UIManager_LoginMenu login = GameFixture.Find<UIManager_LoginMenu>();
			login.input_SignUun.text = name;
			login.input_SignPsw.text = login.input_SignCfmPsw.text = "secret1";
			login.input_SignEmail.text = name + "@example.com";
			login.BttnClick_SignUp();
			Assert.True(EntersTheMenu());

			GameFixture.Boot();
			ServerSingleton.b_useRabbitMQ = false;
			LogIn(name, "secret2");
			UIMenu_Account_Main account = GameFixture.Find<UIMenu_Account_Main>();
			Assert.True(GameFixture.StepUntil(() => account.txt_Warning.text.Contains(StrUtil.GetText(FileType.Common, "登录失败")), 10f), account.txt_Warning.text);
			LogIn(name, "secret1");
			Assert.True(EntersTheMenu());
		}
		finally
		{
			ServerSingleton.b_useRabbitMQ = true;
		}
	}

	// The link to the broker drops (the connection closes under the client); the overlay shows it, and its
	// reconnect button opens the link again with the account's uid and token.
	[Fact]
	public void LostLink_ShowsTheDisconnectedPanel_ReconnectRestoresIt()
	{
		GuestLoginOnANewDevice();
		RabbitMQClient client = GameFixture.Find<RabbitMQClient>();
		Canvas_RMQ overlay = client.canvas_RMQ;
		Assert.False(overlay.uipanel_disconnected.activeSelf);

		((RabbitMQ.Client.IConnection)typeof(RabbitMQClient).GetField("conn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client)).Abort();
		Assert.True(GameFixture.StepUntil(() => overlay.uipanel_disconnected.activeSelf, 10f));

		// Reconnected, the link carries requests again: the reconnect reads the player's record anew (the server's log).
		int logged = File.ReadAllText("/tmp/gameserver.log").Length;
		overlay.BttnClick_ReconnectRMQ();
		Assert.True(GameFixture.StepUntil(() => client.IsConnected && !overlay.uipanel_disconnected.activeSelf, 20f));
		string read = "odd.req." + PlayerSingleton.player_DeviceID + "." + PlayerSingleton.player_UID + " <- {\"action\":\"ReadBaseInfo\"";
		Assert.True(GameFixture.StepUntil(() => File.ReadAllText("/tmp/gameserver.log").Substring(logged).Contains(read), 10f));
	}

	// The account logs in on another device; the server tells this one, whose notice's button logs out.
	[Fact]
	public void LoginOnAnotherDevice_TheNoticeButtonLogsOut()
	{
		string name = SignUp("secret1");
		PlayerSingleton.player_DeviceID = System.Guid.NewGuid().ToString("N");
		GameFixture.Gm.rabbitmqclientmanager.RegisterAndLogin(name, IOHelper.GetMd532("secret1"), null, null, SignType.LocalUser, ActionEnum.Login);
		UIMsg_NormalMessage notice = null;
		Assert.True(GameFixture.StepUntil(() => (notice = GameFixture.Find<UIMsg_NormalMessage>()) != null, 10f));
		Assert.Equal("退出", notice.txt_Button.text);
		notice.BttnClick_Close();
		Assert.True(UnityEngine.EngineHost.QuitRequested);
	}

	// The sign-in against the server: the day's coins show at once (the base info is read back), the day signed is kept
	// there, so the next start offers no second sign-in that day, and the coins are in the base info that it reads.
	[Fact]
	public void SignIn_IsKeptOnTheServer_WithItsCoins()
	{
		string name = SignUp("secret1");
		UIPanel_SignUp panel = null;
		Assert.True(GameFixture.StepUntil(() => (panel = GameFixture.Find<UIPanel_SignUp>()) != null, 5f));
		AntiUserClaimDto day1 = PlayerGameDataSingleton.antiUserClaimInfo.claims[0];
		Assert.Equal(0, (int)day1.rewardid);
		panel.BttnClick_Sign();
		Assert.True(GameFixture.StepUntil(() => !panel, 10f));
		Assert.True(GameFixture.StepUntil(() => (int)CurrencySingleton.antyScurrency.coin == (int)day1.rewardnum, 10f));

		GameFixture.Boot();
		PlayerGameDataSingleton.antiUserClaimInfo = null;  // a new start holds none of it
		LogIn(name, "secret1");
		Assert.True(EntersTheMenu());
		UnityEngine.EngineHost.Step(5);
		Assert.Null(GameFixture.Find<UIPanel_SignUp>());
		Assert.Equal(1, (int)PlayerGameDataSingleton.antiUserClaimInfo.days);
		Assert.Equal((int)day1.rewardnum, (int)CurrencySingleton.antyScurrency.coin);
	}

	// Adding a friend runs over the HTTP scripts (sruid, then adfd): a signed-up player finds another by uid and asks them.
	[Fact]
	public void AddFriend_SearchesTheUidOverHttp_ThenSendsTheRequest()
	{
		SignUp("secret1");
		long other = PlayerSingleton.player_UID;
		SignUp("secret1");
		ServerSingleton.b_useRabbitMQ = false;
		UnityEngine.EngineHost.Command("click UIButton_Socialize");
		UnityEngine.EngineHost.Step(2);
		GameFixture.Find<UIPanel_Communication>().BttnClick_OpenAddFriend();
		UIPanel_SearchFriend search = GameFixture.Find<UIPanel_SearchFriend>();

		search.input_SearchUid.text = "999999";
		search.BttnClick_Search();
		Assert.True(GameFixture.StepUntil(() => search.txt_Result.text == StrUtil.GetText(FileType.Common, "该用户名不存在"), 10f), search.txt_Result.text);
		search.input_SearchUid.text = other.ToString();
		search.BttnClick_Search();
		Assert.True(GameFixture.StepUntil(() => search.txt_Result.text == StrUtil.GetText(FileType.Common, "好友请求已发送"), 10f), search.txt_Result.text);
		ServerSingleton.b_useRabbitMQ = true;
	}

	// A guest's sign-up runs over the HTTP scripts (ckun, gtf): a guest takes a free name and a password from the profile and then
	// logs in with them as the same player.
	[Fact]
	public void GuestToFormal_TakesAFreeName_ThenLogsInByIt()
	{
		GuestLoginOnANewDevice();
		long uid = PlayerSingleton.player_UID;
		ServerSingleton.b_useRabbitMQ = false;
		UnityEngine.EngineHost.Command("click Bttn_PlayerProfile");
		UIPanel_PlayerBaseProfile profile = null;
		Assert.True(GameFixture.StepUntil(() => (profile = GameFixture.Find<UIPanel_PlayerBaseProfile>()) && profile.button_GuestToFormal.activeSelf, 5f));
		profile.BttnClick_GuestToFormal();
		UnityEngine.EngineHost.Step(1);
		UIPanel_GuestToFormal formal = profile.panel_GuestToFormal.GetComponent<UIPanel_GuestToFormal>();

		string name = "g" + System.Guid.NewGuid().ToString("N").Substring(0, 7);
		formal.input_Uid.text = name;
		formal.Bttn_Checkuid();
		Assert.True(GameFixture.StepUntil(() => formal.buttonSignUp.interactable, 10f), formal.txt_checkUidResult.text);
		formal.input_psw.text = formal.input_cfmpsw.text = "secret1";
		formal.input_email_name.text = name + "@example.com";
		formal.Bttn_Sign();
		Assert.True(GameFixture.StepUntil(() => !formal.gameObject.activeSelf, 10f), formal.txt_Result.text);
		Assert.False(profile.button_GuestToFormal.activeSelf);

		ServerSingleton.b_useRabbitMQ = true;
		GameFixture.Boot();
		LogIn(name, "secret1");
		Assert.True(EntersTheMenu());
		Assert.Equal(uid, PlayerSingleton.player_UID);
	}

	// Over the HTTP scripts (the other backend, with RabbitMQ off): a new device's guest log-in makes its
	// account (gid), the player's data is made, and the player enters the menu.
	[Fact]
	public void HttpGuestLogin_MakesTheAccountAndItsData_ThenEntersTheMenu()
	{
		GameFixture.Boot();
		ServerSingleton.b_useRabbitMQ = false;
		PlayerSingleton.player_DeviceID = System.Guid.NewGuid().ToString("N");
		PlayerSingleton.player_UID = 0;
		GameFixture.Find<ServeMain_InnerTest>().Guest_LoginOrSign();
		Assert.True(EntersTheMenu(20f));
		Assert.NotEqual(0, PlayerSingleton.player_UID);
		Assert.NotNull(CurrencySingleton.antyScurrency);
		Assert.DoesNotContain(GameFixture.Log, l => l.Contains("Exception"));
		ServerSingleton.b_useRabbitMQ = true;
	}
}
