using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Props and items in an offline deathmatch, the player walking with the joystick to the bush and the item,
// and the tug bar and escort in the tug match that the menu starts, the robots walking to the cart.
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
		Assert.True(BattleFixture.Walk(bush.transform.position, () => player.b_IamUnderCovered), BattleFixture.Errors());
		Assert.True(bush.g_Transparent.activeSelf);
		Assert.False(bush.m_gameobject.activeSelf);
		Assert.True(BattleFixture.Walk(start, () => !player.b_IamUnderCovered), BattleFixture.Errors());
		EngineHost.Step(1);
		Assert.True(bush.m_gameobject.activeSelf);

		// Some 20 s into the fight an item drops on one of the item points; the player walks onto it (unless a robot is
		// there first): it is taken off the map and its glow follows who took it.
		Assert.True(BattleFixture.Until(() => gameplay.m_items.Count > 0, 30f), BattleFixture.Errors());
		ItemBase item = gameplay.m_items[0];
		Assert.Contains(gameplay.GetComponent<PUNPropsControl>().spawnPoints, p => p.position == item.transform.position);
		Assert.True(BattleFixture.Walk(item.transform.position, () => !item), BattleFixture.Errors());
		Assert.Empty(gameplay.m_items);
		Assert.Contains(gameplay.m_baseRoots, r => r && r.m_CharacterMain.GetComponentInChildren<ScenePropComponent>());
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// An oil drum of the deathmatch map takes the player's hits; when they wear it down it bursts into a blast
	// credited to the player.
	[Fact]
	public void Deathmatch_AnOilDrumWornDownBurstsIntoTheShootersBlast()
	{
		BattleDamageTests.StartOfflineDeathmatch();
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		DamageManager drum = Object.FindObjectOfType<DamageManager>();
		int hp = drum.HP;
		drum.ApplyDamage(hp - 1, player);
		EngineHost.Step(2);
		Assert.True(drum && !drum.b_dead);
		drum.ApplyDamage(1, player);
		EngineHost.Step(2);
		Assert.False(drum);
		BulletBaseManager blast = System.Array.Find(Object.FindObjectsOfType<BulletBaseManager>(), b => b.name.StartsWith("DrumBlast"));
		Assert.True(blast, BattleFixture.Errors());
		Assert.Equal(player.gameObject, blast.Owner);
		Assert.Equal(BulletDamageType.Machine, blast.damageType);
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

		// The robots walk to the cart: a team alone by it pulls it its way along the path, its bar fills and the tug bar
		// moves.
		UIPanel_Tug tug = GameFixture.Find<UIPanel_Tug>();
		Assert.True(BattleFixture.Until(() => escort.e_min.slider.value > 0f || escort.e_max.slider.value > 0f, 30f), BattleFixture.Errors());
		Assert.NotEqual((float)master.ObinitialDistance, (float)master.ObcrrtDistance);
		Assert.True(tug.TugUI_Max.slider.value > 0f || tug.TugUI_Min.slider.value > 0f);

		// At the end the team that pushed farther wins.
		BattleModeTests.FinishAndShowSummary<UIPanel_Summary_Presum>();
		BattleResult result = PUNSingleton.crrtBattleResult;
		Assert.True(result.distance_Friend + result.distance_Enemy > 0f);
		Assert.Equal(result.distance_Friend >= result.distance_Enemy, result.win);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}
}
