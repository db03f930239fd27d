// Stand-in for the Unity engine: Resources.Load answers the prefabs the start registered with EngineHost.RegisterPrefab.
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return EngineHost.GetPrefab(path); }

		public static T Load<T>(string path) where T : Object
		{
			Object o = EngineHost.GetPrefab(path);
			if (o is T) return (T)o;
			GameObject go = o as GameObject;
			return go != null ? go.GetComponent<T>() : null;
		}
	}
}
