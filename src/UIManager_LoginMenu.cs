using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Beebyte.Obfuscator;

/// <summary>
/// RabbitMQ login screen. Log-in, guest log-in and sign-up all go through RegisterAndLogin: its
/// answer gives the uid and token, ConnectRabbit opens the broker with them, and once the consumer
/// is subscribed the player's records are read (a new account first writes its starting records).
/// The activity read goes last; its answer, or the close of the important notice it brings, loads
/// the next scene.
/// </summary>
public class UIManager_LoginMenu : MonoBehaviour, IRegisterLogin, IReadActivityInfo
{
	public CC_GameManager gamemanager;

	public InputField input_Uun;
	public InputField input_Psw;

	public InputField input_SignUun;
	public InputField input_SignPsw;
	public InputField input_SignCfmPsw;
	public InputField input_SignEmail;

	public Text txt_Result;
	public GameObject panel_Loading;

	ActionEnum m_action;
	SignType m_signType;
	bool b_SceneLoading;
	// The HTTP backend's log-in (it sends nothing with RabbitMQ on).
	ServeMain_InnerTest servemain;

	void Start()
	{
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		servemain = (ServeMain_InnerTest)FindObjectOfType(typeof(ServeMain_InnerTest));
		PlayerSingleton.GetPlayerNameInfo();
		panel_Loading.SetActive(false);
		txt_Result.text = string.Empty;
	}

	void ShowResult(string str)
	{
		txt_Result.text = str;
	}

	[SkipRename]
	public void BttnClick_Login()
	{
		if (panel_Loading.activeSelf)
			return;
		string uun = input_Uun.text.Trim();
		string psw = input_Psw.text.Trim();

		string check = PublicFunctions.CheckUun(uun, false);
		if (check != "0")
		{
			ShowResult(check);
			return;
		}
		check = PublicFunctions.CheckPassword(psw);
		if (check != "0")
		{
			ShowResult(check);
			return;
		}

		PlayerSingleton.player_UUN = uun;
		PlayerSingleton.player_PSW = IOHelper.GetMd532(psw);
		// Over HTTP the scene's ServeMain_InnerTest logs in, as the tester's list does.
		servemain.Player_Login(uun, PlayerSingleton.player_PSW);
		RegisterAndLogin(uun, PlayerSingleton.player_PSW, null, null, SignType.LocalUser, ActionEnum.Login);
	}

	/// <summary>
	/// A guest is known by the device and sends the hash of an empty password; as after the HTTP
	/// guest log-in, it keeps no nickname or password of its own, which marks it a guest
	/// (CheckIsGuest).
	/// </summary>
	[SkipRename]
	public void BttnClick_GuestLogin()
	{
		// The loading panel covers the screen while a log-in is awaited.
		if (panel_Loading.activeSelf)
			return;
		PlayerSingleton.player_NickName = null;
		PlayerSingleton.player_PSW = null;
		RegisterAndLogin(PlayerSingleton.player_DeviceID, IOHelper.GetMd532(string.Empty), null, null, SignType.Tourist, ActionEnum.Login);
	}

	[SkipRename]
	public void BttnClick_SignUp()
	{
		if (panel_Loading.activeSelf)
			return;
		string uun = input_SignUun.text.Trim();
		string psw = input_SignPsw.text.Trim();
		string cfmpsw = input_SignCfmPsw.text.Trim();
		string email = input_SignEmail.text.Trim();

		if (psw != cfmpsw)
		{
			ShowResult(StrUtil.GetText(FileType.Common, "密码不一致"));
			return;
		}
		string check = PublicFunctions.CheckUun(uun, true);
		if (check != "0")
		{
			ShowResult(check);
			return;
		}
		check = PublicFunctions.CheckPassword(psw);
		if (check != "0")
		{
			ShowResult(check);
			return;
		}

		PlayerSingleton.player_UUN = uun;
		PlayerSingleton.player_NickName = uun;
		PlayerSingleton.player_PSW = IOHelper.GetMd532(psw);
		PlayerSingleton.player_Email = email;
		servemain.Player_SignUp(uun, PlayerSingleton.player_PSW, email);
		RegisterAndLogin(uun, PlayerSingleton.player_PSW, uun, email, SignType.LocalUser, ActionEnum.Register);
	}

	/// <summary>
	/// Sends the register or log-in request with this screen as its listener. A login forbidden by
	/// the version notice goes no further.
	/// </summary>
	public void RegisterAndLogin(string uun, string psw, string nickname, string email, SignType signtype, ActionEnum action)
	{
		if (ServerSingleton.b_ForbiteLogin)
		{
			ShowResult(StrUtil.GetText(FileType.Common, "登录失败"));
			return;
		}
		m_action = action;
		m_signType = signtype;
		PlayerSingleton.m_SignType = signtype;

		// Only the broker's log-in answers here (the HTTP log-in of the tester's list shows its own result).
		panel_Loading.SetActive(ServerSingleton.b_useRabbitMQ);
		gamemanager.rabbitmqclientmanager.iRegisterLogin = this;
		gamemanager.rabbitmqclientmanager.RegisterAndLogin(uun, psw, nickname, email, signtype, action);
	}

	/// <summary>
	/// The manager has put the account's uid and token into PlayerSingleton. They are kept on the
	/// device (a new account first wipes what an earlier one left there) and the broker is opened
	/// with them.
	/// </summary>
	public void OnRegisterLoginSuccess(ActionEnum action, string result)
	{
		if (action == ActionEnum.Register)
		{
			SystemSingleton.ResetAll();
			ShowResult(StrUtil.GetText(FileType.Common, "注册成功"));
		}
		else
		{
			ShowResult(StrUtil.GetText(FileType.Common, "欢迎回来，正在获取游戏信息"));
		}
		PlayerSingleton.SetPlayer_UID();
		PlayerSingleton.SetPlayer_Token();
		PlayerSingleton.SetPlayer_UUN();
		PlayerSingleton.SetPlayer_NickName();
		PlayerSingleton.SetPlayer_PSW();

		gamemanager.rabbitmqclientmanager.ConnectRabbit(PlayerSingleton.player_UID.ToString(), PlayerSingleton.player_Token);
	}

