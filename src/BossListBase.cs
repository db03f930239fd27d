/// <summary>
/// One boss: its id (the hero id it plays under) and its art.
/// </summary>
[System.Serializable]
public class BossListBase
{
	public int _bossIndex;
	public Base _bossBase;
}
