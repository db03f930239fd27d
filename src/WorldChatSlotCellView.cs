/*
 * Shows one world chat message. SetData writes the sender's name, avatar, cup tier and gameplay
 * label. It shows the plain content panel when subcontent is empty and the invite panel when it is
 * not. The message data is kept so the buttons can offer to add the sender as a friend, or join
 * the room whose name is carried in subcontent.
 */
using Beebyte.Obfuscator;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class WorldChatSlotCellView : EnhancedScrollerCellView
{
    public Color m_color;
    public Image m_background;
    
    public Text txt_SenderNickname;
    public Image img_SenderAvatar;

    public Image img_CupTier;
    public Text txt_CupTier;
    public Text txt_GamePlayType;

    public Text txt_Content;

    public GameObject panel_Content;
    public GameObject panel_InviteBattle;

    public GameObject panel_ForbitAddBattle;

    public GameObject uitips_ConfirmAddFriend;
    public GameObject panel_Lobby;

    private UserInteractionDto m_userdata;

    public void SetData(int index, UserInteractionDto userdata, CC_GameManager gamemanager)
    {
        m_userdata = userdata;

        txt_Content.text = userdata.content;

        // battlenametype is cast to BattleNameType, and the enum's name is used as the text key.
        txt_GamePlayType.text = StrUtil.GetText(FileType.Common, ((BattleNameType)userdata.battlenametype).ToString());

        // cuptier indexes cupTies directly, so it must be within that array.
        img_CupTier.sprite = gamemanager.cupTies[userdata.cuptier].CupIcon;
        txt_CupTier.text = gamemanager.cupTies[userdata.cuptier].CupTieName;
        var cupT1 = gamemanager.CupTier_To_SharedCupTier(userdata.cuptier);
        var cupT2 = gamemanager.CupTier_To_SharedCupTier((int)PlayerSingleton.antiplayerbasedata.crrtcuptie);
        // Active only when battlenametype is 2 and the sender's shared tier is within one of the
        // local player's; for example, tiers 3 and 5 differ by 2, so the panel stays hidden.
        panel_ForbitAddBattle.SetActive(userdata.battlenametype == 2 && !(Mathf.Abs(cupT1 - cupT2) > 1));

        // A three-digit aid is overwritten with 100101 on the message object itself, so the
        // character lookups below and later users see the new value.
        if (userdata.aid.ToString().Length == 3)
            userdata.aid = 100101;
        var _charIndex = gamemanager.CharacterIndex_To_ListIndex(userdata.aid / 100);
        var _outlookIndex = gamemanager.OutlookIndex_To_ListIndex(userdata.aid / 100, userdata.aid);
        
        // A marker is appended when the local player sent the message.
        txt_SenderNickname.text = userdata.nickname + (userdata.uid == PlayerSingleton.player_UID ? "(我)" : string.Empty);
        // The highlight colour is set only on the local player's own messages.
        if (userdata.uid == PlayerSingleton.player_UID)
            m_background.color = m_color;
        // Both lookup results are used as indexes without checking for -1.
        img_SenderAvatar.sprite = gamemanager.characters[_charIndex]._characterOutlook[_outlookIndex].Avatar;
        // Exactly one of the two panels is shown, chosen by whether subcontent is empty.
        panel_Content.SetActive(string.IsNullOrEmpty(userdata.subcontent));
        panel_InviteBattle.SetActive(!string.IsNullOrEmpty(userdata.subcontent));
    }

    [SkipRename]
    public void BttnClick_OpenInteractionPanel()
    {
        // The friend list stores uids as strings, so the uid is converted before checking; an
        // existing friend gets a tip and nothing else happens.
        if (SocialSingleton._friendUidList.Contains(m_userdata.uid.ToString()))
        {
            TipsCenterManager.instance.ShowTips("你们本就是好友");
            return;
        }
        // Clicking your own message opens nothing.
        if (m_userdata.uid != PlayerSingleton.player_UID)
        {
            var popupwindow = UIMethods.OpenPopUp(uitips_ConfirmAddFriend);
            popupwindow.GetComponent<UITips_ConfimAddFriend>().Initial(m_userdata.uid, m_userdata.nickname);
        }
    }

    [SkipRename]
    public void BttnClick_JoinBattle()
    {
        // Joining is refused while the player is already in a room or a lobby.
        if (PhotonNetwork.inRoom || PhotonNetwork.insideLobby)
        {
            TipsCenterManager.instance.ShowTips("请先退出房间，才可加入房间");
            return;
        }
        // The room name is taken from subcontent and set before the lobby panel is opened and
        // initialised.
        PUNSingleton.customRoomName = m_userdata.subcontent;
        var popupwindow = UIMethods.OpenPopUp(panel_Lobby);
        popupwindow.GetComponent<UIPanel_Lobby>().Initial_Main();
    }
}
