/*
 * Starts the Anti-Cheat Toolkit detectors selected by the inspector flags. Outside two named
 * scenes, any detection deletes the battle record, sets the global cheating flag, pauses audio,
 * shows a popup, reports the action through the game manager and quits after one second. The
 * object survives scene loads, so the detectors keep running.
 */
using UnityEngine;
using System.Collections;

public class Manager_AntiCheat : MonoBehaviour {

	public CC_GameManager gamemanager;
	public GameObject tips_DoNotCheat;
	public GameObject panel_Cheating;

	public bool b_enableCheaterDetector;
	public bool b_enableCheatingDetector;
	public bool b_enableSpeedHackDetected;
	public bool b_enableInjection;
	
	private string status;

	void Start() {
		DontDestroyOnLoad(this.gameObject);

		// These flags are overridden before any detector starts, so on iOS the inspector settings
		// for these two detectors have no effect.
		if(PlayerSingleton.player_Platform == PlayerPlatform.ios){
			b_enableCheatingDetector = false;
			b_enableInjection = false;
		}

		status = "cc    ";

		if(b_enableCheaterDetector)
			CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection (OnCheaterDetected);
		if(b_enableCheatingDetector)
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.onAlterationDetected = OnCheatingDetected;
		if(b_enableSpeedHackDetected)
			CodeStage.AntiCheat.Detectors.SpeedHackDetector.StartDetection (OnSpeedHackDetected);
		if(b_enableInjection)
			CodeStage.AntiCheat.Detectors.InjectionDetector.StartDetection (OnInjectionDetected);
	}
	
	void OnCheaterDetected() {

		status += "Cheat_CheaterDetector";
		CheatDetect(CheatAction.Cheater);
	}

	void OnCheatingDetected() {

		status += "Cheat_ObscuredCheatingDetector";
		CheatDetect(CheatAction.Cheating);
	}

	void OnSpeedHackDetected() {
		
		status += "Cheat_SpeedHackDetector";
		CheatDetect(CheatAction.SpeedHack);
	}

	void OnInjectionDetected() {
		
		status += "Cheat_InjectionDetector";
		CheatDetect(CheatAction.Injection);
	}

	public void CheatDetect(CheatAction action){

		// In the scenes BOSS_01 and BOSS_02, a detection does nothing.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BOSS_01" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BOSS_02"){
			
		} else {
			BattleRecordSingleton.DeleteBattleRecord();
			SystemSingleton.b_Cheating = true;
			AudioListener.pause = true;
			
			// Android with a tips object gets the tips popup with the action name; every other
			// case gets panel_Cheating.
			if(PlayerSingleton.player_Platform == PlayerPlatform.android && tips_DoNotCheat){
				UIMethods.OpenPopUp(tips_DoNotCheat, null, false).GetComponent<UITips_DoNotCheat>().CheatDetect(action.ToString());
			} else {
				UIMethods.OpenPopUp(panel_Cheating, null, true);
			}
			
			// The enum's integer value is what gets reported.
			gamemanager.rabbitmqclientmanager.WriteCheatInfo((int)action);
			StartCoroutine("forceQuit");
		}
	}
	
	IEnumerator forceQuit(){
		yield return new WaitForSeconds(1);
		Application.Quit();
	}

}
