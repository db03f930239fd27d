/*
 * Fades the BackgroundMusic object's music out on wake and back in on destroy; both steps are
 * skipped if it isn't found.
 */
using UnityEngine;

public class MuteBackgroundMusic : MonoBehaviour
{
	private BackgroundMusic m_bgMusic;

	private void Awake()
	{
		GameObject bgMusicObject = GameObject.Find("BackgroundMusic");
		if (bgMusicObject != null)
		{
			m_bgMusic = bgMusicObject.GetComponent<BackgroundMusic>();
			if (m_bgMusic != null)
			{
				m_bgMusic.FadeOut();
			}
		}
	}

	private void OnDestroy()
	{
		if (m_bgMusic != null)
		{
			m_bgMusic.FadeIn();
		}
	}
}
