/// <summary>
/// Activity event write callbacks; the failure handler returns a bool to its caller.
/// </summary>
public interface IWriteActivityEventInfo{
	void OnWriteActivityEventInfo_Success();
	bool OnWriteActivityEventInfo_Failed();
}
