using UnityEngine;
using Xunit;

// The battle's controls, through the battle canvas's own buttons (UIPanel_Menu, UI_PUNMain), and its
// kill notices (UI_PUNMainMessage), in an offline deathmatch as GO starts it.
[Collection("Engine")]
public class BattleControlTests
{
	[Fact]
	public void Joystick_MovesTheHero_AndTheWeaponButtonsSwitchWeapons()
	{
		BattleDamageTests.StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		UI_PUNMain main = GameFixture.Find<UI_PUNMain>();
		UIPanel_Menu menu = GameFixture.Find<UIPanel_Menu>();
		Vector3 start = player.m_CharacterMain.position;

		// A drag under 40 units is no direction; a longer one moves the hero that way.
		main.Bttn_JoysticsOnBegin(new Vector3(0f, 20f, 0f));
		main.Bttn_JoysticsOnDrag(new Vector3(0f, 20f, 0f));
		EngineHost.Step(15);
		Assert.True(Vector3.Distance(start, player.m_CharacterMain.position) < 0.1f, BattleFixture.Errors());
		main.Bttn_JoysticsOnDrag(new Vector3(0f, 100f, 0f));
		EngineHost.Step(15);
		Assert.True(player.m_CharacterMain.position.z > start.z + 0.5f, BattleFixture.Errors());
		main.Bttn_JoysticsOnEnd();

		BaseWeaponLauncherGroup weapons = player.weaponController.m_weaponcontrollerGrp;
		menu.Bttn_Gun2(false);
		EngineHost.Step(1);
		Assert.Equal(1, weapons.CurrentWeapon);
		menu.Bttn_Gun1(false);
		EngineHost.Step(1);
		Assert.Equal(0, weapons.CurrentWeapon);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void KillNotices_FirstBloodOnce_ThenRevengeOnTheLastKiller()
	{
		GamePlayManager gameplay = BattleDamageTests.StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		BaseRootManager robot = BattleDamageTests.RoomEnemy(gameplay);
		Assert.True(BattleFixture.Until(() => player.characterstatus == FightingCharacterStatus.NORMAL && robot.characterstatus == FightingCharacterStatus.NORMAL, 10f), BattleFixture.Errors());
		int playerId = player.playerFightStatus.playerstatus.Obm_ownerId;
		int robotId = robot.playerFightStatus.playerstatus.Obm_ownerId;
		string playerName = player.playerFightStatus.playerstatus.m_PlayerName;
		string robotName = robot.playerFightStatus.playerstatus.m_PlayerName;

		// The match's first death is announced with its killer, the player's own kill marked as such.
		robot.damageController.ApplyDamage_ByBullet(5000, 1, robotId, playerId, 0);
		UIPanel_FirstBlood first = GameFixture.Find<UIPanel_FirstBlood>();
		Assert.NotNull(first);
		Assert.Equal(playerName, first.txt_KillerName.text);
		Assert.Equal(robotName, first.txt_DeathName.text);
		Assert.Same(first.background_friendKill, first.img_Background.sprite);
		Object.DestroyImmediate(first.gameObject);

		// The robot's kill of the player (by a weapon's bullet) is no first blood; the player's next kill of whoever killed
		// it last (the robots fight on meanwhile) is revenge.
		Assert.True(BattleFixture.Until(() => robot.characterstatus == FightingCharacterStatus.NORMAL, 10f), BattleFixture.Errors());
		player.damageController.ApplyDamage_ByBullet(5000, 2, playerId, robotId, (int)PUNSingleton.takingWeaponList[0].ObIndex);
		Assert.Null(GameFixture.Find<UIPanel_FirstBlood>());
		BaseRootManager killer = null;
		Assert.True(BattleFixture.Until(() => (killer = gameplay.m_baseRoots.Find(r => r && r.playerFightStatus.playerstatus.m_PlayerName == player.playerFightStatus.playerstatus.m_LastKilledBy))
			&& killer.characterstatus == FightingCharacterStatus.NORMAL && player.characterstatus == FightingCharacterStatus.NORMAL, 20f), BattleFixture.Errors());
		killer.damageController.ApplyDamage_ByBullet(5000, 3, killer.playerFightStatus.playerstatus.Obm_ownerId, playerId, 0);
		Assert.NotNull(GameFixture.Find<UIPanel_RevengeState>());
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// A guest (no nickname) fights under the name the game shows for it, its uid, as the single-player and
	// training maps name it: the kill feed names it when it falls, not with a blank.
	[Fact]
	public void KillFeed_NamesAGuestByItsUid()
	{
		BattleFixture.NewPlayer();
		PlayerSingleton.player_NickName = null;
		PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();
		GamePlayManager gameplay = BattleDamageTests.StartOfflineDeathmatch(newPlayer: false);
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		BaseRootManager robot = BattleDamageTests.RoomEnemy(gameplay);
		Assert.True(BattleFixture.Until(() => player.characterstatus == FightingCharacterStatus.NORMAL, 10f), BattleFixture.Errors());
		Assert.Equal("5001", player.playerFightStatus.playerstatus.m_PlayerName);
		player.damageController.ApplyDamage_ByBullet(5000, 1, player.playerFightStatus.playerstatus.Obm_ownerId, robot.playerFightStatus.playerstatus.Obm_ownerId, 0);
		Assert.Contains(GameFixture.Find<UIPanel_BattleKillStatus>().GetComponentsInChildren<UIItem_BattleKillStatus>(), i => i.txt_DeathName.text == "5001");
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}
}
