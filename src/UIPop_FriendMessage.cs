/*
 * Popup for one friend-request message, shown differently to the asker and to the target. The
 * asker sees the target's answer, and the target is offered agree and reject. Each button forwards
 * to the owning ServerMessageManager, guarded by b_answered, and the message leaves the pending
 * list as soon as the popup is set up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPop_FriendMessage : MonoBehaviour
{
    public GameObject tips_MaxFriendNumReached;
    public GameObject panel_addfriend_ask;
    public GameObject panel_addfriend_info;
    public Text txt_hisUid;
    public Text txt_hisUun;
    public Text txt_content;

    bool b_gotagreemsg = false;

    ServerMessageManager owner;
    public FriendRequestMsgBase msg;
    bool b_answered = false;

    public void Initial(ServerMessageManager ownermanager, FriendRequestMsgBase msg)
    {
        this.msg = msg;
        owner = ownermanager;
        panel_addfriend_ask.SetActive(false);
        panel_addfriend_info.SetActive(false);

        // Uids are compared as strings against the local player's uid.
        if (msg.askuid == PlayerSingleton.player_UID.ToString())
        {
            // Status "0" shows neither panel. "1", "-1" and "2" each pick a content text, and only
            // "1" sets b_gotagreemsg, which BttnClick_OK passes to the owner.
            if (msg.requeststatus != "0")
            {
                panel_addfriend_info.SetActive(true);
                txt_hisUid.text = msg.targetuid;
                // Name labels fall back to the uid when the name is empty.
                txt_hisUun.text = string.IsNullOrEmpty(msg.targetuun) ? msg.targetuid : msg.targetuun;

                if (msg.requeststatus == "1")
                {
                    b_gotagreemsg = true;
                    txt_content.text = StrUtil.GetText(FileType.Common, "同意您的好友请求,你们可以聊天了");
                }
                else if (msg.requeststatus == "-1")
                {
                    b_gotagreemsg = false;
                    txt_content.text = StrUtil.GetText(FileType.Common, "拒绝了您的好友请求");
                }
                else if (msg.requeststatus == "2")
                {
                    b_gotagreemsg = false;
                    txt_content.text = StrUtil.GetText(FileType.Common, "删除了您");
                }
            }
        }
        else if (msg.targetuid == PlayerSingleton.player_UID.ToString())
        {
            panel_addfriend_ask.SetActive(true);
            txt_hisUid.text = msg.askuid;
            txt_hisUun.text = msg.askuun;

            txt_hisUun.text = string.IsNullOrEmpty(msg.askuun) ? msg.askuid : msg.askuun;
        }

        // The message is removed from the pending list in every case, including when neither uid
        // matches.
        SocialSingleton.friendRequestMessageList.Remove(msg);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Agree()
    {
        // Only the first of the three answer buttons reaches the owner.
        if (b_answered)
        {
            return;
        }
        this.owner.Answer_Agree(this.msg.askuid, this.msg.askdeviceid);
        b_answered = true;
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Reject()
    {
        if (b_answered)
        {
            return;
        }
        this.owner.Answer_Reject(this.msg.askuid, this.msg.askdeviceid);
        b_answered = true;
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OK()
    {
        if (b_answered)
        {
            return;
        }
        owner.Answer_OK(b_gotagreemsg, msg.targetuid);
        b_answered = true;
    }
}
