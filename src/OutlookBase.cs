using UnityEngine;

/// <summary>
/// One skin of a hero. Its ID is the hero id times 100 plus its number (100101 is hero 1001's first).
/// </summary>
[System.Serializable]
public class OutlookBase
{
	public int ID;
	public string FormalName;
	public OutlookRarity outlookRarity;
	public Sprite Avatar;
	/// <summary>
	/// Battles needed to raise the skin from level n, at entry n; 0 for none.
	/// </summary>
	public int[] upgradableRequestBattleNum;
}
