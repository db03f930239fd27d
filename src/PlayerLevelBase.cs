using UnityEngine;

/// <summary>
/// One player level: the exp it takes, its name and icon.
/// </summary>
[System.Serializable]
public class PlayerLevelBase
{
	public int minExp;
	public string levelName;
	public Sprite levelIcon;
}
