/*
 * Hosts the social panel. On Start it finds the CC_GameManager, shows only the friend list, fills
 * in the player's UID, nickname and avatar, and passes itself and the manager to the friend list.
 * Other methods open a chat for a chosen friend, reload the list, forward new-message notices and
 * toggle the search and group views.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Communication : MonoBehaviour
{
	public Popup m_pop;

	public UIPanel_Communication_FriendList panel_FriendList;
	public UIPanel_Communication_FriendChat panel_FriendChat;
	public UIPanel_Communication_GroupList panel_GroupList;
	public UIPanel_Communication_GroupChat panel_GroupChat;

	public UIPanel_SearchFriend panel_SearchFriend;

	public Text txt_PlayerUid;
	public Text txt_PlayerNickname;
	public Image img_PlayerAvatar;

	private CC_GameManager gamemanager;

	// Use this for initialization
	void Start ()
	{
		gamemanager = (CC_GameManager)FindObjectOfType (typeof(CC_GameManager));

		Initial ();
	}

	void Initial ()
	{
		//打开好友聊天面板默认开启好友面板
		panel_FriendList.gameObject.SetActive (true);
		panel_GroupList.gameObject.SetActive (false);
		panel_SearchFriend.gameObject.SetActive (false);
		panel_FriendChat.gameObject.SetActive (false);
		panel_GroupChat.gameObject.SetActive (false);
		//更改个人信息信息
		txt_PlayerUid.text = PlayerSingleton.player_UID.ToString ();
		txt_PlayerNickname.text = PlayerSingleton.player_NickName;
		// The avatar ID divided by 100 gives the hero ID, e.g. 100102 → 1001. The sprite is set
		// only when both the hero and its outlook are found; otherwise the image keeps its current
		// sprite.
		int index = gamemanager.CharacterIndex_To_ListIndex (PlayerSingleton.pPlayerBase.avatarid / 100);

		if (index != -1) {
			int outlookindex = gamemanager.OutlookIndex_To_ListIndex (PlayerSingleton.pPlayerBase.avatarid / 100, PlayerSingleton.pPlayerBase.avatarid);

			if (outlookindex != -1) {
				img_PlayerAvatar.sprite = gamemanager.characters [index]._characterOutlook [outlookindex].Avatar;
			}
		}
		panel_FriendList.Initial (this, gamemanager);
	}

	public void OnButtonClick_OpenChatPanel (FriendDataBase frienddatabase)
	{
		panel_FriendChat.gameObject.SetActive (true);
		//处理点击那个好友的事件
		panel_FriendChat.Initial (frienddatabase);
	}

	//强制刷新好友列表
	public void ForceRefreshFriendList(bool refreshChatPanel)
	{
		// Reloads the list; passing true also closes any open chat view.
		panel_FriendList.LoadLargeData ();
		if (refreshChatPanel) {
			panel_FriendChat.gameObject.SetActive (false);
		}
	}

	//有新消息来的时候提示有新消息
	public void ShowNewMessageCommingTip(UserInteractionDto dto)
	{
		//好友列表的小红点

		panel_FriendList.NewMessageComming (dto);
	}

	//好友列表按钮
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_FriendList ()
	{
		panel_FriendList.gameObject.SetActive (true);
		panel_GroupList.gameObject.SetActive (false);

		
	}

    //群组列表按钮
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GroupList(Toggle toggle)
    {
        // The group list is never opened here; turning the toggle on only shows a tip.
        if(toggle.isOn)
        {
            TipsCenterManager.instance.ShowTips("功能暂未开放");
        }
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_OpenAddFriend()
	{
		panel_SearchFriend.gameObject.SetActive (true);
		// The search panel is handed the game manager every time it opens.
		panel_SearchFriend.Initial (gamemanager);
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_CloseAddFriend()
	{
		panel_SearchFriend.gameObject.SetActive (false);
	}
}
