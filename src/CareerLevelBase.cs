/// <summary>
/// One career level: its map (scene name, also the key of its shown name) and the fragments of
/// LevelHeroID (a hero or weapon) it gives.
/// </summary>
[System.Serializable]
public class CareerLevelBase
{
	public string levelName;
	public int LevelHeroID;
	public int fragmentNum;
}
