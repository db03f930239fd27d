// Stands in for the GameCenter service (cannot be had): sign-in is refused, so its achievement
// board never opens.
using UnityEngine;

/// <summary>
/// The GameCenter achievements.
/// </summary>
public class GameCenterManager : MonoBehaviour {

	public void OpenAchievement () {
		Debug.Log ("GameCenter: sign-in refused");
	}
}
