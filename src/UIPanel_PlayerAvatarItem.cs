/*
 * One cell of the avatar grid. initial must be called first, because the buttons reach the owning
 * panel through panelmain and refresh from m_avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_PlayerAvatarItem : MonoBehaviour
{
    public int avatarID;
    public Toggle m_toggle;
    public Image img_Avatar;
    public GameObject panel_mAvatar;
    public GameObject panel_locked;
    public GameObject panel_canUnlock;
    public bool b_locked;
    public GameObject vfx_unlock;

    private UIPanel_PlayerAvatar panelmain;//UIPanel_PlayerAvatar类型

    public OutlookBase m_avatar;


    public void initial(UIPanel_PlayerAvatar main, OutlookBase outlookbase)
    {
        panelmain = main;
        m_avatar = outlookbase;
        vfx_unlock.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Select()
    {
        // A locked cell snaps its toggle back off, so it never becomes the pending choice.
        if (b_locked)
        {
            m_toggle.isOn = false;
            return;
        }

        if (m_toggle.isOn)
        {
            panelmain.OnSelectAvatar(avatarID);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Unlock()
    {
        // A locked cell forces its toggle on. The panel then re-reads lkd, and the ID is accepted
        // only if lkd is 1.
        if (b_locked)
        {
            m_toggle.isOn = true;
        }

        vfx_unlock.SetActive(true);

        panelmain.RefreshAnAvatar(this, m_avatar);

        if (m_toggle.isOn)
        {
            panelmain.OnSelectAvatar(avatarID);
        }
    }
}
