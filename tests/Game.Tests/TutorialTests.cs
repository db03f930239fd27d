using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tutorial against the game server stand-in: with the guide on, a new guest goes from the log-in to the tutorial level
// with the training hero and weapons; coming in opens its zone (the NPC and the first guide step), clearing the zone
// shows the closing step, which ends the level and moves the guide on to the menu's first step, saved on the server.
[Collection("Engine")]
public class TutorialTests
{
	[Fact]
	public void NewGuest_PlaysTheTutorial_AndTheGuideMovesOnToTheMenu()
	{
		string device = System.Guid.NewGuid().ToString("N");
		GameFixture.Boot();
		GamePlaySingleton.enableNewPlayerGuide = true;
		try
		{
			PlayerSingleton.player_DeviceID = device;
			GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();
			Assert.True(GameFixture.StepUntil(() => SceneManager.GetActiveScene().name == "PVE_normal_JiaoCheng", 30f));
			Assert.Equal(1001, (int)PUNSingleton.ObtakingHero);
			Assert.Equal(new[] { 21001, 11001, 41001 }, PUNSingleton.takingWeaponList.ConvertAll(w => (int)w.ObIndex).ToArray());

			// The player comes in at the zone's door.
			PlayerGuideBattleManager guide = GameFixture.Find<PlayerGuideBattleManager>();
			CareerZoneController zone = GameFixture.Find<CareerZoneController>();
			Assert.True(BattleFixture.Until(() => guide.panel_Guide.activeSelf && guide.txt_Guide.text == zone.guidestep_onOpen.content, 20f), BattleFixture.Errors());
			Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f), BattleFixture.Errors());
			NPCSpawner spawner = GameFixture.Find<NPCSpawnerController>().spawner;
			GamePlayManager gameplay = GameFixture.Find<GamePlayManager>();
			Assert.True(spawner.npcBaseRoots.Count == 1 && gameplay.m_baseRoots.Contains(spawner.npcBaseRoots[0]) && spawner.npcBaseRoots[0].gameObject.activeSelf);
			BaseRootManager npc = spawner.npcBaseRoots[0];
			BaseRootManager player = GamePlaySingleton.m_baseRootManager;
			npc.damageController.ApplyDamage_ByBullet(5000, 1, npc.playerFightStatus.playerstatus.Obm_ownerId, player.playerFightStatus.playerstatus.Obm_ownerId, 0);
			Assert.True(BattleFixture.Until(() => guide.panel_Guide.activeSelf && guide.txt_Guide.text == zone.guidestep_onFinished.content, 5f), BattleFixture.Errors());
			Assert.True(BattleFixture.Until(() => GameFixture.Find<UIPanel_Summary_Presum>() != null, 30f), BattleFixture.Errors());
			Assert.Equal(NewPlayerGuide.Guide1_Freshman, PlayerGuideSingleton.playerGuideStep);
			Assert.True(GameFixture.StepUntil(() => PlayerSingleton.originalPlayerBaseInfo.guide == (int)NewPlayerGuide.Guide1_Freshman, 10f));

			// Back in the menu the hand points at the cup match, and Join stays hidden until the guide is finished.
			GameFixture.Find<UI_PUNMain>().Bttn_Exit();
			EngineHost.Step(3);
			Assert.Equal("ArmyChickenUI_Level_02", SceneManager.GetActiveScene().name);
			Assert.True(GameFixture.Find<PlayerGuideManager>().guide_hand.gameObject.activeSelf);
			Assert.False(GameFixture.Find<UIPanel_Start>().button_JoinRoom.activeSelf);

			// The next start of the program reads the step from the server: the log-in goes to the menu. The menu's
			// own reads are answered first, as this program's replies would not reach the next one.
			Assert.True(GameFixture.StepUntil(() => RabbitMQSingleton.rmqMessageRequestList.Count == 0, 10f));
			PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide0_NULL;
			GameFixture.Boot();
			PlayerSingleton.player_DeviceID = device;
			GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();
			Assert.True(LoginTests.EntersTheMenu());
			Assert.Equal(NewPlayerGuide.Guide1_Freshman, PlayerGuideSingleton.playerGuideStep);
			Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
		}
		finally
		{
			GamePlaySingleton.enableNewPlayerGuide = false;
		}
	}
}
