using UnityEngine;

/// <summary>
/// The status controller of a player-run Actor character; ROOTPlayerManager keeps it for players
/// and removes it from NPCs, which use NPCStatusController.
/// </summary>
public class CharacterStatusController : BaseStateController {
}
