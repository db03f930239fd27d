using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "Loading_Back", the scene a finished match passes through on its way back to the menu: a
/// canvas holding the SceneTransition into "ArmyChickenUI_Level_02" and the button that performs
/// it (nothing in the code starts the transition by itself).
/// </summary>
public static class SceneSetup_LoadingBack
{
	public static void Setup()
	{
		Prefabs.BeginScene();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		canvas.AddComponent<Canvas>();
		SceneTransition transition = Prefabs.Child<SceneTransition>(canvas);
		transition.scene = "ArmyChickenUI_Level_02";
		transition.gameObject.AddComponent<Button>().onClick.AddListener(transition.PerformTransition);
	}
}
