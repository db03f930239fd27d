using UnityEngine;

/// <summary>
/// One kind of egg: its id (100, 200, ...), name and icon, and its chests, one per cup range.
/// </summary>
[System.Serializable]
public class ChestSpawnerBase
{
	public int ID;
	public string Name;
	public Sprite Icon;
	public Chest[] chests;
}
