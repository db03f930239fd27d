/// <summary>
/// The weapon sets robots take.
/// </summary>
[System.Serializable]
public class AIWeaponManagerBase
{
	public AIWeaponBase[] AIWeapons;
}
