/*
 * Copies the patrol points from each list held by the root's game play manager into one flat list
 * at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterTargetHandler : MonoBehaviour {

    public List<NPCPatrolPoint> patrolPointList;
    ROOTPlayerManager rootplayermanager;

    void Start () {

        rootplayermanager = transform.root.GetComponent<ROOTPlayerManager>();
        for (int i = 0; i < rootplayermanager.gameplaymanager.npcPatrolPointMain.m_PatrolPointList.Count; i++) { 
        // patrolPointList must already exist, for example from the inspector, since AddRange is
        // called on it.
        patrolPointList.AddRange(rootplayermanager.gameplaymanager.npcPatrolPointMain.m_PatrolPointList[i]);
        }
    }

    void GoToNextPatrolPoint() {

    }

}
