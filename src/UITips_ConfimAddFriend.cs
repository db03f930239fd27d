using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "Add this player as a friend?" Confirming sends the friend request for the uid straight away:
/// over RabbitMQ to the player's own queue (its device id from the player's world chat message),
/// else over HTTP ("adfd", as in ServerConnectManager).
/// </summary>
public class UITips_ConfimAddFriend : ServerConnectManager, ServerConnectInterface_AddFriend
{
	public Text txt_PlayerNickname;

	private long m_uid;

	public void Initial(long uid, string nickname)
	{
		m_uid = uid;
		txt_PlayerNickname.text = nickname;
		this.serverlistener_addfriend = this;
	}

	[SkipRename]
	public void BttnClick_Confirm()
	{
		if (string.IsNullOrEmpty(PlayerSingleton.player_PSW) || string.IsNullOrEmpty(PlayerSingleton.player_NickName))
		{
			TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "您是游客不能添加好友，请先转正！"));
			return;
		}
		if (SocialSingleton._friendUidList != null && SocialSingleton._friendUidList.Contains(m_uid.ToString()))
		{
			TipsCenterManager.instance.ShowTips("你们本就是好友");
			return;
		}
		if (ServerSingleton.b_useRabbitMQ)
		{
			UserInteractionDto sender = SocialSingleton.worldChatMessageList == null ? null : SocialSingleton.worldChatMessageList.FindLast(m => m.uid == m_uid);
			if (sender != null)
			{
				((CC_GameManager)FindObjectOfType(typeof(CC_GameManager))).rabbitmqclientmanager.FriendInteractions_Add(sender.deviceid + "." + m_uid);
				OnSendAskRequest("1");
			}
			else
			{
				OnAskRequestFriendFailed();
			}
			return;
		}
		this.FriendInteractions_Add(m_uid.ToString());
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		GetComponent<Popup>().Close();
	}

	public void OnSendAskRequest(string result)
	{
		if (result != "0")
		{
			TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "好友请求已发送"));
		}
		GetComponent<Popup>().Close();
	}

	public void OnAskRequestFriendFailed()
	{
		TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "好友请求失败"));
	}
}
