using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the story guide of a career level: each step's words in the guide panel, which closes
/// again after the step's showTime.
/// </summary>
public class PlayerGuideBattleManager : MonoBehaviour {
	public GameObject panel_Guide;
	public Text txt_Guide;

	float timer_hide;

	public void Show (battleGuideStep step) {
		if (string.IsNullOrEmpty (step.content)) {
			return;
		}
		txt_Guide.text = step.content;
		panel_Guide.SetActive (true);
		timer_hide = Time.time + step.showTime;
	}

	void Update () {
		// A timer of 0 means no step is showing.
		if (timer_hide != 0 && Time.time >= timer_hide) {
			timer_hide = 0;
			panel_Guide.SetActive (false);
		}
	}
}
