using UnityEngine;

/// <summary>
/// The battle tests' start: the program booted and a new player's data made as the login does for a new
/// account (UIManager_LoginMenu.OnSubscribeSuccess_InitialUserGamedata), with no battle state left from an
/// earlier test.
/// </summary>
public static class BattleFixture
{
	public static void NewPlayer()
	{
		// A room being left by a disconnect is left on the next frame.
		if (PhotonNetwork.connected)
		{
			PhotonNetwork.Disconnect();
			EngineHost.Step(1);
		}
		GameFixture.Boot();
		CurrencySingleton.Initial();
		PlayerSingleton.Initial();
		PlayerGameDataSingleton.Initial();
		GameTimeSingleton.Initial();
		SystemMessageSingleton.Initial();
		GameFixture.Gm.RefreshGameDataOnDataLoaded(false);
		PlayerSingleton.player_UID = 5001;
		PlayerSingleton.player_NickName = "tester";
		PlayerSingleton.player_ShowingUserName = "tester";
		PlayerSingleton.RefreshServeDataFromUserDto_PlayerBaseDto(new ReadUserBaseInfoDto() { uid = 5001 });

		PUNSingleton.selectedGamePlay = new GamePlayBase();
		PUNSingleton.multipleGameStatus = FightingGameStatus.NONE;
		PUNSingleton.b_WatchBattleMode = false;
		PUNSingleton.b_espOpeningBox = false;
		PUNSingleton.GrpBttle_randomMatch = false;
		GamePlaySingleton.b_ConnectNetwork = false;
		GamePlaySingleton.m_baseRootManager = null;
		GamePlaySingleton.mainplayerroot = null;
		GamePlaySingleton.npcNumber = 0;
		AIManagerSingleton.AI = null;
		if (RabbitMQSingleton.rmqMessageRequestList != null)
			RabbitMQSingleton.rmqMessageRequestList.Clear();
	}

	/// <summary>
	/// The hero, skin and weapons taken into the match as the pick panel leaves them: the first unlocked
	/// hero at its level, the first three unlocked weapons, nothing rented.
	/// </summary>
	public static void PickHeroAndWeapons()
	{
		CC_GameManager gm = GameFixture.Gm;
		AntiCurrentInfo hero = PlayerGameDataSingleton.antiplayergamedata_hero.Find(h => h.unlckd);
		int level = (int)hero.clvl;
		CharacterListBase character = gm.characters[gm.CharacterIndex_To_ListIndex((int)hero.id)];
		PUNSingleton.ObtakingHero = (int)hero.id;
		PUNSingleton.ObtakingHeroOutlookId = hero.cOlkIdx;
		PUNSingleton.takingHeroAttribute = new TakingHeroAttribute();
		PUNSingleton.takingHeroAttribute.ObHeroLevel = level;
		PUNSingleton.takingHeroAttribute.ObHP = character._characterLevel[level].HP;
		PUNSingleton.takingHeroAttribute.ObMoveSpeed = (float)character._characterLevel[level].MoveSpeed / 10;
		PUNSingleton.takingHeroAttribute.ObSkillBasePoint = character._characterLevel[level].SkillBasePoint;
		PUNSingleton.takingWeaponList = new System.Collections.Generic.List<TakingWeaponAttribute>();
		foreach (AntiCurrentInfo weapon in PlayerGameDataSingleton.antiplayergamedata_weapon)
		{
			if (weapon.unlckd && PUNSingleton.takingWeaponList.Count < 3)
				PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = weapon.id, ObLevel = weapon.clvl });
		}
		PUNSingleton.sumRentCost_Hero = 0;
		PUNSingleton.sumRentCost_Weapon = 0;
		AIManagerSingleton.AI = new AIManager { AIs = new System.Collections.Generic.List<AIBehaviourBase>() };
	}

	/// <summary>Steps frames (game time, no waiting) until the condition holds, at most seconds of game time.</summary>
	public static bool Until(System.Func<bool> condition, float seconds = 30f)
	{
		for (int frames = (int)(seconds * 30); frames > 0 && !condition(); frames--)
			EngineHost.Step(1);
		return condition();
	}

	/// <summary>
	/// The player walks with the battle's joystick toward target until the condition holds (at most seconds of game
	/// time), then lets the joystick go.
	/// </summary>
	public static bool Walk(Vector3 target, System.Func<bool> condition, float seconds = 30f)
	{
		UI_PUNMain main = GameFixture.Find<UI_PUNMain>();
		main.Bttn_JoysticsOnBegin(Vector3.zero);
		bool reached = Until(() =>
		{
			Vector3 way = target - GamePlaySingleton.m_baseRootManager.m_CharacterMain.position;
			main.Bttn_JoysticsOnDrag(new Vector3(way.x, way.z, 0f) * 100f);
			return condition();
		}, seconds);
		main.Bttn_JoysticsOnEnd();
		return reached;
	}

	/// <summary>The actions of the requests sent since the last call (the RabbitMQ sender keeps each pending).</summary>
	public static System.Collections.Generic.List<string> Sent()
	{
		System.Collections.Generic.List<string> actions = new System.Collections.Generic.List<string>();
		if (RabbitMQSingleton.rmqMessageRequestList != null)
		{
			foreach (RMQMessageDtoReq req in RabbitMQSingleton.rmqMessageRequestList)
				actions.Add(req.action);
			RabbitMQSingleton.rmqMessageRequestList.Clear();
		}
		return actions;
	}

	public static string Errors()
	{
		return string.Join("\n", GameFixture.Log.FindAll(m => m.Contains("Exception") || m.StartsWith("Error")));
	}
}
