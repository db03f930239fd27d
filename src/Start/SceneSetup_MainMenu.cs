using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu (scene 1, "ArmyChickenUI_Level_02") as the scene holds it: the "Canvas" with the
/// header (UIPanel_PlayerInfo, UIPanel_CurrencySt), the play panel (UIPanel_Start), the badge
/// owner (UIPanel_MainMenuTips), the menu buttons (UIButton_* and the buttons that open the
/// profile, heroes, weapons, ranking, activities, settings, arena and cheat windows with a
/// PopupOpener), the theme switch and the guide hand (PlayerGuideManager); beside it the scene's
/// managers (ServerMessageManager, ServerManager_FriendsInfo, Manager_Purchase3rdSDK,
/// Manager_PurchaseValidation, Manager_Ranking), "BackgroundMusic" and the chick (AvatarSys2). The managers that live
/// through every scene (TipsCenterManager, Outlook_Manager, ChestDropManager,
/// ObjectPoolController) come with the boot scene's prefabs.
/// </summary>
public static class SceneSetup_MainMenu
{
	public static void Setup()
	{
		Prefabs.BeginScene();

		// ---- the managers of the scene ----
		Manager_Purchase3rdSDK purchaseSdk = new GameObject("Manager_Purchase3rdSDK").AddComponent<Manager_Purchase3rdSDK>();
		new GameObject("Manager_PurchaseValidation").AddComponent<Manager_PurchaseValidation>();
		Manager_Ranking ranking = new GameObject("Manager_Ranking").AddComponent<Manager_Ranking>();
		new GameObject("ServerManager_FriendsInfo").AddComponent<ServerManager_FriendsInfo>();
		GameObject music = new GameObject("BackgroundMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundMusic>();
		// The chick's dressed model: its Start merges the chick's outlook parts (Chick_Odd) onto a skeleton (Chick_Odd_Bip).
		new GameObject("AvatarSys2").AddComponent<AvatarSys2>();

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		canvas.AddComponent<Canvas>();

		// ---- header ----
		UIPanel_CurrencySt currency = Prefabs.Child<UIPanel_CurrencySt>(canvas);
		Prefabs.purchaseSdk = purchaseSdk;
		Prefabs.currencyHeader = currency;
		Prefabs.rankingManager = ranking;

		// ---- what opens by itself (before the play panel, whose badge shows the mode its Start recommends) ----
		UIPanel_MainMenuTips tips = Prefabs.Child<UIPanel_MainMenuTips>(canvas);
		tips.panel_PopUpMessage = Prefabs.PopupMessage();
		tips.panel_SignUp = Prefabs.SignUp();
		tips.panel_FreeToday = Prefabs.FreeToday();
		tips.tip_NewItemAvailable = Prefabs.NewItemAvailable();

		UIPanel_Start start = StartPanel(canvas);

		UIPanel_PlayerInfo info = Prefabs.Child<UIPanel_PlayerInfo>(canvas);
		info.uipanel_Start = start;
		info.panel_Stars = Prefabs.Child(info.gameObject, "panel_Stars");
		info.stars = Prefabs.Slots(info.panel_Stars, "star", 3);
		info.PanelTips_PlayerLevelUp = Prefabs.PlayerLevelUp();
		info.animGetNew = Prefabs.FlyingIcon();
		// The cheat build's test buttons, which the header shows when cheats are on.
		info.cheatButton_ReleaseAll = Prefabs.Child<Button>(info.gameObject, "cheatButton_ReleaseAll").gameObject;
		info.cheatButton_ReleaseAll.GetComponent<Button>().onClick.AddListener(info.BttnClick_UnlockAllHeroWeapon);
		info.cheatButton_DeleteAll = Prefabs.Child<Button>(info.gameObject, "cheatButton_DeleteAll").gameObject;
		info.cheatButton_DeleteAll.GetComponent<Button>().onClick.AddListener(info.BttnClick_DeleteAll);
		info.cheatButton_LoadAILevel = Prefabs.Child<Button>(info.gameObject, "cheatButton_LoadAILevel").gameObject;
		info.cheatButton_LoadAILevel.GetComponent<Button>().onClick.AddListener(info.BttnClick_LoadAILevel);

		// ---- the menu buttons ----
		UIButton_WorldChat worldChat = Prefabs.Child<UIButton_WorldChat>(canvas);
		worldChat.panel_WorldChat = Prefabs.WorldChat();
		worldChat.gameObject.AddComponent<Button>().onClick.AddListener(worldChat.BttnClick_OpenWorldChat);

		UIButton_Email email = Prefabs.Child<UIButton_Email>(canvas);
		email.panel_privateMessage = Prefabs.PrivateMessage();
		email.panel_emailPanel = Prefabs.Email();
		email.gameObject.AddComponent<Button>().onClick.AddListener(email.BttnClick_OpenEmailPanel);

		UIButton_Shop shop = Prefabs.Child<UIButton_Shop>(canvas);
		shop.panel_Shop = Prefabs.Shop();
		shop.gameObject.AddComponent<Button>().onClick.AddListener(shop.BttnClick_OpenShop);

		UIButton_Help help = Prefabs.Child<UIButton_Help>(canvas);
		help.helpPanel = Prefabs.Help();
		help.gameObject.AddComponent<Button>().onClick.AddListener(help.BttnClick_OpenHelpPanel);

		UIButton_PromotionInfo promotion = Prefabs.Child<UIButton_PromotionInfo>(canvas);
		promotion.panel_promotioninfo = Prefabs.PromotionInfo();
		promotion.gameObject.AddComponent<Button>().onClick.AddListener(promotion.BttnClick_OpenPromotionInfo);

		// The social and daily mission buttons clear their badge and open their window.
		Button social = Prefabs.Opener(canvas, "UIButton_Socialize", Prefabs.Communication());
		social.onClick.AddListener(social.gameObject.AddComponent<UIButton_Socialize>().BttnClick);
		Prefabs.Opener(canvas, "UIButton_DailyMission", Prefabs.GrowGuide()).gameObject.AddComponent<UIButton_DailyMission>();
		// The older social window over Photon Chat (friend and world tabs), in the HTTP backend's build: its log-in
		// connects the chat client (ServeMain_InnerTest), the RabbitMQ log-in does not.
		if (!ServerSingleton.b_useRabbitMQ)
			Prefabs.Opener(canvas, "Bttn_Socialize", Prefabs.Socialize());
		// The "I want" guides (List_GameText's rows, which the game manager holds) lead to this scene's windows: the
		// shop at their page, or the heroes to get stronger.
		foreach (BaseGuide iwant in ((CC_GameManager)Object.FindObjectOfType(typeof(CC_GameManager))).guides)
			iwant.goesTo_prefab = iwant.goesTo_ShopIndex >= 0 ? Prefabs.Shop() : iwant.baseGuideType == BaseGuideType.我要变强 ? Prefabs.AllCharacterList() : null;

		Prefabs.Opener(canvas, "Bttn_PlayerProfile", Prefabs.PlayerProfile());
		Prefabs.Opener(canvas, "Bttn_Heroes", Prefabs.AllCharacterList());
		Prefabs.Opener(canvas, "Bttn_Weapons", Prefabs.WeaponMain());
		Prefabs.Opener(canvas, "Bttn_Ranking", Prefabs.Ranking());
		Prefabs.Opener(canvas, "Bttn_ActivePromotion", Prefabs.ActivePromotion());
		Prefabs.Opener(canvas, "Bttn_SystemSetting", Prefabs.SystemSetting());
		Prefabs.Opener(canvas, "Bttn_Arena", Prefabs.KZ_JJC());
		Prefabs.Opener(canvas, "Bttn_Cheat", Prefabs.Cheat());

		Prefabs.Child<UIPanel_ThemeSwitch>(canvas);

		PlayerGuideManager guide = Prefabs.Child<PlayerGuideManager>(canvas);
		guide.guide_hand = Prefabs.Child(guide.gameObject, "guide_hand", false).transform;
		Prefabs.Load("PlayerGuideManager", guide);

		ServerMessageManager messages = new GameObject("ServerMessageManager").AddComponent<ServerMessageManager>();
		messages.emailSystem = email;
		messages.UIPop_AskAddFriend = Prefabs.FriendMessage();
		messages.UIPop_AskJoinBattle = Prefabs.JoinBattleMessage();

		Prefabs.Fill(canvas);
	}

	/// <summary>
	/// The play panel: the stand with the selected hero's model, the mode buttons and the windows
	/// they open, the join-room button and the hints.
	/// </summary>
	static UIPanel_Start StartPanel(GameObject canvas)
	{
		UIPanel_Start start = Prefabs.Child<UIPanel_Start>(canvas);
		start.Model_HeroSpin = Prefabs.Child<UIPanel_HeroSpin>(start.gameObject, "Model_HeroSpin");
		start.openPanel_CupMatch = Prefabs.CupMatch();
		start.openPanel_Boss = Prefabs.BossMatch();
		start.openPanel_Landlord = Prefabs.LandlordMatch();
		start.openPanel_Pennon = Prefabs.PennonMatch();
		start.openPanel_Tug = Prefabs.TugMatch();
		start.openPanel_OtherMatchs = Prefabs.OtherMatch();
		start.openPanel_Career = Prefabs.CareerLevel();
		start.tips_YinDao = Prefabs.Objects(start.gameObject, "tips_YinDao", 3, false);
		Prefabs.Child<Button>(start.gameObject, "button_CupMatch").onClick.AddListener(start.BttnClick_OpenPanel_CupMatch);
		Prefabs.Child<Button>(start.gameObject, "button_TodayMatch").onClick.AddListener(start.BttnClick_OpenPanel_TodayMatch);
		Prefabs.Child<Button>(start.gameObject, "button_OtherMatch").onClick.AddListener(start.BttnClick_OpenPanel_OtherMatch);
		Prefabs.Child<Button>(start.gameObject, "button_Career").onClick.AddListener(start.BttnClick_OpenPanel_Career);

		UIButton_JoinRoom join = Prefabs.Child<UIButton_JoinRoom>(start.gameObject, "button_JoinRoom");
		join.panel_Lobby = Prefabs.Lobby();
		join.gameObject.AddComponent<Button>().onClick.AddListener(join.BttnClick_OpenLobby);
		start.button_JoinRoom = join.gameObject;
		return start;
	}
}
