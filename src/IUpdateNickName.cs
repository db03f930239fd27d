/// <summary>
/// Success and failure callbacks for a nickname update; neither returns anything.
/// </summary>
public interface IUpdateNickName{
	void OnUpdateNickNameSuccess();
	void OnUpdateNickNameFailed();
}
