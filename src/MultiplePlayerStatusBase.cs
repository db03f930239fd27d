using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One fighter's figures in a match (MulitplePlayerFightingStatus.playerstatus): who it is, its
/// team tag and seat, and its kills, deaths and HP. The summary copies these into BattleResult.
/// </summary>
[System.Serializable]
public class MultiplePlayerStatusBase
{
	public ObscuredInt Obm_ownerId;
	public string m_PlayerName;
	public long m_PlayerUid;
	public string m_rootTag;
	public int m_posid;
	public bool m_IamAI;
	public bool Obm_isMine;

	public ObscuredInt Obm_heroId;
	public ObscuredInt Obm_heroOutlookID;
	public ObscuredInt Obm_heroLevel;
	public ObscuredInt Obm_BossTier;
	public TakingWeaponAttribute[] m_takingWeapons;

	public ObscuredFloat Obm_InitialHP;
	public ObscuredFloat Obm_CrrtHP;
	public ObscuredFloat Obm_maxDistance;

	public ObscuredInt Obm_Kills;
	public ObscuredInt Obm_Deaths;
	public ObscuredInt Obm_SelfKill;
	public ObscuredInt Obm_helps;
	public ObscuredInt Obm_ContinueKills;
	public ObscuredInt Obm_maxContinueKill;
	public ObscuredInt Obm_KillsHP;
	public string m_LastKilledBy;

	/// <summary>
	/// Kda is the plain copy the joint ranking sorts on.
	/// </summary>
	public ObscuredFloat Obm_Kda;
	public float Kda;
	public ObscuredInt Obm_Rank;
	public bool Obm_isMVP;
	public bool Obm_isHelp;
}
