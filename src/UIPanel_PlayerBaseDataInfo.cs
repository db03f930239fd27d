/*
 * Shows another player's profile and lets the viewer remove that player as a friend. Initial
 * stores the record and the game manager and calls Show, which overwrites matching entries in the
 * shared friend list with the fresh record and then fills the avatar, name, level, cup, experience
 * and favourite widgets from the manager's tables. Deleting takes two clicks: the first opens a
 * confirm panel, and the second updates SocialSingleton, the message client's stored list and any
 * open communication panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPanel_PlayerBaseDataInfo : ServerConnectManager, ServerConnectInterface_AddFriend
{
    public Image img_playerAvatar;

    public Text txt_playerName;
    public Text txt_playerCrrtCup;
    public Text txt_playerVIPLevel;
    public Text txt_playerLevel;
    public Image img_PlayerLevel;
    public Text txt_Win;
    public Text txt_stars;
    public Text txt_maxCup;
    public Text txt_hobbyhero;
    public Text txt_hobbyweapon;
    public Text txt_crrtExp;
    public Slider slider_crrtExp;

    public GameObject panel_loading;
    public GameObject panel_confirmDeleteFriend;
    public GameObject button_DeleteFriend;

    private CC_GameManager gamemanager;
    private ServeData_PlayerBase m_data;

    public void Initial(ServeData_PlayerBase data, CC_GameManager gamemanager, bool showDelete = true)
    {
        // Registers this panel as the inherited connection's add-friend listener; the two
        // callbacks further down do nothing.
        serverlistener_addfriend = this;

        panel_confirmDeleteFriend.SetActive(false);
        // Falls back to a scene search when no manager is passed, since Show reads the manager's
        // tables.
        if (gamemanager == null)
        {
            gamemanager = FindObjectOfType(typeof(CC_GameManager)) as CC_GameManager;
        }

        this.gamemanager = gamemanager;

        m_data = data;

        panel_loading.SetActive(true);

        button_DeleteFriend.SetActive(showDelete);

        Show();
    }

    private void Show()
    {
        panel_loading.SetActive(false);
        // With no record, only the name label changes, to the failure text; every other widget
        // keeps what it showed.
        if (m_data == null)
        {
            txt_playerName.text = StrUtil.GetText(FileType.Common, "获取用户信息失败,请稍后再试");
            return;
        }

        if (SocialSingleton._friendList != null && SocialSingleton._friendList.Count > 0)
        {
            for (int i = 0; i < SocialSingleton._friendList.Count; i++)
            {
                if (m_data.uid == SocialSingleton._friendList[i].friendBaseData.uid)
                {
                    // Each friend entry with the same uid is replaced by a new entry holding only
                    // this record.
                    SocialSingleton._friendList[i] = new FriendDataBase { friendBaseData = m_data };
                }
            }
        }

        // Integer division by 100 gives the character, and the full avatarid gives the outlook:
        // 1203 gives character 12 and outlook 1203. If either lookup returns -1, the sprite is
        // left as it was.
        int charlistindex = gamemanager.CharacterIndex_To_ListIndex((int)(m_data.avatarid / 100));
        if (charlistindex != -1)
        {
            int outlooklistindex = gamemanager.OutlookIndex_To_ListIndex((int)(m_data.avatarid / 100), (int)m_data.avatarid);
            if (outlooklistindex != -1)
            {
                img_playerAvatar.sprite = gamemanager.characters[charlistindex]._characterOutlook[outlooklistindex].Avatar;
            }
        }

        // The name falls back from nickname to uid, and uid 0 counts as a failed lookup.
        if (!string.IsNullOrEmpty(m_data.nickname))
        {
            txt_playerName.text = m_data.nickname + "";
        }
        else if (m_data.uid == 0)
        {
            txt_playerName.text = StrUtil.GetText(FileType.Common, "获取用户信息失败,请稍后再试");
        }
        else
        {
            txt_playerName.text = m_data.uid + "";
        }

        txt_playerCrrtCup.text = m_data.crrtcup + "";
        txt_playerVIPLevel.text = m_data.viplevel + "";
        // plevel is zero-based: it indexes playerPerLevel directly and is displayed plus one.
        txt_playerLevel.text = (m_data.plevel + 1) + "";
        img_PlayerLevel.sprite = gamemanager.expGet.playerPerLevel[m_data.plevel].levelIcon;
        txt_Win.text = m_data.maxwin + "";
        txt_stars.text = m_data.crrtstar + "";
        txt_maxCup.text = m_data.maxcup + "";

        // Progress is measured against the next tier's minExp: crrtcuptie 2, crrtcup 150 and
        // playerPerLevel[3].minExp 300 give a half-full slider and "150/300". From the last tier
        // on, the slider is full and the text is empty.
        if (m_data.crrtcuptie < gamemanager.expGet.playerPerLevel.Length - 1)
        {
            slider_crrtExp.value = (float)m_data.crrtcup / gamemanager.expGet.playerPerLevel[m_data.crrtcuptie + 1].minExp;
            txt_crrtExp.text = m_data.crrtcup + "/" + gamemanager.expGet.playerPerLevel[m_data.crrtcuptie + 1].minExp;
        }
        else
        {
            slider_crrtExp.value = 1.0f;
            txt_crrtExp.text = string.Empty;
        }

        // A zero id means no favourite and shows "n/a"; otherwise the id is mapped to a list index
        // before the name lookup.
        if (m_data.hbbyhero != 0)
        {
            txt_hobbyhero.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(m_data.hbbyhero)]._characterBase.FormalName);
        }
        else
        {
            txt_hobbyhero.text = "n/a";
        }

        if (m_data.hbbywpn != 0)
        {
            txt_hobbyweapon.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(m_data.hbbywpn)]._weaponBase.FormalName);
        }
        else
        {
            txt_hobbyweapon.text = "n/a";
        }

    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_DeleteFriend()
    {
        panel_confirmDeleteFriend.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ConfirmDeleteFriend()
    {
        // Friend uids are stored as strings, and the delete request is keyed "deviceid.uid".
        if (SocialSingleton._friendUidList.Contains(m_data.uid + ""))
        {
            SocialSingleton._friendUidList.Remove(m_data.uid + "");
        }

        SocialSingleton.RemoveFriendBaseInfo(m_data.uid + "");

        gamemanager.rabbitmqclientmanager.FriendInteractions_Delete(m_data.deviceid + "." + m_data.uid);

        panel_confirmDeleteFriend.SetActive(false);

        GetComponent<Popup>().Close();

        // The duplicate-uid list is rebuilt only after the removals, and then the friend list is
        // written back through the message client.
        SocialSingleton.RefreshDuplicateFriendUidList();
        gamemanager.rabbitmqclientmanager.WriteFriendListInfo();

        UIPanel_Communication ucom =  FindObjectOfType(typeof(UIPanel_Communication)) as UIPanel_Communication;
        if (ucom)
        {
            ucom.ForceRefreshFriendList(true);
        }
    }


    public void OnSendAskRequest(string result)
    {

    }

    public void OnAskRequestFriendFailed()
    {

    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseConfirmDelete()
    {
        panel_confirmDeleteFriend.SetActive(false);
    }
}
