/// <summary>
/// The robot players' settings: skill, heroes, weapons, names and matchmaking.
/// </summary>
[System.Serializable]
public class AIManagerBase
{
	public AIIQManagerBase IQManager;
	public AIHeroManagerBase HeroManager;
	public AIWeaponManagerBase WeaponManager;
	public string[] NameManager;
	public int maxPlayerInRoom;
	public int deltaBttlePowerForSearching;
	public int matchWaitMaxTime;
}
