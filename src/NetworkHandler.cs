/// <summary>
/// Network-side scene marker read by FallingHandler (111 marks the scene with a faster fall fade).
/// </summary>
public static class NetworkHandler
{
	public static int sceneIndex;
}
