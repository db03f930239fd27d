using UnityEngine;

/// <summary>
/// Master of a career level: what wins it, how many NPCs the kill star asks for, and its flags
/// (camps). ObflagBlongFriend holds one entry per flag, 1 while the friends hold it, copied from
/// the level's flag table in GamePlayManager.
/// </summary>
public class GameMaster_CareerLevel : GameMaster_FlagBase {
	public CareerLevelType levelType;
	[SerializeField][Header("----------------二星需要击杀的NPC数")]
	public int npcNumber;
	public Career_FlagHandler[] flags;

	GamePlayManager gameplaymanager;

	void Awake () {
		ObflagBlongFriend = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[flags.Length];
	}

	void Start () {
		gameplaymanager = (GamePlayManager)FindObjectOfType (typeof(GamePlayManager));
	}

	void Update () {
		for (int i = 0; i < ObflagBlongFriend.Length && i < gameplaymanager.Obm_flagBelong.Length; i++) {
			ObflagBlongFriend [i] = gameplaymanager.Obm_flagBelong [i];
		}
	}
}
