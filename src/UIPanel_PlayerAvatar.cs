/*
 * Builds a grid of avatar cells, one cloned from a template for each outlook of each character in
 * CC_GameManager, and applies the player's pick. Cells report toggle changes through
 * OnSelectAvatar, which stores a pending ID only for skins whose saved lkd is 1. BttnClick_Confirm
 * writes that ID to PlayerSingleton, saves it, notifies the server when RabbitMQ is in use, then
 * redraws the grid and the profile panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIPanel_PlayerAvatar : MonoBehaviour
{
    public GameObject panel_AvatarItemCopy;
    private List<UIPanel_PlayerAvatarItem> uiitems;
    private CC_GameManager gamemanager;
	private int tempSelectAvatarId;
    /// <summary>
    /// Guards Initial so the grid is built only once.
    /// </summary>
    private bool inz = false;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        if (!inz)
            Initial();
    }

    void Initial()
    {
        inz = true;
        // The template stays hidden. Each clone is activated, and its local scale is reset after
        // SetParent, because SetParent keeps the world scale.
        panel_AvatarItemCopy.SetActive(false);
        uiitems = new List<UIPanel_PlayerAvatarItem>();

        for (int characterIndex = 0; characterIndex < gamemanager.characters.Count; characterIndex++)
        {
            for (int characterOutLookIndex = 0; characterOutLookIndex < gamemanager.characters[characterIndex]._characterOutlook.Length; characterOutLookIndex++)
            {
                GameObject anItem = Instantiate(panel_AvatarItemCopy, panel_AvatarItemCopy.transform.position, panel_AvatarItemCopy.transform.rotation) as GameObject;
                anItem.transform.SetParent(panel_AvatarItemCopy.transform.parent);
                anItem.SetActive(true);
                anItem.transform.localScale = Vector3.one;

                UIPanel_PlayerAvatarItem aUIItem = anItem.GetComponent<UIPanel_PlayerAvatarItem>();
                aUIItem.initial(this, gamemanager.characters[characterIndex]._characterOutlook[characterOutLookIndex]);

                uiitems.Add(aUIItem);

                RefreshAnAvatar(aUIItem, gamemanager.characters[characterIndex]._characterOutlook[characterOutLookIndex]);
            }
        }
    }

    public void RefreshAnAvatar(UIPanel_PlayerAvatarItem uiitem, OutlookBase outlookbase)
    {
        uiitem.panel_mAvatar.SetActive(PlayerSingleton.pPlayerBase.avatarid == outlookbase.ID);
        uiitem.avatarID = outlookbase.ID;
        uiitem.img_Avatar.sprite = outlookbase.Avatar;

        // Maps the outlook ID to its saved skin slot. An lkd of 0 there shows the lock overlay and
        // sets b_locked, which makes the cell refuse selection.
        int index = gamemanager.OutlookIndex_To_ArrayListIndex(outlookbase.ID);

        uiitem.panel_locked.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[index].lkd == 0);
        uiitem.b_locked = (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[index].lkd == 0;

        uiitem.panel_canUnlock.SetActive(false);
    }

    void RefreshAllAvatar()
    {
        for (int i = 0; i < uiitems.Count; i++)
        {
            // All toggles are cleared, then each cell is matched back to its outlook by ID by
            // scanning every character.
            uiitems[i].m_toggle.isOn = false;

            for (int characterIndex = 0; characterIndex < gamemanager.characters.Count; characterIndex++)
            {
                for (int characterOutLookIndex = 0; characterOutLookIndex < gamemanager.characters[characterIndex]._characterOutlook.Length; characterOutLookIndex++)
                {
                    if (uiitems[i].avatarID == gamemanager.characters[characterIndex]._characterOutlook[characterOutLookIndex].ID)
                    {
                        RefreshAnAvatar(uiitems[i], gamemanager.characters[characterIndex]._characterOutlook[characterOutLookIndex]);
                    }
                }
            }
        }
    }

    public void OnSelectAvatar(int tempselectavatarid)
    {
        // An unknown ID (-1) or a skin with an lkd other than 1 is ignored, so any earlier pending
        // pick is kept.
        int index = gamemanager.OutlookIndex_To_ArrayListIndex(tempselectavatarid);

        if (index != -1)
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[index].lkd == 1)
            {
                tempSelectAvatarId = tempselectavatarid;
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Confirm()
    {
        // Zero is the field's default and means nothing has been picked, so confirming at that
        // point only redraws.
        if (tempSelectAvatarId != 0)
        {
            PlayerSingleton.pPlayerBase.avatarid = tempSelectAvatarId;
            PlayerSingleton.SetPlayerAvatarIconID();//保存数据

            if (ServerSingleton.b_useRabbitMQ)
            {
                // Only the fifth flag is set. The info panel sets the same flag when it resets the
                // avatar ID.
                gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
            }
        }

        RefreshAllAvatar();

        // When the profile panel is open, its avatar image and stats are redrawn from the new ID.
        if (FindObjectOfType(typeof(UIPanel_PlayerBaseProfile)))
        {
            UIPanel_PlayerBaseProfile profile = (UIPanel_PlayerBaseProfile)FindObjectOfType(typeof(UIPanel_PlayerBaseProfile));
            profile.RefreshPlayerHobby();
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
    }
}
