using UnityEngine;

/// <summary>
/// The player-input detector of a BaseRootManager fighter; BaseMainController removes it from
/// robots. fireTargetMovingSpeed is the turn rate of the facing (the sensitivity slider sets 5 to
/// 15), and lastGroundPanel the ground last touched to move, forgotten while the joystick moves.
/// </summary>
public class BasePlayerInputDetector : BaseDetector {
	public float fireTargetMovingSpeed = 10f;
	[System.NonSerialized] public Transform lastGroundPanel;

	public void ResetLastGroundPanel () {
		lastGroundPanel = null;
	}
}
