using UnityEngine;

/// <summary>
/// The camera that draws the HUD bars: each fighter gets a bar from hudPrefab under this object,
/// following the fighter's HUDFollowObject.
/// </summary>
public class CameraHandler_Bar : MonoBehaviour {

	public HUD_CharacterHandler hudPrefab;

	public void Initial (BaseRootManager baserootmanager) {
		// A fighter whose effect controller already holds a bar keeps it.
		if (!baserootmanager.effectController.HUD_CharacterHandler) {
			baserootmanager.effectController.HUD_CharacterHandler = Instantiate (hudPrefab, transform);
		}
		baserootmanager.effectController.HUD_CharacterHandler.Initial (baserootmanager);
	}
}
