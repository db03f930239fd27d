// Stand-in for the Unity engine: Debug, writing each line to EngineHost's output and LogMessage event.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.WriteLog(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { EngineHost.WriteLog("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { EngineHost.WriteLog("Error: " + (message == null ? "Null" : message.ToString())); }
		public static void LogException(System.Exception exception) { EngineHost.WriteLog("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
