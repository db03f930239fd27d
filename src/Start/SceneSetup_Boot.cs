using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boot scene (scene 0) as the scene holds it: the object "List_Top" with List_Top and the
/// game's tables (the List_* components), their inspector values read from Data/*.json next to the
/// program, and the two prefabs that List_Top.Awake instantiates: the RabbitMQ prefab
/// (RabbitMQClient, RabbitMQMessageDistributor with its RabbitMQClientManager and
/// TipsCenterManager, Canvas_RMQ with its message tips) and the CC_GameManager prefab (with the
/// tracking, SDK-side, chat and pool components it carries).
/// </summary>
public static class SceneSetup_Boot
{
	public static void Setup()
	{
		GameObject top = new GameObject("List_Top");
		List_Top listTop = top.AddComponent<List_Top>();
		Prefabs.Load("List_Top", listTop);
		listTop.List_Achievement = Table<List_Achievement>(top);
		listTop.List_CharacterSkill = Table<List_CharacterSkill>(top);
		listTop.List_Boss = Table<List_Boss>(top);
		listTop.List_Chest = Table<List_Chest>(top);
		listTop.List_CupTie = Table<List_CupTie>(top);
		listTop.List_Exp = Table<List_Exp>(top);
		listTop.List_WeaponUpgrade = Table<List_WeaponUpgrade>(top);
		listTop.List_BattleField = Table<List_BattleField>(top);
		listTop.List_ObjectPoolManager = Table<List_ObjectPoolManager>(top);
		listTop.List_PlayerAvatar = top.AddComponent<List_PlayerAvatar>();
		listTop.List_RandomShop = Table<List_RandomShop>(top);
		listTop.List_CurrencyShop = Table<List_CurrencyShop>(top);
		listTop.List_GameText = Table<List_GameText>(top);
		listTop.List_Promotions = Table<List_Promotions>(top);
		listTop.List_UpgradableControl = Table<List_UpgradableControl>(top);
		listTop.List_JJCReward = Table<List_JJCReward>(top);
		listTop.List_Outlook = Table<List_Outlook>(top);
		listTop.List_AIManager = Table<List_AIManager>(top);
		listTop.List_SignUp = Table<List_SignUp>(top);
		listTop.List_DailyMission = Table<List_DailyMission>(top);

		// Model, launcher and bullet prefabs of the heroes, weapons and bosses (blank, as the art is); the
		// launchers' values from Data/BaseWeaponLauncher.json.
		foreach (CharacterListBase hero in listTop.List_CharacterSkill.characters)
		{
			hero._characterBase.prefab = Prefabs.HeroModel(hero);
			hero._characterBase.baseMeleeWeapon = Launcher("MeleeWeapon_" + hero._characterIndex, "MeleeBullet_" + hero._characterIndex);
		}
		foreach (WeaponListBase weapon in listTop.List_WeaponUpgrade.weapons)
		{
			weapon._weaponBase.prefab = Prefabs.WeaponModel(weapon);
			weapon._baseWeaponLauncherBase = Launcher("WeaponLauncher_" + weapon._weaponIndex, "Bullet_" + weapon._weaponIndex);
			weapon._baseWeaponLauncherBase.WeaponIndex = weapon._weaponIndex;   // a kill's weapon (the killed-by and revenge notices)
		}
		foreach (BossListBase boss in listTop.List_Boss.bosses)
		{
			boss._bossBase.prefab = EngineHost.CreatePrefab("Boss_" + boss._bossIndex);
		}

		listTop.rabbitmqprefab = RabbitMQPrefab();
		listTop.gamemanagerprefab = GameManagerPrefab();
		listTop.chatManager = listTop.gamemanagerprefab.chatmanager.gameObject;

		// The login screens and the boot scene's other objects.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		Child(canvas, "LoginMenuMain").AddComponent<LoginMenuMain>();
		new GameObject("InitialPlayerPrefs").AddComponent<InitialPlayerPrefs>();
		Child(canvas, "UIManager_LoginMenu").AddComponent<UIManager_LoginMenu>();
		UIMenu_Account_Main account = Child(canvas, "UIMenu_Account_Main").AddComponent<UIMenu_Account_Main>();
		account.panel_PublicMessage = Hidden(canvas, "panel_PublicMessage");
		account.panel_PublicMessage.AddComponent<UIPanel_PublicMessage>();
		account.panel_ImportantMessage = Hidden(canvas, "panel_ImportantMessage");
		account.panel_ImportantMessage.AddComponent<UIPanel_ImportantMessage>();
		Hidden(canvas, "panel_PublicNormalMessage").AddComponent<UIPanel_PublicNormalMessage>();
		account.signPanel = Hidden(canvas, "signPanel").AddComponent<UIPanel_GuestToFormal>();
		account.signPanel.uimenumain = account;
		Prefabs.Load("ServeMain_InnerTest", new GameObject("ServeMain_InnerTest").AddComponent<ServeMain_InnerTest>());
		// The forgotten-password window: a popup that the log-in screen's button opens (a copy each time).
		UIPanel_ForgetPassword forget = EngineHost.CreatePrefab("UIPanel_ForgetPassword").AddComponent<UIPanel_ForgetPassword>();
		forget.manager = forget.gameObject.AddComponent<Manager_ForgetPassword>();
		forget.manager.panel = forget;
		forget.button_sendValidcode = Child(forget.gameObject, "button_sendValidcode").AddComponent<Button>();
		forget.button_sendValidcode.onClick.AddListener(forget.BttnClick_SendValidationCode);
		Child(forget.gameObject, "button_Confirm").AddComponent<Button>().onClick.AddListener(forget.BttnClick_ConfirmNewPsw);
		Child(forget.gameObject, "button_Close").AddComponent<Button>().onClick.AddListener(forget.gameObject.AddComponent<Popup>().Close);
		forget.panel_ResetPswSuccess = Notice("panel_ResetPswSuccess");
		forget.panel_YouAreFobited = Notice("panel_YouAreFobited");
		Prefabs.Opener(canvas, "Bttn_ForgetPassword", forget.gameObject);
		new GameObject("UmengController").AddComponent<UmengController>();
		// The tester's quick log-in list, which List_Top.Awake copies onto the canvas when b_openFastLogin is on.
		UIPanel_JustForMe fastLogin = Hidden(canvas, "panel_FastLogin").AddComponent<UIPanel_JustForMe>();
		fastLogin.uimanager = canvas.transform.Find("UIManager_LoginMenu").GetComponent<UIManager_LoginMenu>();
		for (int i = 0; i < 2; i++)
			Prefabs.Load("UIitem_JustForMe_" + i, Child(fastLogin.gameObject, "item_" + i).AddComponent<UIitem_JustForMe>());
		listTop.panel_FastLogin = fastLogin.gameObject;
		// The cheat build's RabbitMQ test panel, whose status the message distributor writes.
		if (listTop.enableCheat)
			new GameObject("RabbitMQConnectTest").AddComponent<RabbitMQConnectTest>();
	}

	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject child = Child(parent, name);
		child.SetActive(false);
		return child;
	}

	static GameObject RabbitMQPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("RabbitMQ");
		RabbitMQClient client = prefab.AddComponent<RabbitMQClient>();
		Prefabs.Load("RabbitMQClient", client);
		RabbitMQMessageDistributor distributor = prefab.AddComponent<RabbitMQMessageDistributor>();
		distributor.rabbitMQManager = prefab.AddComponent<RabbitMQClientManager>();
		distributor.tipsmanager = Child(prefab, "TipsCenterManager").AddComponent<TipsCenterManager>();

		Canvas_RMQ canvas = Child(prefab, "Canvas_RMQ").AddComponent<Canvas_RMQ>();
		canvas.rabbitmqclient = client;
		GameObject tips = EngineHost.CreatePrefab("tips_ImportantMessage");
		tips.AddComponent<UIMsg_ImportantMessage>().m_pop = tips.AddComponent<Popup>();
		tips.GetComponent<UIMsg_ImportantMessage>().txt_Button = NoticeButton(tips, tips.GetComponent<UIMsg_ImportantMessage>().BttnClick_Close);
		canvas.tips_ImportantMessage = tips;
		tips = EngineHost.CreatePrefab("tips_NormalMessage");
		tips.AddComponent<UIMsg_NormalMessage>().m_pop = tips.AddComponent<Popup>();
		tips.GetComponent<UIMsg_NormalMessage>().txt_Button = NoticeButton(tips, tips.GetComponent<UIMsg_NormalMessage>().BttnClick_Close);
		canvas.tips_NormalMessage = tips;

		client.canvas_RMQ = canvas;
		client.RMQMessageDistributor = distributor;
		return prefab;
	}

	/// <summary>
	/// A notice's button with its label: "确定" (OK), as the prefab holds it, until the notice's action names another.
	/// </summary>
	static Text NoticeButton(GameObject tips, UnityEngine.Events.UnityAction click)
	{
		Button button = Child(tips, "button_Close").AddComponent<Button>();
		button.onClick.AddListener(click);
		Text label = Child(button.gameObject, "txt_Button").AddComponent<Text>();
		label.text = "确定";
		return label;
	}

	/// <summary>
	/// A notice popup that its button closes.
	/// </summary>
	static GameObject Notice(string name)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		NoticeButton(prefab, prefab.AddComponent<Popup>().Close);
		return prefab;
	}

	static CC_GameManager GameManagerPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("CC_GameManager");
		CC_GameManager gamemanager = prefab.AddComponent<CC_GameManager>();
		gamemanager.trackingManager = prefab.AddComponent<TrackingManager_TD>();
		gamemanager.uiSpriteManager = prefab.AddComponent<UISpriteManager>();
		gamemanager.adsSdkManager = prefab.AddComponent<AdsSdkManager>();
		gamemanager.gamecentermanager = prefab.AddComponent<GameCenterManager>();
		gamemanager.conditionPrefabs = new ConditionPrefabBase[0];
		gamemanager.chatmanager = Child(prefab, "ChatManager").AddComponent<ChatManager>();
		Prefabs.Load("ChatManager", gamemanager.chatmanager);
		// What Photon Chat delivers to the chat manager goes on to the chat log and the social window through the
		// distributer beside it, found in every scene (FindObjectOfType).
		gamemanager.chatmanager.gameObject.AddComponent<ChatMessageDistributer>();
		// The managers the menus and battles reach through their instance, kept with the game
		// manager through every scene.
		Child(prefab, "ChestDropManager").AddComponent<ChestDropManager>();
		Child(prefab, "ObjectPoolController").AddComponent<ObjectPoolController>();
		Child(prefab, "Outlook_Manager").AddComponent<Outlook_Manager>();
		// The anti-cheat manager reports through the game manager beside it.
		Manager_AntiCheat anticheat = prefab.AddComponent<Manager_AntiCheat>();
		Prefabs.Load("Manager_AntiCheat", anticheat);
		anticheat.gamemanager = gamemanager;
		anticheat.tips_DoNotCheat = EngineHost.CreatePrefab("tips_DoNotCheat");
		anticheat.tips_DoNotCheat.AddComponent<Popup>();
		anticheat.tips_DoNotCheat.AddComponent<UITips_DoNotCheat>();
		// The wall-hack detector warns with the same tip.
		prefab.AddComponent<Manager_WallHackDetector>().tips_DoNotCheat = anticheat.tips_DoNotCheat;
		// The robots' fill for a match's empty seats, from the game manager's AI tables.
		prefab.AddComponent<Manager_AIFillRule>().gamemanager = gamemanager;
		// The arena (JJC) managers: sign-up, tickets, results and the ranking lists over url_jjcRankList,
		// found by the arena hub, its ranking pages and the battle.
		prefab.AddComponent<Manager_JJCRanking_1v1>();
		prefab.AddComponent<Manager_JJCRanking_1v2>();
		prefab.AddComponent<Manager_JJCRanking_2v2>();
		prefab.AddComponent<Manager_JJCRanking_Boss>();
		return gamemanager;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// A weapon launcher prefab with its bullet prefab (of the weapon's kind), its values from Data/BaseWeaponLauncher.json.
	/// </summary>
	static BaseWeaponLauncher Launcher(string name, string bullet)
	{
		BaseWeaponLauncher launcher = EngineHost.CreatePrefab(name).AddComponent<BaseWeaponLauncher>();
		launcher.Missile = Prefabs.Missile(launcher, bullet);
		// The muzzle, ahead of the holder's body.
		launcher.MissileOuter = Child(launcher.gameObject, "MissileOuter").transform;
		launcher.MissileOuter.localPosition = new Vector3(0f, 0f, 1f);
		Prefabs.Load("BaseWeaponLauncher", launcher);
		return launcher;
	}

	static T Table<T>(GameObject top) where T : Component
	{
		T table = top.AddComponent<T>();
		Prefabs.Load(typeof(T).Name, table);
		BlankArt(table);
		return table;
	}

	/// <summary>
	/// Gives every empty Sprite of the table rows (icons, avatars, posters) a blank placeholder
	/// named after its field, as the engine does for a component's own art.
	/// </summary>
	static void BlankArt(object row)
	{
		foreach (FieldInfo field in row.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			object value = field.GetValue(row);
			if (field.FieldType == typeof(Sprite))
			{
				if (value == null)
					field.SetValue(row, new Sprite() { name = field.Name });
			}
			else if (value is IList)
			{
				foreach (object element in (IList)value)
				{
					if (element != null && element.GetType().IsDefined(typeof(SerializableAttribute), false))
						BlankArt(element);
				}
			}
			else if (value != null && !field.FieldType.IsEnum && field.FieldType.IsDefined(typeof(SerializableAttribute), false))
			{
				BlankArt(value);
			}
		}
	}
}
