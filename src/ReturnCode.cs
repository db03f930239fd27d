/// <summary>
/// RMQ return codes: 0 is success, as the handlers that compare returncode with 0 read it.
/// </summary>
public enum ReturnCode
{
	Success = 0,
	SuccessNeedSaving = 1
}
