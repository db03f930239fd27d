/// <summary>
/// The name is sent to the server and compared with event platforms; none is 0, the value before
/// PlayerSingleton.GetPlatform runs.
/// </summary>
public enum PlayerPlatform
{
	none,
	ios,
	android,
	unityeditor
}
