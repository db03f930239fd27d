using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon.Chat;

/// <summary>
/// Container for the world and friend chat tabs. It shows unread tips on whichever tab is hidden
/// and handles chat reconnection.
/// </summary>
public class UIPanel_Socialize : MonoBehaviour {

    //WeChat
    public UIPanel_Socialized_World panel_world;
    public UIPanel_Socialized_Friend panel_friend;

    public GameObject TipsFriendchat;
    public GameObject TipsWorldchat;
    public GameObject panel_LoadingChatManager;
    public GameObject button_Reload;
    public Text txt_ClientState;

    bool b_worldPanelOpened;

    CC_GameManager gamemanager;

    // Use this for initialization
    void Start () {
        if (!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        b_worldPanelOpened = false;
        CaculateTimeAndLeftTimes_WorldChat();
        Initial();
    }
    void Update()
    {
        // When Photon Chat is disabled the loading overlay and reload button are never updated.
        if (!GamePlaySingleton.enablePhotonChat) return;

        if (gamemanager.chatmanager.chatClient != null && gamemanager.chatmanager.chatClient.State == ChatState.ConnectedToFrontEnd)
        {
            panel_LoadingChatManager.SetActive(false);

            txt_ClientState.text = StrUtil.GetText(FileType.Common, "loading");
        }
        else
        {
            panel_LoadingChatManager.SetActive(true);
            // Reload is offered only while the client is not already connecting, so it cannot
            // start a second connect.
            if (gamemanager.chatmanager.chatClient.State != ChatState.ConnectingToFrontEnd)
            {
                button_Reload.SetActive(true);
            }
            else
            {
                button_Reload.SetActive(false);
            }
            txt_ClientState.text = StrUtil.GetText(FileType.Common, "loading");
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Reconnect()
    {
        if (!GamePlaySingleton.enablePhotonChat) return;

        // Reconnecting is skipped when the client is connected or already connecting.
        if (gamemanager.chatmanager.chatClient.State != ChatState.ConnectedToFrontEnd && gamemanager.chatmanager.chatClient.State != ChatState.ConnectingToFrontEnd)
        {
            gamemanager.chatmanager.ReconnectChatClient();
            button_Reload.SetActive(false);
        }
    }

    #region 微信
    // Use this for initialization
    public void Initial()
    {
        TipsFriendchat.gameObject.SetActive(false);
        TipsWorldchat.gameObject.SetActive(false);

        // The panel always opens on the friend tab.
        BttnClick_SwitchFriend();
    }
    private void CaculateTimeAndLeftTimes_WorldChat()
    {
        if (!GamePlaySingleton.enablePhotonChat) return;
    }

    /// <summary>
    /// 处理好友聊天(微信)
    /// </summary>
    public void GetPublicMessage(bool worldmsg)
    {
        if (worldmsg)
        {
            // The world tip appears only when the world tab is hidden.
            if (!b_worldPanelOpened)
                TipsWorldchat.gameObject.SetActive(true);
            panel_world.ShowPublicMessage();
        }
        else
        {
            // A friend message shows its tip only while the world tab is the one open.
            if (b_worldPanelOpened)
                TipsFriendchat.gameObject.SetActive(true);
            panel_friend.ShowPublicMessage();
        }
    }
    public void GetPrivateMessage()
    {
        if (b_worldPanelOpened)
            TipsFriendchat.gameObject.SetActive(true);
        panel_friend.ShowPrivateMessage();
    }

    /// <summary>
    /// 按钮回调：切换到世界频道
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SwitchWorld()
    {
        TipsWorldchat.gameObject.SetActive(false);

        b_worldPanelOpened = true;
        panel_world.gameObject.SetActive(true);
        panel_friend.gameObject.SetActive(false);
    }
    /// <summary>
    /// 按钮回调：切换到好友频道
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SwitchFriend()
    {
        TipsFriendchat.gameObject.SetActive(false);

        b_worldPanelOpened = false;
        panel_friend.gameObject.SetActive(true);
        panel_world.gameObject.SetActive(false);
    }
    /// <summary>
    /// 按钮回调：关闭好友频道的聊天面板
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CloseSocialPanel()
    {
        SocialSingleton.ChattingFriendData = null;
    }
    #endregion

}
