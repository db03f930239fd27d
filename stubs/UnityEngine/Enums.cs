// Stand-in for the Unity engine: the plain enums and constants the scripts use.
namespace UnityEngine
{
	/// <summary>
	/// Holds only some of Unity's key codes; their numbers match Unity's.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
		A = 97, D = 100, F = 102, H = 104, I = 105, J = 106, K = 107, L = 108, R = 114, S = 115, T = 116, W = 119
	}

	public enum Space { World = 0, Self = 1 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
