/// <summary>
/// Skin write callbacks; UIPanel_ChestDrop clears its registration on success and resends on
/// failure.
/// </summary>
public interface IWriteSkinInfo{
	void OnWriteSkinInfo_Success();
	bool OnWriteSkinInfo_Failed();
}
