using UnityEngine;

/// <summary>
/// Root of a boss of the older rig, the sibling of ROOTPlayerManager. Its parts sit under the
/// root and are found on Awake. Online its messages go through the NetworkBoss on the same
/// object (only the master client sends them); offline they run here at once.
/// </summary>
public class ROOTBossManager : Actor {
	[HideInInspector] public CharacterDamageController characterdamagecontroller;
	[HideInInspector] public BossAnimatorHandler bossanimatorhandler;
	[HideInInspector] public BossEffectHandler bosseffecthandler;
	[HideInInspector] public BossStateController bossstatuscontroller;
	[HideInInspector] public BossTargetHandler bosstargethandler;
	[HideInInspector] public BossSkillHandler bossskillhandler;
	[HideInInspector] public NetworkBoss networkboss;
	/// <summary>
	/// The fighter the boss is after, chosen by bosstargethandler.
	/// </summary>
	[HideInInspector] public Actor attackTargetActor;

	void Awake () {
		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
		playerFightStatus = GetComponent<MulitplePlayerFightingStatus>();
		networkboss = GetComponent<NetworkBoss>();
		networkActor = networkboss;
		characterdamagecontroller = GetComponentInChildren<CharacterDamageController>();
		bossanimatorhandler = GetComponentInChildren<BossAnimatorHandler>();
		bosseffecthandler = GetComponentInChildren<BossEffectHandler>();
		bossstatuscontroller = GetComponentInChildren<BossStateController>();
		bosstargethandler = GetComponentInChildren<BossTargetHandler>();
		bossskillhandler = GetComponentInChildren<BossSkillHandler>();
		playerType = PlayerType.Boss;
		playerCamp = PlayerCamp.Enemy;
	}

	/// <summary>
	/// Fills the boss's figures (name and owner id) and puts it to sleep until it is hit.
	/// </summary>
	void Start () {
		playerFightStatus.Inz();
		bossstatuscontroller.InitialStatus();
	}

	public void TransmitBossAwake () {
		networkboss.TransmitBossAwake();
	}

	public void TransmitPlaySpecialAnim (string name) {
		networkboss.TransmitPlaySpecialAnim(name);
	}

	public void TransmitBossKilled (int killerId) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			networkboss.TransmitBossKilled(killerId);
		} else {
			BossKilledLocally(killerId);
		}
	}

	/// <summary>
	/// Runs once: credits the fighter whose owner id is killerId with the kill, checks whether the
	/// battle is over and plays the death.
	/// </summary>
	public void BossKilledLocally (int killerId) {
		if (characterstatus == FightingCharacterStatus.DEAD) {
			return;
		}
		characterstatus = FightingCharacterStatus.DEAD;
		b_IamReallyDead = true;
		bossstatuscontroller.bossstatus = BossStatus.DEAD;
		foreach (MulitplePlayerFightingStatus pfs in gameplaymanager.allPlayerList) {
			if (pfs && (int)pfs.playerstatus.Obm_ownerId == killerId) {
				pfs.playerstatus.Obm_Kills++;
				gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(pfs.playerstatus.m_PlayerName, "Boss");
				break;
			}
		}
		gameplaymanager.RefreshAllPlayerStatus();
		gameplaymanager.CheckBattleComplete(false);

		characterdamagecontroller.Dead();
		bosseffecthandler.SpawnOnBossDead();
	}
}
