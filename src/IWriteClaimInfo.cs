/// <summary>
/// Claim write callbacks: void on success, a bool returned on failure.
/// </summary>
public interface IWriteClaimInfo{
	void OnWriteClaimInfo_Success();
	bool OnWriteClaimInfo_Failed();
}
