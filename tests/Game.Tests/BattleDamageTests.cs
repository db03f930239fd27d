using UnityEngine;
using Xunit;

// Target choice, damage and status on the heroes' rigs (ROOT_Hero_<id>), in a deathmatch map
// played offline as the GO button starts it, against the robots that fill the room.
[Collection("Engine")]
public class BattleDamageTests
{
	internal static GamePlayManager StartOfflineDeathmatch(bool newPlayer = true)
	{
		if (newPlayer) BattleFixture.NewPlayer();
		BattleFixture.PickHeroAndWeapons();
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Cup_3v3, gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._3V3 };
		PUNSingleton.maxPlayer = 6;
		GameFixture.Gm.StartToPlay();
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f));
		return GameFixture.Find<GamePlayManager>();
	}

	[Fact]
	public void Hits_LowerHP_SpareTheProtected_AndRecordTheAttacker()
	{
		GamePlayManager gameplay = StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		BaseRootManager robot = RoomEnemy(gameplay);
		EngineHost.Step(2);
		int playerId = player.playerFightStatus.playerstatus.Obm_ownerId;
		int robotId = robot.playerFightStatus.playerstatus.Obm_ownerId;
		Assert.NotEqual(playerId, robotId);

		// The first five seconds of the match the players are protected: a hit does nothing.
		Assert.Equal(FightingCharacterStatus.JUST_Revived, player.characterstatus);
		float full = player.damageController.ObHP;
		player.damageController.ApplyDamage_ByBullet(100, 1, playerId, robotId, 0);
		Assert.Equal(full, (float)player.damageController.ObHP);

		// A hit on a robot (its record of attackers cleared, as no one had hit it): HP and the fighter's figures drop and the
		// attacker is recorded (a robot turns on its attacker only when the attacker is under cover, HeroDamageController).
		Assert.True(BattleFixture.Until(() => player.characterstatus == FightingCharacterStatus.NORMAL && (robot = gameplay.m_baseRoots.Find(r => r && r.CompareTag("Enemy")
			&& r.characterstatus == FightingCharacterStatus.NORMAL)), 10f));
		robot.targetController.whoAtkMe.Clear();
		robotId = robot.playerFightStatus.playerstatus.Obm_ownerId;
		robot.damageController.ApplyDamage_ByBullet((int)robot.damageController.ObHP - 1, 2, robotId, playerId, 0);
		Assert.Equal(1f, (float)robot.damageController.ObHP);
		Assert.Equal(1f, (float)robot.playerFightStatus.playerstatus.Obm_CrrtHP);
		Assert.Equal(playerId, robot.targetController.WhoAttackedMeMost());

		// A fighter under SUPER (overtime's start, a skill) takes nothing; after the protection the player does.
		robot.characterstatus = FightingCharacterStatus.SUPER;
		robot.damageController.ApplyDamage_ByBullet(20, 3, robotId, playerId, 0);
		Assert.Equal(1f, (float)robot.damageController.ObHP);
		float hp = player.damageController.ObHP;
		player.damageController.ApplyDamage_ByBullet(10, 4, playerId, robotId, 0);
		Assert.Equal(hp - 10f, (float)player.damageController.ObHP);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	internal static BaseRootManager RoomEnemy(GamePlayManager gameplay)
	{
		foreach (BaseRootManager root in gameplay.m_baseRoots)
			if (root && root.playerFightStatus.playerstatus.m_rootTag == "Enemy") return root;
		return null;
	}

	[Fact]
	public void Kills_CountOncePerLife_AndCreditTheKiller()
	{
		GamePlayManager gameplay = StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		// One of the robots that fill the room's enemy seats.
		BaseRootManager robot = RoomEnemy(gameplay);
		Assert.True(BattleFixture.Until(() => player.characterstatus == FightingCharacterStatus.NORMAL, 10f), BattleFixture.Errors());
		int playerId = player.playerFightStatus.playerstatus.Obm_ownerId;
		int robotId = robot.playerFightStatus.playerstatus.Obm_ownerId;

		// The robot kills the player: one death for the player, one kill for the robot, however many hits land
		// on the fallen hero; the player comes back 3 s later at full HP.
		int deaths = player.playerFightStatus.playerstatus.Obm_Deaths, kills = robot.playerFightStatus.playerstatus.Obm_Kills;
		player.damageController.ApplyDamage_ByBullet(5000, 1, playerId, robotId, 0);
		player.damageController.ApplyDamage_ByBullet(5000, 2, playerId, robotId, 0);
		Assert.Equal(deaths + 1, (int)player.playerFightStatus.playerstatus.Obm_Deaths);
		Assert.Equal(kills + 1, (int)robot.playerFightStatus.playerstatus.Obm_Kills);
		Assert.Equal(FightingCharacterStatus.DEAD, player.characterstatus);
		Assert.True(BattleFixture.Until(() => player.characterstatus != FightingCharacterStatus.DEAD, 10f), BattleFixture.Errors());
		Assert.Equal(player.damageController.ObInitialHP, player.damageController.ObHP);

		// The player kills the robot: the kill is the player's, the death the robot's.
		Assert.True(BattleFixture.Until(() => robot.characterstatus == FightingCharacterStatus.NORMAL, 10f), BattleFixture.Errors());
		kills = player.playerFightStatus.playerstatus.Obm_Kills;
		deaths = robot.playerFightStatus.playerstatus.Obm_Deaths;
		robot.damageController.ApplyDamage_ByBullet(5000, 3, robotId, playerId, 0);
		robot.damageController.ApplyDamage_ByBullet(5000, 4, robotId, playerId, 0);
		Assert.Equal(kills + 1, (int)player.playerFightStatus.playerstatus.Obm_Kills);
		Assert.Equal(deaths + 1, (int)robot.playerFightStatus.playerstatus.Obm_Deaths);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// The player's hits, the fire button held while the robots come, charge the hero's skill; the skill button
	// then spends the charge and throws hero 1001's bomb at the target.
	[Fact]
	public void HeroSkillButton_SpendsTheChargeOfThePlayersHits()
	{
		StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		AntiHeroChargeFullSkillBase charge = player.skillController.antichargeFullSkillBase;
		UIPanel_Menu controls = GameFixture.Find<UIPanel_Menu>();

		// With no charge the button does nothing.
		controls.Bttn_DeployHeroSkill();
		Assert.Equal(0, (int)charge.crrtPointTier);
		controls.Bttn_Active_PointDown();
		Assert.True(BattleFixture.Until(() => { controls.Bttn_Active_Controlling(Vector3.zero); return charge.crrtPointTier > 0 && player.characterstatus != FightingCharacterStatus.DEAD; }, 60f), BattleFixture.Errors());
		controls.Bttn_Active_PointUp();
		int tier = charge.crrtPointTier;
		controls.Bttn_DeployHeroSkill();
		Assert.Equal(tier - 1, (int)charge.crrtPointTier);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// What a hero's skill spawns, by the hero: 1002 lets out a little animal that hunts an enemy, 1003 puts
	// up a wall (a scene prop of the caster's) that bullets break.
	[Fact]
	public void HeroSkill_SpawnsTheHerosLittleAnimalOrWall()
	{
		foreach (int heroId in new[] { 1002, 1003 })
		{
			BattleFixture.NewPlayer();
			BattleFixture.PickHeroAndWeapons();
			PUNSingleton.ObtakingHero = heroId;
			PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Cup_3v3, gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._3V3 };
			PUNSingleton.maxPlayer = 6;
			GameFixture.Gm.StartToPlay();
			Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f));
			BaseRootManager player = GamePlaySingleton.m_baseRootManager;
			UIPanel_Menu controls = GameFixture.Find<UIPanel_Menu>();
			controls.Bttn_Active_PointDown();
			Assert.True(BattleFixture.Until(() => { controls.Bttn_Active_Controlling(Vector3.zero); return player.skillController.antichargeFullSkillBase.crrtPointTier > 0 && player.characterstatus != FightingCharacterStatus.DEAD; }, 60f), BattleFixture.Errors());
			controls.Bttn_Active_PointUp();
			controls.Bttn_DeployHeroSkill();
			EngineHost.Step(1);
			if (heroId == 1002)
			{
				LittleAnimalTargetHandler animal = Assert.Single(player.objectsOnBodyController.m_littleAnimals);
				Assert.Equal(player, animal.basemanager.ownerRootManager);
				Assert.True(BattleFixture.Until(() => animal.m_Target && animal.m_Target.root.CompareTag("Enemy"), 5f), "" + animal.m_Target);
			}
			else
			{
				ExtraPrefabBaseHandler wall = Assert.Single(player.objectsOnBodyController.m_sceneProps);
				Assert.Equal(player.gameObject, wall.owner);
				// The caster's own side's bullets pass; the enemy's break it.
				BaseRootManager robot = RoomEnemy(GameFixture.Find<GamePlayManager>());
				wall.ApplyDamage(wall.HP + 1, player);
				Assert.True(wall.gameObject.activeInHierarchy);
				wall.ApplyDamage(wall.HP + 1, robot);
				EngineHost.Step(1);
				Assert.False(wall && wall.gameObject.activeInHierarchy);
			}
			Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
		}
	}

	[Fact]
	public void Deathmatch_EndsWhenATeamHasTheThirdStarsKills()
	{
		GamePlayManager gameplay = StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		BaseRootManager robot = RoomEnemy(gameplay);
		UIPanel_VFX vfx = gameplay.UI_Main.uipanel_vfx;

		// 3v3: the third star is 10 team kills. One short of it for both teams: both match-point banners.
		player.playerFightStatus.playerstatus.Obm_Kills = 9;
		robot.playerFightStatus.playerstatus.Obm_Kills = 9;
		player.statusController.CheckKillsLocally(true, "Bot", "tester");
		Assert.True(vfx.Tip_MatchPoint_Friend.activeSelf);
		Assert.True(vfx.Tip_MatchPoint_Enemy.activeSelf);
		Assert.Equal(FightingGameStatus.Fighting, PUNSingleton.multipleGameStatus);

		// A self-kill counts for the other team: the robot's team reaches 10 and the match is over.
		player.playerFightStatus.playerstatus.Obm_SelfKill = 1;
		player.statusController.CheckKillsLocally(false, "tester", "tester");
		Assert.Equal(FightingGameStatus.Finished, PUNSingleton.multipleGameStatus);
	}

	// Each weapon's launcher fires its own kind, from the fire button once the player has walked up to the
	// enemies and locked one: 31001 a bubble homing in on the target, 11001 a chain of rays at the enemies ahead, 41001 a
	// grenade arcing onto the target and bursting there.
	[Fact]
	public void WeaponKinds_BubbleHomesIn_ChainRaysReachTheEnemy_GrenadeBurstsOnTheTarget()
	{
		BattleFixture.NewPlayer();
		BattleFixture.PickHeroAndWeapons();
		PUNSingleton.takingWeaponList[0] = new TakingWeaponAttribute { ObIndex = 31001 };   // rented in the pick panel
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Cup_3v3, gameplayType = GamePlayType.RENBEVIA, multiPlayerType = MultiplePlayerType._3V3 };
		PUNSingleton.maxPlayer = 6;
		GameFixture.Gm.StartToPlay();
		BaseRootManager player = null;
		Assert.True(BattleFixture.Until(() => (player = GamePlaySingleton.m_baseRootManager) && player.characterstatus == FightingCharacterStatus.NORMAL, 30f));
		foreach (BaseRootManager robot in GameFixture.Find<GamePlayManager>().m_baseRoots)
			if (robot != player) { robot.targetController.whatICan = new WhatNPCCanDo(); robot.movementController.DisableSteerComponent(); }   // the robots stand and hold their fire
		UI_PUNMain main = GameFixture.Find<UI_PUNMain>();
		UIPanel_Menu menu = GameFixture.Find<UIPanel_Menu>();
		main.Bttn_JoysticsOnBegin(Vector3.zero);
		Assert.True(BattleFixture.Until(() =>
		{
			if (!player.LockingTarget) return false;
			Vector3 way = player.LockingTarget.position - player.m_CharacterMain.position;
			main.Bttn_JoysticsOnDrag(new Vector3(way.x, way.z, 0f) * 100f);
			return way.magnitude < 4f;   // near enough for the chain
		}, 10f), BattleFixture.Errors());
		main.Bttn_JoysticsOnEnd();
		EngineHost.Step(5);
		// Each shot is aimed at what the player has locked on just then.
		Transform target = null;
		BaseDamageController enemy = null;
		float hp = 0f;
		System.Action aim = () => { Assert.True(BattleFixture.Until(() => player.LockingTarget, 5f)); target = player.LockingTarget; enemy = target.root.GetComponent<BaseRootManager>().damageController; hp = enemy.ObHP; };

		menu.Bttn_Gun1(false);
		aim();
		menu.Bttn_Active_PointDown();
		menu.Bttn_Active_PointUp();
		TrackerBullet bubble = System.Array.Find(Object.FindObjectsOfType<TrackerBullet>(), b => b.basemanager.ownerRootManager == player);   // the robots fire too
		EngineHost.Step(2);
		Assert.Same(target, bubble.trackerTarget);
		Assert.True(BattleFixture.Until(() => enemy.ObHP < hp, 3f), BattleFixture.Errors());

		menu.Bttn_Gun2(false);
		EngineHost.Step(1);
		menu.Bttn_Active_PointDown();
		main.Bttn_JoysticsOnBegin(Vector3.zero);
		// Fired while walking up to the lock: the chain's rays go to the nearest enemies ahead.
		Assert.True(BattleFixture.Until(() =>
		{
			aim();
			Vector3 way = target.position - player.m_CharacterMain.position;
			main.Bttn_JoysticsOnDrag(way.magnitude > 3f ? new Vector3(way.x, way.z, 0f) * 100f : Vector3.zero);   // not so near that the grenade next hits it at once
			menu.Bttn_Active_Controlling(Vector3.zero);
			return System.Array.Exists(Object.FindObjectsOfType<RayShoot>(), r => Vector3.Distance(r.AimPoint, target.position) < 1f);
		}, 10f), BattleFixture.Errors());
		main.Bttn_JoysticsOnEnd();
		menu.Bttn_Active_PointUp();

		menu.Bttn_Gun3(false);
		EngineHost.Step(1);
		aim();
		menu.Bttn_Active_PointDown();
		menu.Bttn_Active_PointUp();
		ParabolaBullet grenade = System.Array.Find(Object.FindObjectsOfType<ParabolaBullet>(), b => b.basemanager.ownerRootManager == player);
		Assert.True(BattleFixture.Until(() => grenade.transform.position.y > 3f, 2f));
		Assert.True(Vector3.Distance(Object.FindObjectOfType<FX_BulletTrajectory>().transform.position, grenade.transform.position) < 0.5f);   // its trail follows it
		Assert.True(BattleFixture.Until(() => enemy.ObHP < hp, 3f), BattleFixture.Errors());
		Assert.Contains(Object.FindObjectsOfType<ExplosionObject>(), e => Vector3.Distance(e.transform.position, target.position) < 2f);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}
}
