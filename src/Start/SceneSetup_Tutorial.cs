using UnityEngine;

/// <summary>
/// The tutorial level "PVE_normal_JiaoCheng" as the scene holds it: the parts of every battle map
/// (SceneSetup_Battle.Build, no time limit), the guide text panel (PlayerGuideBattleManager) on the
/// battle canvas, the fighting zone with its NPC spawner (hidden until the zone opens,
/// Data/NPCSpawner_Tutorial.json), its guide steps (Data/CareerZoneController.json; the closing
/// one ends the level) and its door at the player's spawn point, which opens the zone as the player comes in,
/// NPCGamePlayManager (Data/NPCGamePlayManager.json), and the tutorial's first tracking point (a
/// UIObjects with its Trigger_SendTrackingData, which reports the step when shown).
/// </summary>
public static class SceneSetup_Tutorial
{
	public const string Name = "PVE_normal_JiaoCheng";

	public static void Setup()
	{
		Prefabs.BeginScene();
		GamePlayManager gameplay = SceneSetup_Battle.Build(0);
		GameObject canvas = GameObject.Find("Canvas");

		PlayerGuideBattleManager guide = Prefabs.Child<PlayerGuideBattleManager>(canvas);
		CareerZoneController zone = SceneSetup_Battle.Zone("CareerZone", guide);
		Prefabs.Load("CareerZoneController", zone);
		Prefabs.Load("NPCSpawner_Tutorial", zone.GetComponentInChildren<NPCSpawnerController>().spawner);
		CareerZoneController_Door door = Prefabs.Child<CareerZoneController_Door>(zone.gameObject, "Door");
		door.m_controller = zone;
		door.transform.position = gameplay.spawnPoints[0].position;
		door.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		Prefabs.Load("NPCGamePlayManager", new GameObject("NPCGamePlayManager").AddComponent<NPCGamePlayManager>());

		GameObject start = new GameObject("Trigger_start");
		start.AddComponent<Trigger_SendTrackingData>().trackingPoint = Trigger_SendTrackingData.NewPlayerTrackingPoint.start;
		start.AddComponent<UIObjects>();

		foreach (GameObject root in new GameObject[] { gameplay.gameObject, canvas, GameObject.Find("CameraHandler_Main"), zone.gameObject })
			Prefabs.Fill(root);
	}
}
