using UnityEngine;

/// <summary>
/// The battle camera rig: follows the local player, passes shakes to the game camera, starts the
/// count-down once the players are settled and plays the finish cinematic. Cam_Bar puts the HUD
/// bars over the fighters.
/// </summary>
public class CameraHandler_Main : MonoBehaviour {

	public CameraHandler_Game cam_Game;
	public CameraHandler_Cinematic cam_Cinematic;
	public CameraHandler_Bar Cam_Bar;

	[SerializeField][Header("----------------跟随速度")]
	public float followSpeed = 5f;

	Transform followTarget;

	/// <summary>
	/// Called when every player is settled, with the settle time (network time online); the
	/// count-down of the match starts from it.
	/// </summary>
	public void Inz (float timer) {
		((GamePlayManager)FindObjectOfType (typeof(GamePlayManager))).CheckCountdown (timer);
	}

	/// <summary>
	/// Follows the local player's character; reset puts the rig on it at once instead of gliding.
	/// </summary>
	public void FindAndFollowMainPlayer (bool reset) {
		if (GamePlaySingleton.m_baseRootManager) {
			followTarget = GamePlaySingleton.m_baseRootManager.m_CharacterMain;
		} else if (GamePlaySingleton.mainplayerroot) {
			followTarget = GamePlaySingleton.mainplayerroot.m_Character;
		}
		if (reset && followTarget) {
			transform.position = followTarget.position;
		}
	}

	public void PlayShakeCam (string animname, float time) {
		cam_Game.PlayShakeAnim_Override (animname, time);
	}

	/// <summary>
	/// The cinematic camera takes over and runs its first path in the time left before the summary
	/// shows. A level without a cinematic camera keeps the game camera, which backs away.
	/// </summary>
	public void PlayCinematicWhileFinishGame (float delay) {
		// The summary shows once the finish cinematic has run its time.
		Invoke ("ShowSummary", delay);
		if (!cam_Cinematic) {
			return;
		}
		cam_Cinematic.gameObject.SetActive (true);
		cam_Cinematic.PlayPathAnim (0);
		if (cam_Cinematic.movealong.path) {
			cam_Cinematic.movealong.speed = cam_Cinematic.movealong.path.length / delay;
		}
		cam_Game.gameObject.SetActive (false);
	}

	void ShowSummary () {
		((UI_PUNMain)FindObjectOfType (typeof(UI_PUNMain))).ShowSummary ();
	}

	void LateUpdate () {
		if (!followTarget) {
			FindAndFollowMainPlayer (true);
			return;
		}
		transform.position = Vector3.Lerp (transform.position, followTarget.position, followSpeed * Time.deltaTime);
	}
}
