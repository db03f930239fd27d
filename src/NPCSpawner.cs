using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One NPC spawn point: the NPC it spawns, when and how many, what that NPC may do, and the NPCs
/// it has spawned so far.
/// </summary>
[System.Serializable]
public class NPCSpawner
{
	[System.Serializable]
	public class NPCInfo
	{
		public int NPC_CharacterID;
		public int NPC_CharacterLevel;
		public int NPC_OutlookID;
		public int[] NPC_OutlookIDs;
		public Texture NPC_SkinTexture;
		public string NPC_ShowingName;
		public int NPC_WeaponID;
		public bool NPC_Scaled;
	}

	/// <summary>
	/// Respawn timing and the counts the spawner keeps: MaxHistoryNpcNum 0 means no limit.
	/// </summary>
	[System.Serializable]
	public class SpawnInfo
	{
		public Transform spawnPoint;
		public float RespawnDeltaTime;
		public float timer;
		public float forceSpawnDeltaTime;
		public int forceNpcMaxNum;
		public int forceNpcCrrtNum;
		public int MaxHistoryNpcNum;
		public int historyNpcCrrtNum;
	}

	public NPCInfo npc;
	public SpawnInfo spawn;
	public WhatNPCCanDo whatNPCCando;
	public bool b_visiable;
	public List<Transform> npcs = new List<Transform>();
	public List<BaseRootManager> npcBaseRoots = new List<BaseRootManager>();
}
