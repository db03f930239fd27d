/*
 * Lights a bonfire's friend or enemy effect once the escort distance has moved far enough from its
 * starting value. m_index picks the direction and threshold: 21 to 23 react when the current
 * distance is below the initial one, and 11 to 13 when it is above. The last digit selects
 * Obdis_Star_1, _2 or _3. The local player's team index decides which effect shows. This class
 * only turns effects on after Start, so a lit bonfire stays lit.
 */
using UnityEngine;

public class Tug_BonFireHandler : MonoBehaviour
{
	public int m_index;
	public GameObject vfx_Friend;
	public GameObject vfx_Enemy;

    private GameMaster_EscortLevel gamemaster;

	void Start ()
	{
		// Update dereferences gamemaster every frame, so the scene needs an active
		// GameMaster_EscortLevel.
		gamemaster = (GameMaster_EscortLevel)FindObjectOfType (typeof(GameMaster_EscortLevel));
		vfx_Friend.SetActive(false);
		vfx_Enemy.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// For example, with an initial distance of 100, a current distance of 70 and Obdis_Star_2
		// of 25, the gap is 30, so a bonfire with index 22 lights.
		if (gamemaster.ObcrrtDistance < gamemaster.ObinitialDistance)
		{
			if(m_index == 23)
			{
				if((gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance) >= gamemaster.Obdis_Star_3)
				{					
    				// An even team index shows the friend effect, and an odd one shows the enemy
    				// effect.
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
			else if(m_index == 22)
			{
				if((gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance) >= gamemaster.Obdis_Star_2)	
				{					
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
			else if(m_index == 21)
			{
				if((gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance) >= gamemaster.Obdis_Star_1)	
				{					
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
		}
		else if(gamemaster.ObcrrtDistance > gamemaster.ObinitialDistance)
		{
			// This mirrors the branch above for movement in the other direction, with gaps
			// measured as current minus initial.
			if(m_index == 13)
			{
				if(gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_3)
				{					
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
			else if(m_index == 12)
			{
				if(gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_2)	
				{					
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
			else if(m_index == 11)
			{
				if(gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_1)	
				{					
    				if (PUNSingleton.OblocalPlayerTeamIndex % 2 == 0)
					{
                        ShowVFX(true);
					}
					else
					{
                        ShowVFX(false);
                    }
				}
			}
		}
	}

    /// <summary>
    /// Exactly one of the two effects is active after each call.
    /// </summary>
    public void ShowVFX(bool b_friend)
    {
        vfx_Friend.SetActive(b_friend);
        vfx_Enemy.SetActive(!b_friend);
    }
}
