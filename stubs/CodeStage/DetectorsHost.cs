// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): the kit keeps its running
// detectors as components of one object that survives scene loads.
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
	internal static class DetectorsHost
	{
		public static T Add<T>() where T : Component
		{
			GameObject go = GameObject.Find("Anti-Cheat Toolkit Detectors");
			if (!go)
			{
				go = new GameObject("Anti-Cheat Toolkit Detectors");
				Object.DontDestroyOnLoad(go);
			}
			T detector = go.GetComponent<T>();
			return detector ? detector : go.AddComponent<T>();
		}
	}
}
