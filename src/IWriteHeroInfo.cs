/// <summary>
/// Hero write callbacks; UIPanel_ChestDrop registers on iWriteHeroInfo and resends on failure.
/// </summary>
public interface IWriteHeroInfo{
	void OnWriteHeroInfo_Success();
	bool OnWriteHeroInfo_Failed();
}
