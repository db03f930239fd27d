using System.Collections.Generic;
using System.Reflection;
using CydaLin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle map as the scene holds it, one setup for every map name the code loads (those of
/// Data/List_BattleField.json, and "BOSS_01", "BOSS_02", "PVP_AI_ctf_01", "PVP_AI_ctf_02"):
/// "GamePlayManager" (GamePlayManager, PUNGamePlayManager with the scene's PhotonView, PUNPropsControl,
/// the spawn points and the GameMaster of the map's mode), "CameraHandler_Main" with its game,
/// cinematic and HUD-bar cameras, and the battle "Canvas" (UICanvas_Main, UI_PUNMain and the
/// panels it shows). The map's mode comes from its name: PVP_Pennon_*, PVP_Escort_*, BOSS_*,
/// PVE_Career_*, PVP_Escape_*; the other maps (PVP_AI_ctf_*) are deathmatch maps, with two bushes.
/// </summary>
public static class SceneSetup_Battle
{
	static readonly string[] s_OtherMaps = { "BOSS_01", "BOSS_02", "PVP_AI_ctf_01", "PVP_AI_ctf_02" };
	static string[] s_Maps3v3;

	/// <summary>
	/// Registers a scene for each battle map, from build index firstIndex on.
	/// </summary>
	public static void Register(int firstIndex)
	{
		List_BattleField table = EngineHost.CreatePrefab("List_BattleField").AddComponent<List_BattleField>();
		Prefabs.Load("List_BattleField", table);
		List<string> maps = new List<string>();
		LevelNames(table.battlefieldBase, maps);
		s_Maps3v3 = table.battlefieldBase.Battle_RENBEVIA_3V3.levelName;
		Object.DestroyImmediate(table.gameObject);
		foreach (string map in s_OtherMaps)
		{
			if (!maps.Contains(map))
				maps.Add(map);
		}
		maps.Remove(SceneSetup_Tutorial.Name);

		int index = firstIndex;
		foreach (string map in maps)
		{
			string name = map;
			EngineHost.RegisterScene(index++, name, () => Setup(name));
		}
	}

	/// <summary>
	/// Collects every levelName (a name or a list of names) of the battlefield table.
	/// </summary>
	static void LevelNames(object value, List<string> names)
	{
		if (value == null)
			return;
		foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = field.GetValue(value);
			if (field.Name == "levelName" && v is string && !names.Contains((string)v))
				names.Add((string)v);
			else if (field.Name == "levelName" && v is string[])
			{
				foreach (string n in (string[])v)
				{
					if (!names.Contains(n))
						names.Add(n);
				}
			}
			else if (v is System.Array && !(v is string[]))
			{
				foreach (object e in (System.Array)v)
					LevelNames(e, names);
			}
			else if (v != null && field.FieldType.IsClass && field.FieldType != typeof(string) && field.FieldType.IsDefined(typeof(System.SerializableAttribute), false))
				LevelNames(v, names);
		}
	}

	public static void Setup(string map)
	{
		Prefabs.BeginScene();
		bool pve = map.StartsWith("PVE_") || map.StartsWith("BOSS_");
		// The tug and pennon robots patrol a row a logic type (a flag): three rows; the others a shared row and a row a
		// side, that a team ahead by more than 3 kills sends them to (GamePlayManager, RobotStatus_DoWhatController).
		GamePlayManager gameplay = Build(pve ? 0 : 180, pve ? 2 : 3);
		GameObject main = gameplay.gameObject;

		if (map.StartsWith("PVP_Pennon"))
		{
			GameMaster_PennonLevel master = main.AddComponent<GameMaster_PennonLevel>();
			master.flagPrefab = Prefabs.PennonFlag();
			master.spawnPoint = new Pennon_FlagHandler[3];
			for (int i = 0; i < 3; i++)
			{
				master.spawnPoint[i] = Prefabs.Child<Pennon_FlagHandler>(main, "FlagPoint_" + (i + 1));
				master.spawnPoint[i].flagIndex = i + 1;
				master.spawnPoint[i].transform.position = new Vector3(0f, 0f, (i - 1) * 10f);
			}
		}
		else if (map.StartsWith("PVP_Escort"))
		{
			GameMaster_EscortLevel master = main.AddComponent<GameMaster_EscortLevel>();
			BezierPath path = new GameObject("EscortPath").AddComponent<BezierPath>();
			// The thing stands in the middle of its path, which reaches the third star's distance either way.
			path.nodes = new Vector3[] { new Vector3(-30f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(30f, 0f, 0f) };
			GameObject thing = new GameObject("SendingThing");
			thing.AddComponent<PhotonView>().viewID = 2;
			master.moveAlongPath = thing.AddComponent<MoveAlongPath>();
			master.moveAlongPath.path = path;
			master.moveAlongPath.distance = 30f;
			thing.AddComponent<SendingThingController>().m_movealong = master.moveAlongPath;
			Prefabs.Child<Tug_BonFireHandler>(thing, "Tug_BonFireHandler");
		}
		else if (map.StartsWith("BOSS_"))
		{
			GameMaster_CoorperateLevel master = main.AddComponent<GameMaster_CoorperateLevel>();
			master.bossPrefab = Prefabs.BossRig(master.bossID);
			master.bossSpawnPoint = Prefabs.Child(main, "bossSpawnPoint").transform;
			master.bossSpawnPoint.position = new Vector3(0f, 0f, 20f);
			main.AddComponent<MonsterGamePlayManager>().monsterPrefab = master.bossPrefab;
		}
		else if (map.StartsWith("PVE_Career"))
		{
			GameMaster_CareerLevel master = main.AddComponent<GameMaster_CareerLevel>();
			master.flags = new Career_FlagHandler[] { Prefabs.Child<Career_FlagHandler>(main, "Career_Flag") };
			Prefabs.Load("NPCGamePlayManager", new GameObject("NPCGamePlayManager").AddComponent<NPCGamePlayManager>());
			Prefabs.Fill(Zone("CareerZone", null).gameObject);
		}
		else if (map.StartsWith("PVP_Escape"))
		{
			main.AddComponent<Qualara.GamePlay.Escape.GameMaster_EscapeLevel>();
			Escape_ZoneController zone = new GameObject("Escape_ZoneController").AddComponent<Escape_ZoneController>();
			for (int i = 0; i < 3; i++)
			{
				InteractableProp box = Prefabs.Child<InteractableProp>(zone.gameObject, "Box_" + i);
				box.m_maincontroller = zone;
				Prefabs.Load("InteractableProp", box);
				box.transform.position = new Vector3(i * 8f - 8f, 0f, 8f);
			}
		}
		else
		{
			Prefabs.Child<UICanvas_JFB>(GameObject.Find("Canvas"), "UICanvas_JFB");
			// The 3v3 deathmatch maps show the three enemies' lives.
			if (System.Array.IndexOf(s_Maps3v3, map) >= 0)
			{
				UIPanel_RENBEVIA_3V3 lives = Prefabs.Child<UIPanel_RENBEVIA_3V3>(GameObject.Find("UI_PUNMain"), "panel_RENBEVIA_3V3");
				for (int i = 0; i < lives.enemyStatus.Length; i++)
					lives.enemyStatus[i] = Prefabs.Fill(new UIPanel_RENBEVIA_3V3_HeroDeaths(), Prefabs.Child(lives.gameObject, "enemyStatus_" + i));
			}
			// The bushes (GamePlayManager finds them), one a side, off the middle where the items drop.
			for (int i = 0; i < 2; i++)
				Prefabs.Child<SceneProp_CaoControl>(main, "Cao_" + i).transform.position = new Vector3(i * 16f - 8f, 0f, 12f);
			// The oil drums (DamageManager), one a side, under the PUNMachanismControl that sends a drum's end online:
			// bullets wear a drum down, and it bursts into a blast that hurts whoever stands by.
			GameObject drums = Prefabs.Child(main, "QiYouTong");
			drums.AddComponent<PhotonView>().viewID = 3;
			drums.AddComponent<PUNMachanismControl>();
			for (int i = 0; i < 2; i++)
			{
				DamageManager drum = Prefabs.Child<DamageManager>(drums, "QiYouTong_" + i);
				drum.objIndex = i;
				drum.gameObject.AddComponent<CapsuleCollider>();
				drum.ExtraPrefab = Prefabs.DrumBlast();
				drum.transform.position = new Vector3(i * 24f - 12f, 0f, 0f);
			}
		}

		foreach (GameObject root in new GameObject[] { main, GameObject.Find("Canvas"), GameObject.Find("CameraHandler_Main") })
			Prefabs.Fill(root);
	}

	/// <summary>
	/// The parts every battle map holds (the tutorial builds on them too); matchTime is the length
	/// of a match in seconds (0: no time limit); patrolRows the robots' patrol routes.
	/// </summary>
	public static GamePlayManager Build(int matchTime, int patrolRows = 2)
	{
		GameObject main = new GameObject("GamePlayManager");
		main.AddComponent<PhotonView>().viewID = 1;
		GamePlayManager gameplay = main.AddComponent<GamePlayManager>();
		gameplay.OtotalGameTime = matchTime;
		// One spawn point per seat; even seats on one side, odd seats on the other.
		gameplay.spawnPoints = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			gameplay.spawnPoints[i] = Prefabs.Child(main, "SpawnPoint_" + i).transform;
			gameplay.spawnPoints[i].position = new Vector3(i % 2 == 0 ? -15f : 15f, 0f, (i / 2) * 4f - 4f);
		}
		// The robots' patrol routes, a row of nodes a side; the rows are in place before NPCPatrolPointMain reads them.
		GameObject patrol = Prefabs.Child(main, "NPCPatrolPointMain");
		for (int side = 0; side < patrolRows; side++)
		{
			GameObject row = Prefabs.Child(patrol, "Row_" + side);
			for (int i = 0; i < 3; i++)
				Prefabs.Child<NPCPatrolPoint>(row, "Point_" + i).transform.position = new Vector3(side * 20f / (patrolRows - 1) - 10f, 0f, i * 6f - 6f);
		}
		gameplay.npcPatrolPointMain = patrol.AddComponent<NPCPatrolPointMain>();
		main.AddComponent<PUNGamePlayManager>();
		PUNPropsControl props = main.AddComponent<PUNPropsControl>();
		props.items = new ItemBase[] { Prefabs.Item().GetComponent<ItemBase>() };
		props.spawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			props.spawnPoints[i] = Prefabs.Child(main, "ItemPoint_" + i).transform;
			props.spawnPoints[i].position = new Vector3(0f, 0f, i * 6f - 6f);
		}

		Camera();
		gameplay.UI_Main = Canvas();
		// The mode being played, taken when the map starts (an offline device gets the disconnect notice).
		Prefabs.Child<Serve_RefreshCurrentPlayMode>(main, "Serve_RefreshCurrentPlayMode");
		return gameplay;
	}

	static void Camera()
	{
		CameraHandler_Main cameraMain = new GameObject("CameraHandler_Main").AddComponent<CameraHandler_Main>();
		GameObject game = Prefabs.Child(cameraMain.gameObject, "cam_Game");
		game.AddComponent<Camera>();
		cameraMain.cam_Game = game.AddComponent<CameraHandler_Game>();
		cameraMain.cam_Game.tmpShakeTarget = Prefabs.Child<Animator>(game, "tmpShakeTarget");
		cameraMain.cam_Game.tmpShakeTarget.gameObject.AddComponent<CharacterCameraTarget>();   // the camera's target, still once the match is over

		GameObject cinematic = Prefabs.Child(cameraMain.gameObject, "cam_Cinematic", false);
		cinematic.AddComponent<Camera>();
		cameraMain.cam_Cinematic = cinematic.AddComponent<CameraHandler_Cinematic>();
		BezierPath path = Prefabs.Child<BezierPath>(cameraMain.gameObject, "cinematicPath");
		path.nodes = new Vector3[] { new Vector3(0f, 10f, -20f), new Vector3(0f, 15f, 0f), new Vector3(0f, 10f, 20f) };
		cameraMain.cam_Cinematic.paths = new BezierPath[] { path };
		cameraMain.cam_Cinematic.movealong = cinematic.AddComponent<MoveAlongPath>();

		GameObject bar = Prefabs.Child(cameraMain.gameObject, "Cam_Bar");
		cameraMain.Cam_Bar = bar.AddComponent<CameraHandler_Bar>();
		cameraMain.Cam_Bar.hudPrefab = Prefabs.Hud();
	}

	/// <summary>
	/// The battle "Canvas": UICanvas_Main (the game, boss, cinematic and result layers) and
	/// UI_PUNMain with the panels it drives.
	/// </summary>
	static UI_PUNMain Canvas()
	{
		GameObject root = new GameObject("Canvas");
		root.AddComponent<RectTransform>();
		UICanvas_Main canvas = root.AddComponent<UICanvas_Main>();
		canvas.canvas_game = root.AddComponent<Canvas>();
		canvas.canvas_boss = Prefabs.Child(root, "canvas_boss", false);
		canvas.canvas_cin = Prefabs.Child(root, "canvas_cin", false);
		canvas.canvas_JS = Prefabs.Child(root, "canvas_JS");

		UI_PUNMain ui = Prefabs.Child<UI_PUNMain>(root, "UI_PUNMain");
		GameObject go = ui.gameObject;
		ui.canvas = canvas;
		ui.uipanel_vfx = Prefabs.Child<UIPanel_VFX>(go, "uipanel_vfx");
		ui.uipanel_message = Message(go);
		UIPanel_BattleKillStatus kills = Prefabs.Child<UIPanel_BattleKillStatus>(go, "uipanel_BattleStatus");
		kills.uiitem_FriendKill = Prefabs.Template<UIItem_BattleKillStatus>(kills.gameObject, "uiitem_FriendKill").gameObject;
		kills.uiitem_EnemyKill = Prefabs.Template<UIItem_BattleKillStatus>(kills.gameObject, "uiitem_EnemyKill").gameObject;
		ui.uipanel_BattleStatus = kills;
		ui.Panel_Controls_BR = Prefabs.Child(go, "Panel_Controls_BR");
		ui.Panel_Controls_New = Prefabs.Child(go, "Panel_Controls_New");
		ui.uipanel_controllers_manu = Controls(ui.Panel_Controls_BR, "uipanel_controllers_manu");
		ui.uipanel_controllers_auto = Controls(ui.Panel_Controls_New, "uipanel_controllers_auto");
		ui.ButtonSwitcher_Joystics = Prefabs.Child<UIButtonSwitcher>(go, "ButtonSwitcher_Joystics");
		ui.ButtonSwitcher_AutoFire = Prefabs.Child<UIButtonSwitcher>(go, "ButtonSwitcher_AutoFire");

		UIPanel_RENBEVIA renbevia = Prefabs.Child<UIPanel_RENBEVIA>(go, "panel_RENBEVIA", false);
		renbevia.img_Stars = Prefabs.Children<Image>(renbevia.gameObject, "img_Stars", 3);
		renbevia.anim_Stars = Prefabs.Children<Tweener>(renbevia.gameObject, "anim_Stars", 3);
		ui.panel_RENBEVIA = renbevia;
		UIPanel_Escape escape = Prefabs.Child<UIPanel_Escape>(go, "panel_Escape", false);
		escape.uiitem_drops = Prefabs.Children<UIItem_InGameDrops>(escape.gameObject, "uiitem_drops", 6);
		escape.button_RemoveMode = Prefabs.Objects(escape.gameObject, "button_RemoveMode", 6, false);
		ui.panel_Escape = escape;

		// The match's time left, pulsing then red near the end.
		UIPanel_CountDownPanel countDown = Prefabs.Child<UIPanel_CountDownPanel>(go, "panel_CountDown");
		countDown.countDownTimeGrp = Prefabs.Child<Tweener>(countDown.gameObject, "countDownTimeGrp").gameObject;
		countDown.countDownTime = Prefabs.Child<Text>(countDown.countDownTimeGrp, "countDownTime");
		UIPanel_BossHP boss = Prefabs.Child<UIPanel_BossHP>(go, "panel_Boss", false);
		boss.e_slider = new EscortUISlider[] { Slider(boss.gameObject, "e_slider_0") };
		ui.panel_Boss = boss.gameObject;
		UIPanel_Pennon pennon = Prefabs.Child<UIPanel_Pennon>(go, "panel_Pennon", false);
		pennon.flagUI = Flags(pennon.gameObject);
		ui.panel_Pennon = pennon.gameObject;
		UIPanel_Tug tug = Prefabs.Child<UIPanel_Tug>(go, "panel_Tug", false);
		tug.flagUI = Flags(tug.gameObject);
		tug.TugUI_Max = Tug(tug.gameObject, "TugUI_Max");
		tug.TugUI_Min = Tug(tug.gameObject, "TugUI_Min");
		ui.panel_Tug = tug.gameObject;
		UIPanel_Escort escort = Prefabs.Child<UIPanel_Escort>(tug.gameObject, "panel_Escort");
		escort.e_min = Slider(escort.gameObject, "e_min");
		escort.e_max = Slider(escort.gameObject, "e_max");

		ui.panel_summary_MVP = Prefabs.SummaryPresum();
		ui.FinishPanel_1V1 = Prefabs.SummaryMultiplayer("FinishPanel_1V1");
		ui.FinishPanel_2V2 = Prefabs.SummaryMultiplayer("FinishPanel_2V2");
		ui.FinishPanel_3V3 = Prefabs.SummaryMultiplayer("FinishPanel_3V3");
		ui.FinishPanel_ArenaTeam_2v2 = Prefabs.SummaryMultiplayer("FinishPanel_ArenaTeam_2v2");
		// The arena summaries' part that uploads the result to the arena ranking, with its retry:
		// the arena's 1v1, landlord 1v2 (the 3v3 panel), team 2v2 and boss matches.
		foreach (GameObject summary in new[] { ui.FinishPanel_1V1, ui.FinishPanel_3V3, ui.FinishPanel_ArenaTeam_2v2 })
			ArenaSummary(summary);
		ui.FinishPanel_ArenaLandlords_1v2 = ui.FinishPanel_3V3;
		ui.FinishPanel_Career = Prefabs.SummaryCareer();
		ui.FinishPanel_Boss = Prefabs.SummaryBoss();
		ArenaSummary(ui.FinishPanel_Boss);
		ui.FinishPanel_Escape = Prefabs.SummaryEscape();
		ui.Panel_Message = Prefabs.Message();
		return ui;
	}

	static void ArenaSummary(GameObject summary)
	{
		UIPanel_Summary_JJC arena = Prefabs.Child<UIPanel_Summary_JJC>(summary, "panel_Summary_JJC");
		arena.summarymain = summary.GetComponent<UIPanel_Summary_Multipleplayer>();
		Prefabs.Fill(arena.gameObject);
	}

	/// <summary>
	/// The battle notices, their moments from Data/UI_PUNMainMessage.json.
	/// </summary>
	static UI_PUNMainMessage Message(GameObject parent)
	{
		UI_PUNMainMessage message = Prefabs.Child<UI_PUNMainMessage>(parent, "uipanel_message");
		Prefabs.Load("UI_PUNMainMessage", message);
		Notices(message.preStartCountDown, "preStartCountDown");
		Notices(message.TimePops, "TimePops");
		Notices(message.killPops, "killPops");
		Notices(message.PennonCountDown, "PennonCountDown");
		Notices(new KillsPopBase[] { message.overTimePops }, "overTimePops");
		Notices(new KillsPopBase[] { message.timeUpPops }, "timeUpPops");
		Notices(new KillsPopBase[] { message.CareerkillPops }, "CareerkillPops");
		Notices(new KillsPopBase[] { message.weaponFireTips }, "weaponFireTips");
		message.killPops_FirstBlood.popPrefab = Prefabs.FirstBlood();
		message.killPops_FinishContinueKills = Prefabs.FinishContinueKills();
		message.PlayerKilledInfo = Prefabs.SelfKilledInfo();
		message.PlayerRevengeInfo = Prefabs.RevengeState();
		return message;
	}

	static void Notices(KillsPopBase[] pops, string name)
	{
		for (int i = 0; i < pops.Length; i++)
			pops[i].popPrefab = Prefabs.Notice(name + "_" + pops[i].killNum);
	}

	/// <summary>
	/// A control panel: three weapon slots, three hero skill slots and three skill points.
	/// </summary>
	static UIPanel_Menu Controls(GameObject parent, string name)
	{
		UIPanel_Menu menu = Prefabs.Child<UIPanel_Menu>(parent, name);
		GameObject go = menu.gameObject;
		menu.weaponUI = Prefabs.Objects(go, "weaponUI", 3);
		menu.UI_WeaponIcon = Prefabs.Children<Image>(go, "UI_WeaponIcon", 3);
		menu.UI_AmmoStatus = Prefabs.Children<Slider>(go, "UI_AmmoStatus", 3);
		menu.UI_AmmoStatusFillImg = Prefabs.Children<Image>(go, "UI_AmmoStatusFillImg", 3);
		menu.txt_AmmoNum = Prefabs.Children<Text>(go, "txt_AmmoNum", 3);
		menu.txt_CountDown = Prefabs.Children<Text>(go, "txt_CountDown", 3);
		menu.panel_Reloading = Prefabs.Objects(go, "panel_Reloading", 3, false);
		menu.tweener_Reloaded = Prefabs.Children<Tweener>(go, "tweener_Reloaded", 3);
		menu.imgs_HeroSkillIcon = Prefabs.Children<Image>(go, "imgs_HeroSkillIcon", 3);
		menu.txt_HeroSkillNum = Prefabs.Children<Text>(go, "txt_HeroSkillNum", 3);
		menu.panel_BigSkill = Prefabs.Objects(go, "panel_BigSkill", 3, false);
		menu.bttn_skillPoints = Prefabs.Objects(go, "bttn_skillPoints", 3, false);
		menu.img_skillPoint = Prefabs.Children<Image>(go, "img_skillPoint", 3);
		return menu;
	}

	/// <summary>
	/// A progress bar with its three stars (each lit by its UIEscortStarHandler).
	/// </summary>
	static EscortUISlider Slider(GameObject parent, string name)
	{
		GameObject go = Prefabs.Child(parent, name);
		EscortUISlider slider = new EscortUISlider();
		slider.B_1 = Prefabs.Child<UIEscortStarHandler>(go, "B_1").GetComponent<RectTransform>();
		slider.B_2 = Prefabs.Child<UIEscortStarHandler>(go, "B_2").GetComponent<RectTransform>();
		slider.B_3 = Prefabs.Child<UIEscortStarHandler>(go, "B_3").GetComponent<RectTransform>();
		return Prefabs.Fill(slider, go);
	}

	/// <summary>
	/// The three flags' images of the pennon and tug panels.
	/// </summary>
	static UIPennonFlag[] Flags(GameObject parent)
	{
		UIPennonFlag[] flags = new UIPennonFlag[3];
		for (int i = 0; i < flags.Length; i++)
			flags[i] = Prefabs.Fill(new UIPennonFlag(), Prefabs.Child(parent, "flagUI_" + i));
		return flags;
	}

	static UITug_Base Tug(GameObject parent, string name)
	{
		GameObject go = Prefabs.Child(parent, name);
		UITug_Base tug = new UITug_Base();
		tug.img_Flag = Prefabs.Children<Image>(go, "img_Flag", 3);
		tug.img_Flag_Anim = new Tweener[3];
		for (int i = 0; i < 3; i++)
			tug.img_Flag_Anim[i] = Prefabs.Child<Image>(go, "img_Flag_Anim_" + i).gameObject.AddComponent<Tweener>();
		return Prefabs.Fill(tug, go);
	}

	/// <summary>
	/// A fighting zone of the PvE maps: its NPC spawner (values from Data/NPCSpawnerController.json)
	/// with its patrol points, and the guide steps shown when it opens and when it is cleared.
	/// </summary>
	public static CareerZoneController Zone(string name, PlayerGuideBattleManager guide)
	{
		CareerZoneController zone = new GameObject(name).AddComponent<CareerZoneController>();
		zone.guidemanager = guide;
		NPCSpawnerController spawner = Prefabs.Child<NPCSpawnerController>(zone.gameObject, "NPCSpawnerController");
		Prefabs.Load("NPCSpawnerController", spawner);
		spawner.transform.position = new Vector3(0f, 0f, 15f);
		spawner.spawner.spawn.spawnPoint = spawner.transform;
		Prefabs.Child<CareerZoneController_Portal>(zone.gameObject, "Portal");
		// Its NPCs' patrol route, the points under it.
		for (int i = 0; i < 2; i++)
			Prefabs.Child<NPCPatrolPoint>(spawner.gameObject, "NPCPatrolPoint_" + i).transform.position = new Vector3(i * 8f - 4f, 0f, 15f);
		return zone;
	}
}
