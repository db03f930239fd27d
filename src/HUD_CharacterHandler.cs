/*
 * Gives each character a floating HUD. Initial binds it to a BaseRootManager: it sizes the energy
 * bar to the character's initial HP, attaches the bar to the character's follow point, tags the
 * GameObject name with the player name, and hides the optional widgets. Update then keeps the
 * energy bar and the explore marker visible or hidden each frame to match the character.
 */
using UnityEngine;
using UnityEngine.UI;
using EnergyBarToolkit;

public class HUD_CharacterHandler : MonoBehaviour
{
    public EnergyBar energyBar;
    public EnergyBarToolkit.FilledRendererUGUI filledRendererUGUI;
    public EnergyBarFollowObject energyBarFollowObject;

    public Image HUD_AmmoReload;
    public Image HUD_AmmoStatus;
    public Sprite[] sprite_ContinueKills;
    public Image HUD_ContinueKill;
    public Text txt_PlayerName;
    public GameObject HUD_ExploreNPC;

    public BaseRootManager m_baserootmanager;
    public void Initial(BaseRootManager baserootmanager)
    {
        m_baserootmanager = baserootmanager;

        // The value is cast to float and then to int, which drops any fraction, so an initial HP
        // of 99.7 gives a bar maximum of 99.
        energyBar.SetValueMax((int)(float)baserootmanager.damageController.ObInitialHP);
        energyBarFollowObject.followObject = baserootmanager.effectController.HUDFollowObject;

        // The name is appended on every call, so calling Initial twice adds the player name twice.
        name = name + "_" + baserootmanager.playerFightStatus.playerstatus.m_PlayerName;

        if(HUD_ExploreNPC)
            HUD_ExploreNPC.SetActive(false);
        if (HUD_ContinueKill)
            HUD_ContinueKill.gameObject.SetActive(false);
        if (HUD_AmmoReload)
            HUD_AmmoReload.transform.parent.gameObject.SetActive(false);
        if (txt_PlayerName)
            txt_PlayerName.text = baserootmanager.playerFightStatus.playerstatus.m_PlayerName;
        // A boss never gets an energy bar, here or in Update.
        energyBar.gameObject.SetActive(baserootmanager.playerSpecies != Species.Boss);
    }

    void Update()
    {
        if (m_baserootmanager)
        {
            if (m_baserootmanager.playerSpecies == Species.Boss)
            {
                energyBar.gameObject.SetActive(false);
            }
            else if (m_baserootmanager.playerType == PlayerType.NPC) //需要放在member下
            {
                // SetActive is called only when the states differ, so the bar follows the
                // character's own active state without a call every frame.
                if (energyBar.gameObject.activeSelf != m_baserootmanager.gameObject.activeSelf)
                    energyBar.gameObject.SetActive(m_baserootmanager.gameObject.activeSelf);
                if (HUD_ExploreNPC)
                {
                    // Inside this branch the NPC test is always true, so the marker appears only
                    // for Member NPCs whose whatICan.b_IExplore is set.
                    if (HUD_ExploreNPC.activeSelf != (m_baserootmanager.playerSpecies == Species.Member && m_baserootmanager.playerType == PlayerType.NPC && m_baserootmanager.targetController.whatICan.b_IExplore))
                        HUD_ExploreNPC.SetActive(m_baserootmanager.playerSpecies == Species.Member && m_baserootmanager.playerType == PlayerType.NPC && m_baserootmanager.targetController.whatICan.b_IExplore);
                }
            }
        }
        else
        {
            // Unity treats a destroyed or unassigned manager as false, so the bar is hidden until
            // Initial runs and again once the character is gone.
            if(energyBar.gameObject.activeSelf)
                energyBar.gameObject.SetActive(false);
        }
    }


}
