using UnityEngine;

/// <summary>
/// One cup tier: its name and icon, the cup range it covers, the stars to rise from it, the heroes
/// and weapons it opens, and its rewards. Tiers that share a sharedCupTier show as one grade.
/// </summary>
[System.Serializable]
public class CupListBase
{
	public string CupTieName;
	public Sprite CupIcon;
	public LevelRange CupRange;
	public EloBase ELO;
	/// <summary>
	/// Brave score that makes a star.
	/// </summary>
	public int MaxBraveScore;
	public int Upgrade_StarNum;
	public int sharedCupTier;
	public string sharedCupTierName;
	public int[] UnlockHeroID;
	public int[] UnlockWeaponID;
	public int CupMatchReward_Diamond;
	public EggRewardBase[] differentEggRewardThisCupTier;
}
