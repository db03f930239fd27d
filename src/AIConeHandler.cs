using UnityEngine;

/// <summary>
/// An NPC's view cone. NPCTargetHandler removes it from NPCs that cannot see.
/// </summary>
public class AIConeHandler : MonoBehaviour {
}
