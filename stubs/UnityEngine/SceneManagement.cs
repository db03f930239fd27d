// Stand-in for the Unity engine: SceneManager and Scene; a load runs the setup that the start registered with EngineHost.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		int m_Index;
		string m_Name;

		internal Scene(int index, string name) { m_Index = index; m_Name = name; }

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_Name == null ? -1 : m_Index; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return EngineHost.s_ActiveScene; }
		public static void LoadScene(string sceneName) { EngineHost.RequestLoad(-1, sceneName); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.RequestLoad(-1, sceneName); }
	}
}
