/*
 * Battle-history popup that sends a friend request to playerUid. A click first checks that the
 * local player is not a guest and then runs a friend search. The search callback stops for unknown
 * users or existing friends and otherwise sends the add request, whose callback reports the
 * outcome. Every result and failure appears in the shared result panel, and b_addClicked keeps one
 * search per opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPop_BattleHistory_PlayerInfo : ServerConnectManager, ServerConnectInterface_AddFriend, ServerConnectInterface_SearchFriend
{
    public GameObject askForFriendButton;
    public GameObject askResultPanel;
    public string playerUid;

    public Text txt_Result;
    bool b_addClicked = false;
    void Start()
    {
        this.txt_Result.text = string.Empty;
        // Registers this popup as the listener for both search and add results of the inherited
        // connection.
        this.serverlistener_searchfriend = this;
        this.serverlistener_addfriend = this;
        this.askForFriendButton.SetActive(true);
        this.askResultPanel.SetActive(false);
        b_addClicked = false;
    }

    void OnEnable()
    {
        b_addClicked = false;
    }

    public void Initial()
    {

        this.askForFriendButton.SetActive(true);
        this.askResultPanel.SetActive(false);
        b_addClicked = false;

    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseResultPanel()
    {
        b_addClicked = false;
        this.askResultPanel.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Close()
    {
        b_addClicked = false;
        this.gameObject.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_SendAddRequest()
    {
        // An empty password or nickname marks a guest, who gets a message and no search.
        if (string.IsNullOrEmpty(PlayerSingleton.player_PSW) || string.IsNullOrEmpty(PlayerSingleton.player_NickName))
        {
            this.askResultPanel.SetActive(true);
            this.txt_Result.text = StrUtil.GetText(FileType.Common, "您是游客不能添加好友，请先转正！");
            return;
        }

        if (b_addClicked)
        {
            return;
        }
        // The flag stays set until the result panel or popup is closed, the popup is re-enabled,
        // or Initial runs, so repeated taps send only one search.
        this.b_addClicked = true;
        this.askForFriendButton.SetActive(false);
        this.askResultPanel.SetActive(false);
        this.SearchFriend(this.playerUid, null);
    }


    public void OnSearchedFriend()
    {
        // The inherited search result can arrive quoted; stripping the quotes turns "\"123\"" into
        // "123" before the comparisons.
        result_SearchFriend = result_SearchFriend.Replace("\"", string.Empty);

        this.askResultPanel.SetActive(true);
        this.askForFriendButton.SetActive(false);
        // A result of "0" means no such user.
        if (this.result_SearchFriend == "0")
        {
            this.txt_Result.text = StrUtil.GetText(FileType.Common, "该用户名不存在");
        }
        else
        {
            // A uid already in the friend list stops here without sending a request.
            if (SocialSingleton._friendUidList != null)
            {
                for (int i = 0; i < SocialSingleton._friendUidList.Count; i++)
                {
                    if (SocialSingleton._friendUidList[i] == result_SearchFriend)
                    {
                        this.txt_Result.text = StrUtil.GetText(FileType.Common, "你们本就是好友噢");
                        return;
                    }
                }
            }

            if (!string.IsNullOrEmpty(result_SearchFriend))
            {
                this.FriendInteractions_Add(result_SearchFriend);
            }
        }
    }

    public void OnSearchedFriendFailed()
    {
        this.askForFriendButton.SetActive(false);
        this.askResultPanel.SetActive(true);
        this.txt_Result.text = StrUtil.GetText(FileType.Common, "请求失败");
    }

    public void OnAskRequestFriendFailed()
    {
        this.askForFriendButton.SetActive(false);
        this.askResultPanel.SetActive(true);
        this.txt_Result.text = StrUtil.GetText(FileType.Common, "好友请求失败");
    }

    public void OnSendAskRequest(string result)
    {
        // A "0" result shows nothing and leaves the result panel as it was.
        if (result == "0")
        {
            return;
        }

        this.askForFriendButton.SetActive(false);
        this.askResultPanel.SetActive(true);
        this.txt_Result.text = StrUtil.GetText(FileType.Common, "好友请求已发送");
    }
}
