using UnityEngine;

/// <summary>
/// The start: registers one setup per scene and the prefabs with the engine stand-in, loads scene 0 and runs the frame loop.
/// Type commands on standard input (list, click PATH, call TYPE.METHOD ARGS, set PATH VALUE, key NAME, wait SECONDS, quit).
/// </summary>
public static class GameStart
{
	public static void Main(string[] args)
	{
		RegisterScenes();
		EngineHost.Run(System.Console.In, System.Console.Out);
	}

	public static void RegisterScenes()
	{
		EngineHost.RegisterScene(0, "Login", SceneSetup_Boot.Setup);
		EngineHost.RegisterScene(1, "ArmyChickenUI_Level_02", SceneSetup_MainMenu.Setup);
		EngineHost.RegisterScene(2, SceneSetup_Tutorial.Name, SceneSetup_Tutorial.Setup);
		EngineHost.RegisterScene(3, "Loading_Back", SceneSetup_LoadingBack.Setup);
		SceneSetup_Battle.Register(4);
		Prefabs.Register();
	}
}
