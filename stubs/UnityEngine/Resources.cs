// Stand-in for the Unity engine: Resources.Load answers the prefabs the start registered with EngineHost.RegisterPrefab.
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return EngineHost.GetPrefab(path); }
	}
}