	/// <summary>
	/// A guest log-in that fails makes the device's guest account, as the HTTP guest log-in does.
	/// </summary>
	public void OnRegisterLoginFailed(ActionEnum action, int code)
	{
		if (m_signType == SignType.Tourist && action == ActionEnum.Login)
		{
			RegisterAndLogin(PlayerSingleton.player_DeviceID, IOHelper.GetMd532(string.Empty), null, null, SignType.Tourist, ActionEnum.Register);
			return;
		}
		panel_Loading.SetActive(false);
		ShowResult(StrUtil.GetText(FileType.Common, "登录失败") + " (" + code + ")");
	}

	/// <summary>
	/// The player's data starts from the defaults and the tables; the replies then fill it in, one
	/// per frame, in the order asked. A new account writes those defaults as its first records.
	/// </summary>
	public void OnSubscribeSuccess_InitialUserGamedata()
	{
		ShowResult(StrUtil.GetText(FileType.Common, "正在解压游戏数据"));
		PUNSingleton.crrtBattleNum = 0;

		CurrencySingleton.Initial();
		PlayerSingleton.Initial();
		PlayerGameDataSingleton.Initial();
		GameTimeSingleton.Initial();
		SystemMessageSingleton.Initial();
		gamemanager.RefreshGameDataOnDataLoaded(false);

		RabbitMQClientManager rmq = gamemanager.rabbitmqclientmanager;
		rmq.iReadActivityInfo = this;
		if (m_action == ActionEnum.Register)
		{
			rmq.WriteBaseInfo();
			rmq.WriteAllHeroInfo();
			rmq.WriteAllWeaponInfo();
			rmq.WriteAllSkinInfo(gamemanager);
			rmq.WriteMissionSummary();
			rmq.WriteAllMissionInfo();
			rmq.WriteAllArchievementInfo();
			rmq.WriteAllCareerInfo();
			rmq.WriteCupInfo(false, false);
			rmq.WriteGamePlayInfo(GamePlayType.LANDLORD);
			rmq.WriteGamePlayInfo(GamePlayType.BOSS);
			rmq.WriteFriendListInfo();
			rmq.WriteUserShopInfo_CardsRandomShop();
			rmq.ReadBaseInfo();
		}
		else
		{
			rmq.ReadBaseInfo();
			rmq.ReadHeroInfo();
			rmq.ReadWeaponInfo();
			rmq.ReadSkinInfo();
			rmq.ReadMissionSummary();
			rmq.ReadArchievementInfo();
			rmq.ReadClaimInfo();
			rmq.ReadCareerInfo();
			rmq.ReadCupInfo();
			rmq.ReadGamePlayInfo();
			rmq.ReadFriendListInfo();
			rmq.ReadUserShopInfo();
		}
		rmq.ReadActivePromotionInfo();
	}

	public void OnReadActivityInfo_Success()
	{
		LoadScene();
	}

	public void OnReadActivityInfo_Failed()
	{
		panel_Loading.SetActive(false);
		ShowResult(StrUtil.GetText(FileType.Common, "获取用户信息失败，请检查检查网络，并重启游戏"));
	}

	/// <summary>
	/// Leaves the login screen: to the tutorial for a player who has not begun the guide, else to
	/// the main menu. The screen stops listening first, so a later re-subscribe does not load the
	/// player's data again.
	/// </summary>
	public void LoadScene()
	{
		if (b_SceneLoading)
			return;
		b_SceneLoading = true;

		gamemanager.rabbitmqclientmanager.iRegisterLogin = null;
		gamemanager.rabbitmqclientmanager.iReadActivityInfo = null;

		GameTimeSingleton.requestFriendMessageTime = GameTimeSingleton.now();
		PUNSingleton.GetTakingWeaponList();
		// The guide step the server keeps in the player's base info.
		PlayerGuideSingleton.playerGuideStep = (NewPlayerGuide)PlayerSingleton.pPlayerBase.guide;

		if (GamePlaySingleton.enableCheatStartNewPlayerGuide)
		{
			PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide1_Freshman;
		}

		if (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide0_NULL)
		{
			ControllerSingleton.b_AttackMethod_ManuFire = true;
			ControllerSingleton.SaveAttackMethod();
			PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();

			PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Casual_Training;
			PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TRAINING;
			PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;
			PUNSingleton.ObtakingHero = 1001;
			PUNSingleton.ObtakingHeroOutlookId = 100101;
			PUNSingleton.takingHeroAttribute = new TakingHeroAttribute();
			PUNSingleton.takingHeroAttribute.ObHeroLevel = 0;
			PUNSingleton.takingHeroAttribute.ObHP = gamemanager.characters[0]._characterLevel[0].HP;
			PUNSingleton.takingHeroAttribute.ObMoveSpeed = (float)gamemanager.characters[0]._characterLevel[0].MoveSpeed / 10;
			PUNSingleton.takingHeroAttribute.ObSkillBasePoint = gamemanager.characters[0]._characterLevel[0].SkillBasePoint;

			PUNSingleton.takingWeaponList = new List<TakingWeaponAttribute>();
			PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 21001 });
			PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 11001 });
			PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 41001 });

			SceneManager.LoadScene("PVE_normal_JiaoCheng");
		}
		else
		{
			SceneManager.LoadScene("ArmyChickenUI_Level_02");
		}
	}
}
