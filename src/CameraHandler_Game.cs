/*
 * Keeps the camera glued to an animated shake target whose facing copies the player's or base's
 * facing. It also feeds the target animator a shaking flag that clears once the timed shake
 * expires.
 */
using UnityEngine;

public class CameraHandler_Game : MonoBehaviour
{

	public Transform tmpShakeTargetFacing;
	public Animator tmpShakeTarget;
	[HideInInspector]
	public Camera cam;

	[HideInInspector]
	public bool b_stopMoveBackward = true;
	bool b_inShaking;

	float timer;
	float timer_firing;

	#region Init

	void Awake ()
	{
		cam = GetComponent<Camera> ();
		b_inShaking = false;
	}

	#endregion

	/// <summary>
	/// Ignored while a shake is running, so rapid firing cannot restart the animation.
	/// </summary>
	public void PlayShakeAnim_Firing (string name, float time)
	{
		if (b_inShaking) {
			return;
		}
		tmpShakeTarget.PlayInFixedTime (name);
		timer_firing = Time.time + time;
		b_inShaking = true;
	}

	/// <summary>
	/// Unlike the firing variant, this always restarts the shake and its timer.
	/// </summary>
	public void PlayShakeAnim_Override (string name, float time)
	{
		tmpShakeTarget.PlayInFixedTime (name);
		timer_firing = Time.time + time;
		b_inShaking = true;
	}

	void Update ()
	{
		// At match end, this stops the animator and pulls the camera back at 10 units per second,
		// skipping all following steps.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished && b_stopMoveBackward) {
			tmpShakeTarget.enabled = false;
			transform.Translate (Vector3.back * Time.deltaTime * 10);
			b_inShaking = false;
			timer = 0f;
			return;
		}
		//sync.
		if (GamePlaySingleton.mainplayerroot) {
			tmpShakeTargetFacing.rotation = GamePlaySingleton.mainplayerroot.m_FacingMain.transform.rotation;
		}

		// Runs after the player sync, so the base root's facing wins when both exist.
		if (GamePlaySingleton.m_baseRootManager) {
			tmpShakeTargetFacing.rotation = GamePlaySingleton.m_baseRootManager.m_FacingMain.transform.rotation;
		}

		// A zero timer means no shake has been started yet.
		if (Time.time > timer_firing && timer_firing != 0) {
			b_inShaking = false;
		}
		transform.position = tmpShakeTarget.transform.position;
		tmpShakeTarget.SetBool ("b_inShaking", b_inShaking);
	}

}
