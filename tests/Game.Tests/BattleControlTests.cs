using UnityEngine;
using Xunit;

// Job 44: the battle's controls, through the battle canvas's own buttons (UIPanel_Menu, UI_PUNMain) in an offline
// deathmatch as GO starts it.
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
}
