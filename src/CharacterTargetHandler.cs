using UnityEngine;

/// <summary>
/// A player-run Actor character's aiming: how fast the facing turns towards the firing target.
/// The battle screen's sensitivity slider sets fireTargetMovingSpeed to 5 to 15.
/// </summary>
public class CharacterTargetHandler : MonoBehaviour {
	public float fireTargetMovingSpeed = 10f;
}
