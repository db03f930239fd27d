using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A weapon taken into a match: its id (0 for an empty slot) and level.
/// </summary>
[System.Serializable]
public class TakingWeaponAttribute
{
	public ObscuredInt ObIndex;
	public ObscuredInt ObLevel;
}
