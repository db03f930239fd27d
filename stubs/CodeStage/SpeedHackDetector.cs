// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): SpeedHackDetector. Each
// second of real time (Time.realtimeSinceStartup, where the frames a test steps count as passed) it
// compares how far game time (Time.time) went; game time running more than
// half again as fast as real time in three checks running calls the callback once, then the
// detector stops.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
	public class SpeedHackDetector : MonoBehaviour
	{
		private const double Interval = 1.0;
		private const double MaxRatio = 1.5;
		private const int MaxStrikes = 3;

		private static SpeedHackDetector instance;

		private Action onDetection;
		private float realTimeAtCheck;
		private float gameTimeAtCheck;
		private int strikes;

		public static void StartDetection(Action callback)
		{
			if (!instance)
				instance = DetectorsHost.Add<SpeedHackDetector>();
			instance.onDetection = callback;
			instance.strikes = 0;
			instance.gameTimeAtCheck = Time.time;
			instance.realTimeAtCheck = Time.realtimeSinceStartup;
		}

		void Update()
		{
			if (onDetection == null)
				return;
			double real = Time.realtimeSinceStartup - realTimeAtCheck;
			if (real < Interval)
				return;
			double game = Time.time - gameTimeAtCheck;
			strikes = game > real * MaxRatio ? strikes + 1 : 0;
			gameTimeAtCheck = Time.time;
			realTimeAtCheck = Time.realtimeSinceStartup;
			if (strikes >= MaxStrikes)
			{
				Action callback = onDetection;
				onDetection = null;
				callback();
			}
		}
	}
}
