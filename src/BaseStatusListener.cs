using UnityEngine;

/// <summary>
/// Hears the kill events of a BaseRootManager fighter, the sibling of
/// ROOTPlayerManager.SynKillsNPC.
/// </summary>
public class BaseStatusListener : BaseController {

	/// <summary>
	/// kills is the fighter's kill total including this NPC.
	/// </summary>
	public void Get_Kill_a_Npc (int kills) {
		baseRootManager.gameplaymanager.RefreshAllPlayerStatus ();
		baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckShowKillsPopup (kills);
		baseRootManager.effectController.LaughAfterKillSomeone ();
	}
}
