using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the story guide of a career level: each step's words in the guide panel, which closes
/// again after the step's showTime. When the closing step of the tutorial level has been shown,
/// the level is over: a new player's guide moves on to the menu's first step (saved with the base
/// info, as GamePlayManager saves the AI cup's step) and the match ends with its summary.
/// </summary>
public class PlayerGuideBattleManager : MonoBehaviour {
	public GameObject panel_Guide;
	public Text txt_Guide;

	float timer_hide;
	battleGuideStep crrtStep;

	public void Show (battleGuideStep step) {
		if (string.IsNullOrEmpty (step.content)) {
			return;
		}
		crrtStep = step;
		txt_Guide.text = step.content;
		panel_Guide.SetActive (true);
		timer_hide = Time.time + step.showTime;
	}

	void Update () {
		// A timer of 0 means no step is showing.
		if (timer_hide != 0 && Time.time >= timer_hide) {
			timer_hide = 0;
			panel_Guide.SetActive (false);
			if (crrtStep.b_finishLevel) {
				FinishLevel ();
			}
		}
	}

	void FinishLevel () {
		if (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide0_NULL) {
			PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide1_Freshman;

			if (ServerSingleton.b_useRabbitMQ) {
				CC_GameManager gamemanager = (CC_GameManager)FindObjectOfType (typeof(CC_GameManager));
				gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData (null, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false);
			}
		}
		((GamePlayManager)FindObjectOfType (typeof(GamePlayManager))).GameReallyComplete ();
	}
}
