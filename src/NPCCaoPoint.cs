using UnityEngine;

/// <summary>
/// A grass patch an NPC can hide in; sendaryTmpPoint are the spots near it that a hiding NPC
/// steps out to.
/// </summary>
public class NPCCaoPoint : MonoBehaviour {
	public Transform[] sendaryTmpPoint;
}
