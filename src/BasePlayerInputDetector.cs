using UnityEngine;

/// <summary>
/// The player-input detector of a BaseRootManager fighter; BaseMainController removes it from
/// robots. fireTargetMovingSpeed is the turn rate of the facing (the sensitivity slider sets 5 to
/// 15). No ground touched to move is kept here, so ResetLastGroundPanel has nothing to forget.
/// </summary>
public class BasePlayerInputDetector : BaseDetector {
	public float fireTargetMovingSpeed = 10f;

	public void ResetLastGroundPanel () {
	}
}
