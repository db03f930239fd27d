/*
 * Tracks which team has taken this prop and swaps between its normal and transparent models.
 * TurnToTransparent only forwards the request to TransmitCaoTooken with this prop's index, while
 * Turn applies the result locally.
 */
using UnityEngine;

public class SceneProp_CaoControl : Photon.PunBehaviour {

    [Header("属于某个队伍")]
    [SerializeField]
    public int m_TeamId;
    public int index;
    public int tookenTeamId = -1;

    public GameObject g_Transparent;
    public GameObject m_gameobject;

	// Use this for initialization
	void Start () {
        m_gameobject.SetActive(true);
        g_Transparent.SetActive(false);
    }


    public void TurnToTransparent(bool turn, int crrtTeamId, GamePlayManager gameplaymanager)
    {
        gameplaymanager.TransmitCaoTooken(turn, index, crrtTeamId);
    }

    public void Turn(bool turn, int crrtTeamId)
    {
        tookenTeamId = crrtTeamId;
        int team0Id = 0;
        if (GamePlaySingleton.mainplayerroot == null)
        {
            // team0Id flips the parity of the local player's position: m_posid 0 gives 1, and
            // m_posid 3 gives 0.
            team0Id = (GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.m_posid + 1) % 2;
        }
        else
        {
            team0Id = (GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.m_posid + 1) % 2;
        }

        // Id 2 or team0Id shows the transparent model; any other id, including the initial -1,
        // restores the normal one.
        if (tookenTeamId == 2 || tookenTeamId == team0Id)
        {
            m_gameobject.SetActive(false);

            if (g_Transparent)
            {
                g_Transparent.SetActive(true);
            }
        }
        else
        {
            m_gameobject.SetActive(true);

            if (g_Transparent)
            {
                g_Transparent.SetActive(false);
            }
        }

    }

}
