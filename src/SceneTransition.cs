/*
 * Loads the named scene through Transition with the set duration and colour.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour {

	public string scene = "<Insert scene name>";
	public float duration = 1.0f;
	public Color color = Color.black;

	public void PerformTransition()
	{
		Transition.LoadLevel(scene, duration, color);
	}
}
