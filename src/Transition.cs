using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene change through a fade: LoadLevel makes a small runner object that survives the load, waits
/// out the fade, loads the scene and then removes itself. Nothing is drawn.
/// </summary>
public class Transition : MonoBehaviour
{
	public static void LoadLevel(string scene, float duration, Color color)
	{
		GameObject go = new GameObject("Transition");
		DontDestroyOnLoad(go);
		Transition transition = go.AddComponent<Transition>();
		transition.StartCoroutine(transition.Fade(scene, duration));
	}

	/// <summary>
	/// Half the duration fades to the colour, the scene loads, the other half fades back.
	/// </summary>
	IEnumerator Fade(string scene, float duration)
	{
		yield return new WaitForSeconds(duration * 0.5f);
		SceneManager.LoadScene(scene);
		yield return new WaitForSeconds(duration * 0.5f);
		Destroy(gameObject);
	}
}
