using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's patrol routes: each direct child is one row, and the NPCPatrolPoint objects under
/// it are its nodes in child order. Awake builds m_PatrolPointList and numbers the nodes
/// row * 1000 + place.
/// </summary>
public class NPCPatrolPointMain : MonoBehaviour {
	public List<NPCPatrolPoint[]> m_PatrolPointList;

	void Awake () {
		m_PatrolPointList = new List<NPCPatrolPoint[]>();
		foreach (Transform row in transform) {
			NPCPatrolPoint[] points = row.GetComponentsInChildren<NPCPatrolPoint>();
			for (int i = 0; i < points.Length; i++) {
				points[i].index = m_PatrolPointList.Count * 1000 + i;
			}
			m_PatrolPointList.Add(points);
		}
	}
}
