using UnityEngine;

/// <summary>
/// The menu's background music (the object named "BackgroundMusic"): FadeOut brings its AudioSource
/// volume down to 0 over fadeTime seconds, FadeIn back up to the volume it started with.
/// </summary>
public class BackgroundMusic : MonoBehaviour {
	public float fadeTime = 1f;

	AudioSource m_audio;
	float m_volume;
	float m_target;

	void Awake () {
		m_audio = GetComponent<AudioSource>();
		m_volume = m_audio.volume;
		m_target = m_volume;
	}

	public void FadeOut () {
		m_target = 0f;
	}

	public void FadeIn () {
		m_target = m_volume;
	}

	void Update () {
		float step = m_volume / fadeTime * Time.deltaTime;
		m_audio.volume = m_audio.volume < m_target ? Mathf.Min (m_audio.volume + step, m_target) : Mathf.Max (m_audio.volume - step, m_target);
	}
}
