/// <summary>
/// Weapon write callbacks; UIPanel_ChestDrop registers on iWriteWeaponInfo and resends on failure.
/// </summary>
public interface IWriteWeaponInfo{
	void OnWriteWeaponInfo_Success();
	bool OnWriteWeaponInfo_Failed();
}
