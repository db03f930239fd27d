/// <summary>
/// The maps (scene names) of one mode, the player level that opens it, and its coin rewards.
/// </summary>
[System.Serializable]
public class BattleMapBase
{
	public string[] levelName;
	public int unlockPlayerLevel;
	public int[] getCoins;
}
