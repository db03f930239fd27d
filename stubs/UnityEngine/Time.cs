// Stand-in for the Unity engine: Time, advanced by EngineHost's frame loop.
namespace UnityEngine
{
	public static class Time
	{
		internal static System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
		internal static double s_SteppedSeconds;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// This starts at 0 here, and ResetClock sets it back to 0, unlike Unity's default of 0.02
		/// seconds.
		/// </summary>
		public static float fixedDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)(s_Clock.Elapsed.TotalSeconds + s_SteppedSeconds); } }

		internal static void ResetClock()
		{
			time = 0f; deltaTime = 0f; fixedDeltaTime = 0f; frameCount = 0;
			s_SteppedSeconds = 0;
			s_Clock.Restart();
		}
	}
}
