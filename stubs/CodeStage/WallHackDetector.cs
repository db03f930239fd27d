// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): WallHackDetector. The kit's
// detector probes a physics sandbox that a wall hack would alter; the engine stand-in has no such
// physics for a cheat to change, so the callback is never called.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public static class WallHackDetector
	{
		public static void StartDetection(Action callback)
		{
		}
	}
}
