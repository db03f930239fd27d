// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredCheatingDetector.
// While started, the first failed check of an Obscured value calls the callback once, then the
// detector stops, as the kit's detectors do after a detection.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public class ObscuredCheatingDetector
	{
		private static Action onDetection;

		public static void StartDetection(Action callback)
		{
			onDetection = callback;
		}

		internal static void OnCheatingDetected()
		{
			Action callback = onDetection;
			onDetection = null;
			if (callback != null)
				callback();
		}
	}
}
