using UnityEngine;

/// <summary>
/// The kit's level popup: shows as many stars lit as the level earned.
/// </summary>
public class PlayPopup : Popup
{
	public GameObject[] stars;

	public void SetAchievedStars(int starsObtained)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < starsObtained);
		}
	}
}
