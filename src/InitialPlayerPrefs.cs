/*
 * Sets music_on and sound_on to 1 on first run, keeping existing saved values.
 */
using UnityEngine;

public class InitialPlayerPrefs : MonoBehaviour {
	void Awake()
	{
		if (!PlayerPrefs.HasKey("music_on"))
		{
			PlayerPrefs.SetInt("music_on", 1);
		}
		if (!PlayerPrefs.HasKey("sound_on"))
		{
			PlayerPrefs.SetInt("sound_on", 1);
		}
	}
}
