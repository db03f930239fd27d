/// <summary>
/// Who a robot is: skill level, name, hero, level, skin, weapons and seat.
/// </summary>
[System.Serializable]
public class AIStatusBase
{
	public int iqIndex;
	public string playerName;
	public int heroid;
	public int herolevel;
	public int herooutlookid;
	public TakingWeaponAttribute[] weaponlist;
	public int posid;
}
