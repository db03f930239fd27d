using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 49 (props and items) in an offline deathmatch, and job 35 (escort) in the tug match that the menu starts.
[Collection("Engine")]
public class BattlePropsTests
{
	[Fact]
	public void Deathmatch_ABushHidesThePlayer_AndADroppedItemHealsWhoWalksOntoIt()
	{
		GamePlayManager gameplay = BattleDamageTests.StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		Vector3 start = player.m_CharacterMain.position;

		// Inside a bush the player is covered and the bush turns see-through for the player's team; out, it is solid again.
		SceneProp_CaoControl bush = gameplay.m_CaoControl[0];
		player.m_CharacterMain.position = bush.transform.position;
		EngineHost.Step(2);
		Assert.True(player.b_IamUnderCovered);
		Assert.True(bush.g_Transparent.activeSelf);
		Assert.False(bush.m_gameobject.activeSelf);
		player.m_CharacterMain.position = start;
		EngineHost.Step(2);
		Assert.False(player.b_IamUnderCovered);
		Assert.True(bush.m_gameobject.activeSelf);

		// Some 20 s into the fight an item drops on one of the item points.
		Assert.True(BattleFixture.Until(() => gameplay.m_items.Count > 0, 30f), BattleFixture.Errors());
		ItemBase item = gameplay.m_items[0];
		Assert.Contains(gameplay.GetComponent<PUNPropsControl>().spawnPoints, p => p.position == item.transform.position);

		// A wounded player walks onto it: it is taken off the map, heals 20 HP a second for 3 s and its glow follows the player as long.
		player.damageController.ApplyDamage_ByBullet(80, 1, player.playerFightStatus.playerstatus.Obm_ownerId, BattleDamageTests.RoomEnemy(gameplay).playerFightStatus.playerstatus.Obm_ownerId, 0);
		Assert.Equal(20f, (float)player.damageController.ObHP);
		player.m_CharacterMain.position = item.transform.position;
		EngineHost.Step(1);
		Assert.Empty(gameplay.m_items);
		Assert.False(item);
		ScenePropComponent glow = player.m_CharacterMain.GetComponentInChildren<ScenePropComponent>();
		Assert.NotNull(glow);
		EngineHost.Step(120);
		Assert.InRange((float)player.damageController.ObHP, 79.9f, 81.5f);
		Assert.False(glow && glow.gameObject.activeInHierarchy);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void Escort_PushingTheCartFillsTheTeamsBar_AndTheFartherPushWins()
	{
		BattleModeTests.Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenTug();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_TugMatch>().BttnClick_SingleMatch();
		BattleModeTests.PickAndGo();
		GameMaster_EscortLevel master = GameFixture.Find<GameMaster_EscortLevel>();
		UIPanel_Escort escort = GameFixture.Find<UIPanel_Escort>();
		SendingThingController cart = GameFixture.Find<SendingThingController>();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		Assert.Equal(1, (int)PUNSingleton.OblocalPlayerTeamIndex % 2);

		// The player stays by the cart for 5 s: team 1 pulls it toward the path's end, 1 unit a second; its bar fills, the
		// other stays empty, and the player's pushed distance is kept.
		for (int i = 0; i < 150; i++)
		{
			player.m_CharacterMain.position = cart.transform.position;
			EngineHost.Step(1);
		}
		float pushed = (float)master.ObcrrtDistance - (float)master.ObinitialDistance;
		Assert.InRange(pushed, 4.5f, 5.1f);
		Assert.Equal(pushed / (float)master.Obdis_Star_3, escort.e_max.slider.value, 2);
		Assert.Equal(0f, escort.e_min.slider.value);
		Assert.Equal(pushed, (float)player.playerFightStatus.playerstatus.Obm_maxDistance, 1);

		// At the end the team that pushed farther wins, short of the first star.
		BattleModeTests.FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.True(PUNSingleton.crrtBattleResult.win);
		Assert.Equal(0f, PUNSingleton.crrtBattleResult.distance_Enemy);
		Assert.Equal(0, PUNSingleton.crrtBattleResult.star[0]);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}
}
