/// <summary>
/// Arena write callbacks; unlike most write interfaces here, failure returns nothing.
/// </summary>
public interface IWriteUserArenaInfo{
	void OnWriteUserArenaInfo_Success();
	void OnWriteUserArenaInfo_Failed();
}
