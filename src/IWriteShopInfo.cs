/// <summary>
/// Shop write callbacks: void on success, a bool returned on failure.
/// </summary>
public interface IWriteShopInfo{
	void OnWriteShopInfo_Success();
	bool OnWriteShopInfo_Failed();
}
