/*
 * Each frame, measures how far the player character is from this prop and fires OnPlayerApproach
 * or OnPlayerLeave once each time that distance crosses playerApproachDistance. Checking stops
 * once the multiplayer match status is Finished. The distance is taken from mainplayerroot and
 * from m_baseRootManager, whichever are non-null, and both checks share one pair of near/away
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractableProp : MonoBehaviour {
    public bool b_interactable = true;
    public int m_index;

    public float playerApproachDistance = 5; // Distance within which player gets close enough to interact with 
	public int m_maxContent = 6;
    /// <summary>
    /// b_playernearby and b_playerleave are always set as opposites, so each hook runs only on the
    /// frame the state flips, not every frame.
    /// </summary>
    private bool b_playernearby = false;
    private bool b_playerleave = true;

    // Prop might drop hero skills 
    public List<TakingHeroSkillAttribute> m_drops;

    public Escape_ZoneController m_maincontroller;

    void Update()
    {
        // After the match finishes the flags stay frozen, so no further hooks fire.
        if(PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            return;
        }

        if (GamePlaySingleton.mainplayerroot != null)
        {
            float distance = Vector3.Distance(GamePlaySingleton.mainplayerroot.m_Character.position, transform.position);
            // The test is inclusive: with a distance of 5, a player at exactly 5.0 counts as near.
            if (distance <= playerApproachDistance)
            {
                // Player gets close 
                if (!b_playernearby)
                {
                    // Player approach 
                    OnPlayerApproach();
                    b_playernearby = true;
                    b_playerleave = false;
                }
            }
            else
            {
                if (!b_playerleave)
                {
                    b_playernearby = false;
                    b_playerleave = true;
                    // The flags are updated before OnPlayerLeave runs, whereas OnPlayerApproach
                    // runs before its flags change.
                    OnPlayerLeave();
                }
            }
        }

        // Uses the same flags as the block above, so a state flip seen here also ends an approach
        // or leave seen there.
        if (GamePlaySingleton.m_baseRootManager != null)
        {
            float distance = Vector3.Distance(GamePlaySingleton.m_baseRootManager.m_CharacterMain.position, transform.position);
            if (distance <= playerApproachDistance)
            {
                // Player gets close 
                if (!b_playernearby)
                {
                    // Player approach 
                    OnPlayerApproach();
                    b_playernearby = true;
                    b_playerleave = false;
                }
            }
            else
            {
                if (!b_playerleave)
                {
                    b_playernearby = false;
                    b_playerleave = true;
                    OnPlayerLeave();
                }
            }
        }
    }

    /// <summary>
    /// Both hooks are empty and virtual, so subclasses override them to react.
    /// </summary>
    virtual public void OnPlayerApproach()
    {

    }

    virtual public void OnPlayerLeave()
    {

    }
}
