/*
 * Friend-list and private-chat panel for the social screen. Start registers it with the scene's
 * ServerManager_FriendsInfo, clears the chatting friend, hides the chat view and shows pending
 * messages. The overridden GetFriendDataBase callbacks push loaded friend data into the friend
 * slot controller. Opening a chat swaps the friend list for the chat view. The refresh button is
 * locked for 20 seconds while Update runs a countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Socialized_Friend : GetFriendDataBase
{
    public ChatSlotController m_ChatSlotCtrl;
    public FriendListSlotController m_FriendSlotCtrl;
    public GameObject panel_FriendList;
    /// <summary>
    /// True between OpenChatPanel and Bttn_CloseChatPanel; ShowPrivateMessage uses it to choose
    /// between drawing messages and showing the tip.
    /// </summary>
    bool b_chatPanelOpenning;
    
    public GameObject panel_FriendChat;
    public Text txt_ChattingFriendName;
    public Text txt_FriendChatTips;

    public Button button_RefreshFriendData;
    public Text txt_CountDownForRefreshing;

    ServerManager_FriendsInfo friendinfomanager;
    /// <summary>
    /// Time.time at which refreshing is allowed again; 0 means no countdown is running.
    /// </summary>
    private float timer;

	// Use this for initialization
    void Start()
    {
        friendinfomanager = (ServerManager_FriendsInfo)FindObjectOfType(typeof(ServerManager_FriendsInfo));

        friendinfomanager.RegisterFriendUI(this);

        SocialSingleton.ChattingFriendData = null;
        panel_FriendChat.SetActive(false);
        b_chatPanelOpenning = false;

        Refresh();
        ShowPublicMessage();

        //mask for refresh news
        txt_CountDownForRefreshing.transform.parent.gameObject.SetActive(false);
    }

    private void Refresh()
    {
    }

    /// <summary>
    /// 显示所有有新消息的好友头像提醒
    /// </summary>
    public void ShowPublicMessage()
    {
        if (m_ChatSlotCtrl != null && SocialSingleton._friendChatData != null)
        {
            m_ChatSlotCtrl.ShowPublicMessage(false);
        }
        // New-message marks on friend slots appear only while the chat view is hidden.
        if(m_FriendSlotCtrl != null && !panel_FriendChat.activeSelf)
            m_FriendSlotCtrl.ShowTipsAsNewMessageComing();
    }
    /// <summary>
    /// 好友聊天（私聊）
    /// </summary>
    public void ShowPrivateMessage()
    {
        // Messages are drawn only when the chat is open and its friend's uid matches the latest
        // sender; the && stops before ChattingFriendData is read while the chat is closed.
        if(b_chatPanelOpenning && SocialSingleton.ChattingFriendData.friendBaseData.uid.ToString() == SocialSingleton.LatestChattingFriendUid)
        {
            m_ChatSlotCtrl.ShowPublicMessage(false);
        }
        else
        {
            //提示对方正在和你对话
            if(txt_FriendChatTips)
                txt_FriendChatTips.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// SocialSingleton.ChattingFriendData must be set first; the header falls back to the uid when
    /// the nickname is empty.
    /// </summary>
    public void OpenChatPanel()
    {
        b_chatPanelOpenning = true;
        panel_FriendList.SetActive(false);
        panel_FriendChat.SetActive(true);

        txt_ChattingFriendName.text = string.IsNullOrEmpty(SocialSingleton.ChattingFriendData.friendBaseData.nickname)
            ? SocialSingleton.ChattingFriendData.friendBaseData.uid.ToString() : SocialSingleton.ChattingFriendData.friendBaseData.nickname;
    }
    /// <summary>
    /// 关闭聊天面板
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_CloseChatPanel()
    {
        b_chatPanelOpenning = false;
        SocialSingleton.ChattingFriendData = null;
        panel_FriendList.SetActive(true);
        panel_FriendChat.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_RefreshFriendData()
    {
        // Re-enabled by Update once the 20-second timer set below has passed.
        button_RefreshFriendData.interactable = false;
        m_FriendSlotCtrl.StartToRefreshFriendData();

        CC_GameManager gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        gamemanager.chatmanager.RefreshMyOnlineStatus();

        timer = Time.time + 20f;
        txt_CountDownForRefreshing.transform.parent.gameObject.SetActive(true);
    }

    public override void OnGetAllFriendDataComplete()
    {
        m_FriendSlotCtrl.LoadLargeData();

        base.OnGetAllFriendDataComplete();
    }
    public override void OnGetSingleFriendDataComplete(int index)
    {
        m_FriendSlotCtrl.RefreshedSingleData(index);

        base.OnGetSingleFriendDataComplete(index);
    }

    void Update()
    {
        // The timer != 0 test keeps this branch from rerunning every frame after the countdown.
        // Example: pressed at Time.time 5, timer is 25; at 12.4 the label reads 12, and after 25
        // the button is re-enabled.
        if(Time.time > timer && timer != 0)
        {
            timer = 0;
            button_RefreshFriendData.interactable = true;
            txt_CountDownForRefreshing.transform.parent.gameObject.SetActive(false);
        }
        if(timer > Time.time)
        {
            txt_CountDownForRefreshing.text = ((int)(timer - Time.time)).ToString();
        }
    }
}
