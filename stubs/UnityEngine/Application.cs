// Stand-in for the Unity engine: Application, Screen, SystemInfo and QualitySettings for a headless player on this machine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// This stub always reports a local-network connection, whereas Unity reports the device's
		/// actual reachability.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void Quit() { EngineHost.s_Quit = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 in this stub, whereas Unity returns the real
		/// screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		internal static string s_Id;

		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id != null) return s_Id;
				string path = Path.Combine(EngineHost.DataPath, "device_id");
				if (File.Exists(path)) s_Id = File.ReadAllText(path).Trim();
				if (string.IsNullOrEmpty(s_Id))
				{
					s_Id = Guid.NewGuid().ToString("N");
					Directory.CreateDirectory(EngineHost.DataPath);
					File.WriteAllText(path, s_Id);
				}
				return s_Id;
			}
		}
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}
}
