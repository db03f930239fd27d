using UnityEngine;

/// <summary>
/// One patrol node. index packs the row and the place in the row: row * 1000 + place, so
/// index / 1000 picks the row of m_PatrolPointList and index % 1000 the node in it.
/// </summary>
public class NPCPatrolPoint : MonoBehaviour {
	public int index;
}
