/*
 * Starts the wall-hack detector; on detection it shows the cheat tips popup and sets the global
 * cheating flag.
 */
using UnityEngine;

public class Manager_WallHackDetector : MonoBehaviour {

	public GameObject tips_DoNotCheat;

	void Start() {
		
		CodeStage.AntiCheat.Detectors.WallHackDetector.StartDetection (OnWallHackDetected);
	}

	void OnWallHackDetected() {

		UIMethods.OpenPopUp(tips_DoNotCheat, null, false).GetComponent<UITips_DoNotCheat>().CheatDetect("w");

		SystemSingleton.b_Cheating = true;
	}
}
