using UnityEngine;

/// <summary>
/// The end-of-game cinematic of the main player's hero (Actor.heroCinematicPrefab): Initial
/// shows the hero's default look among its "MESH_Player_" skins.
/// </summary>
public class HeroCinematicHandler : MonoBehaviour {

	public void Initial (int heroid) {
		if (Outlook_Manager.instance != null) {
			Outlook_Manager.instance.Change(heroid, heroid * 100 + 1, transform, "MESH_Player_");
		}
	}
}
